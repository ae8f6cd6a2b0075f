/*
 * Names the signed, unsigned and floating-point formats, in 32 or 64 bits, for raw CAN values.
 */
namespace Seldavik.Api.SensorDB.Enums
{
    public enum CanRawValueFormat
    {
        UnsignedInt32,
        SignedInt32,
        UnsignedInt64,
        SignedInt64,
        Float32,
        Float64,
    }
}
