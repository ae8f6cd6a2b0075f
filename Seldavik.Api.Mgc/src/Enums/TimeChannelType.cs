/*
 * Maps the single time channel type to its device code.
 */
namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// Member values must equal the device codes shown in summaries.
    /// </summary>
    public enum TimeChannelType
    {
        /// <summary>
        /// E_NTP_64_BIT_TIME (7002)
        /// </summary>
        Ntp64BitTime = 7002
    }
}
