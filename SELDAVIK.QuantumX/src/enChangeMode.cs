/*
 * Sets when a change takes effect, stored as a 16-bit short.
 */
namespace SELDAVIK.QuantumX
{
    using System.Runtime.InteropServices;

    [ComVisible(false)] public enum enChangeMode : short
    {
        CHANGE_IMMEDIATLY = 0,
        CHANGE_AFTER_CYCLE = 1,
        CHANGE_AT_NTPTIME = 2
    }
}
