namespace Seldavik.Api.Common.Enums
{
    /// <summary>
    /// Result of the TEDS validation of a channel (see TedsValidationValueTypeExtensions).
    /// </summary>
    public enum TedsValidationValueType
    {
        /// <summary>
        /// The channel cannot validate a TEDS.
        /// </summary>
        NotSupported = -1, NotValidated = NotSupported, NotSpecified = NotSupported,

        /// <summary>
        /// No TEDS is connected.
        /// </summary>
        NoTeds = 0, False = NoTeds, Invalid = NoTeds,

        /// <summary>
        /// A TEDS is connected.
        /// </summary>
        TedsConnected = 1, True = TedsConnected,

        /// <summary>
        /// The TEDS is valid.
        /// </summary>
        TedsValid = 2, Valid = TedsValid, ValidTeds = TedsValid,

        /// <summary>
        /// The TEDS data have a wrong checksum.
        /// </summary>
        TedsChecksumError = 3, ChecksumIncorrect = TedsChecksumError,

        /// <summary>
        /// The TEDS is empty, or its data are not supported by the connector.
        /// </summary>
        TedsDataEmpty = 4, TedsDataNotSupportedByConnector = 5,

        /// <summary>
        /// The channel is being parameterised from the TEDS.
        /// </summary>
        TedsDataParamBusy = 6, IN_PROCESS_PARAM_ACTIVE = TedsDataParamBusy,

        /// <summary>
        /// The TEDS is valid, but the channel does not use it.
        /// </summary>
        TedsDataNotUsed = 7, TedsValidatedButDeactivated = TedsDataNotUsed,

        /// <summary>
        /// The TEDS is valid and asks for a pressure equal to, below or above the amplifier's.
        /// </summary>
        TedsValidRequestPressureEqualAmp = 8, TedsValidRequestPressureBelowAmp = 9, TedsValidRequestPressureAboveAmp = 10
    }
}
