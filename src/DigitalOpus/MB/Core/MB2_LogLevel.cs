/*
 * Log verbosity levels whose ordinals rise from none at 0 to trace at 5.
 */
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    public enum MB2_LogLevel
    {
        none,
        error,
        warn,
        info,
        debug,
        trace
    }
}
