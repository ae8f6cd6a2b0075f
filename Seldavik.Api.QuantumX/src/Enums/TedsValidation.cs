using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for Teds inspection results.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum TedsValidation
    {
        /// <summary>
        /// Teds data not available.
        /// </summary>
        [AdditionalValue("0")]
        TedsNotAvailable = 0,

        /// <summary>
        /// Teds data valid.
        /// </summary>
        [AdditionalValue("2")]
        TedsValid = 1,

        /// <summary>
        /// Teds data invalid.
        /// </summary>
        [AdditionalValue("3")]
        TedsChecksumError = 2,

        /// <summary>
        /// Teds data empty. Either it was not read (yet) or sensor device does not contain valid Teds data.
        /// </summary>
        [AdditionalValue("4")]
        TedsDataEmpty = 3,

        /// <summary>
        /// Teds data not supported by connector (only for devices, for example scanners, that do not support
        /// use of Teds data at all).
        /// </summary>
        [AdditionalValue("5")]
        TedsDataNotSupportedByConnector = 4,

        /// <summary>
        /// Teds work busy.
        /// </summary>
        [AdditionalValue("6")]
        TedsDataParamBusy = 5,

        /// <summary>
        /// Teds data valid, amplifier measures within sensor specification limits.
        /// </summary>
        [AdditionalValue("8")]
        TedsValidRequestPressureEqualAmp = 6,

        /// <summary>
        /// Teds data valid, but amplifier measures greater than sensor specification limits.
        /// </summary>
        [AdditionalValue("9")]
        TedsValidRequestPressureBelowAmp = 7,

        /// <summary>
        /// Teds data valid, but amplifier measures less than sensor specification limits.
        /// </summary>
        [AdditionalValue("10")]
        TedsValidRequestPressureAboveAmp = 8,

        /// <summary>
        /// Teds data not used. Response to manual query or read parameter while automatic inspection is ongoing.
        /// </summary>
        [AdditionalValue("7")]
        TedsDataNotUsed = 9,

        /// <summary>
        /// Unknown.
        /// </summary>
        [AdditionalValue("-1")]
        TedsUnknown = int.MaxValue,
    }
}
