namespace Seldavik.Api.Common.Enums
{
    /// <summary>
    /// State of a measurement value.
    /// </summary>
    public enum MeasurementValueState
    {
        /// <summary>
        /// The value is a valid measurement; Ok is the name some drivers use for it.
        /// </summary>
        Valid = 0, Ok = Valid,

        /// <summary>
        /// The amplifier was in overflow; the value is replaced by Device.Overflow.
        /// </summary>
        Overflow = 1
    }
}
