namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// TEDS inspection result of a connector as the device framework reports it (4 bytes).
    /// </summary>
    public enum eTedsValidation
    {
        TedsUnknown = -1,

        TedsNotAvailable = 0,

        TedsValid = 2,

        TedsChecksumError = 3,

        TedsDataEmpty = 4,

        TedsDataNotSupportedByConnector = 5,

        TedsDataParamBusy = 6,

        TedsDataNotUsed = 7,

        TedsValidRequestPressureEqualAmp = 8,

        TedsValidRequestPressureBelowAmp = 9,

        TedsValidRequestPressureAboveAmp = 10,
    }
}
