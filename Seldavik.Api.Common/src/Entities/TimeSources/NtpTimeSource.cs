/*
 * Time source that uses an NTP server; the server address is a plain string set at construction
 * and can be changed later.
 */
namespace Seldavik.Api.Common.Entities.TimeSources
{
    /// <summary>
    /// Type for time source
    /// </summary>
    public class NtpTimeSource : TimeSource
    {
        public NtpTimeSource(string serverIpAddress)
        {
            ServerIpAddress = serverIpAddress;
        }

        public string ServerIpAddress { get; set; }
    }
}
