namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// Position (connector number) of the digital inputs and outputs of an ML78 slot.
    /// </summary>
    public enum DigitalConnectorPosition
    {
        /// <summary>digital inputs</summary>
        Input = 1,

        /// <summary>digital outputs</summary>
        Output = 2
    }
}
