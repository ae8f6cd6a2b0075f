/*
 * Channel overflow state: -1 means not supported, 0 means no overflow and 1 means overflow.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum ChannelOverflowValueType
    {
        NotSupported = -1, NoMeasValOverflow = 0, MeasValOverflow = 1,
        ChannelHasNoOverflow = NoMeasValOverflow, ChannelHasOverflow = MeasValOverflow        
    }
}
