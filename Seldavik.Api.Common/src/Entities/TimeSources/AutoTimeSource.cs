namespace Seldavik.Api.Common.Entities.TimeSources
{
    /// <summary>
    /// Type for time source. Indicates that the best available TimeSource should be used automatically e.g. in case of MX4.
    /// </summary>
    public class AutoTimeSource : TimeSource
    {
    }
}
