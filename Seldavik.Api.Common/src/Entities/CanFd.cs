/*
 * Holds CAN FD bit timing: bit rate, sample point ratio and synchronization jump width.
 */
namespace Seldavik.Api.Common.Entities
{
    public class CanFd
    {
        public int BitRate { get; set; }
        public decimal SamplePointRatio { get; set; }
        public int SynchronizationJumpWidth { get; set; }
    }
}
