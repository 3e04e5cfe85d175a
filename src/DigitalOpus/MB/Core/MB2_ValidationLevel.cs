/*
 * Validation depth levels, ordered none at 0, quick at 1 and robust at 2.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB2_ValidationLevel
    {
        none,
        quick,
        robust
    }
}
