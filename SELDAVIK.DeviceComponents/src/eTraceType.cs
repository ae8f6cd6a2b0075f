namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Kind of a trace log entry written by <see cref="CUtil.WriteLog"/>.
    /// </summary>
    public enum eTraceType
    {
        Error,
        Exception,
        Info,
    }
}
