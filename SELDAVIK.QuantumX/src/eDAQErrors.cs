/*
 * Lists the error kinds that a data acquisition run can report.
 */
namespace SELDAVIK.QuantumX
{
    public enum eDAQErrors
    {
        DeviceLost,
        NoData,
        BufferOverflow,
        ReqTimeOut,
        StartDAQFailed,
        Unknown,
        DAQStreamLost
    }
}
