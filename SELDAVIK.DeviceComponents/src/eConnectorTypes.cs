namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Kind of the signals of a connector.
    /// </summary>
    public enum eConnectorTypes
    {
        AnalogIn,

        CAN,
    }
}
