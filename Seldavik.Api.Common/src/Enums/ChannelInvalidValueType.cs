/*
 * Validity of a channel's measured value, with -1 when unsupported.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum ChannelInvalidValueType
    {
        NotSupported = -1,
        NoMeasValInvalid = 0,
        MeasValInvalid = 1,
    }
}
