namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Kind of the signals of an additional connector.
    /// </summary>
    public enum eAdditionalConnectorTypes
    {
        AnalogOut,

        CAN,

        DigitalIO,
    }
}
