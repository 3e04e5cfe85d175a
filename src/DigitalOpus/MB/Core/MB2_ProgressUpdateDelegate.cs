/*
 * Callback signature for reporting progress as a message plus a float value.
 */
namespace DigitalOpus.MB.Core
{
    public delegate void ProgressUpdateDelegate(string msg, float progress);
}
