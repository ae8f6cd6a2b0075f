namespace Seldavik.Api.Common.Entities.TimeSources
{
    /// <summary>
    /// Type for time source. Indicates that the EtherCat time source.
    /// </summary>
    public class EtherCatTimeSource : TimeSource
    {
    }
}
