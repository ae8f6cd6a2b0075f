namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleFunctionLed.LedBlinking"/>.
    /// </summary>
    public enum LedBlinking
    {
        /// <summary>
        /// Let the LED blink green.
        /// </summary>
        Green = 1,

        /// <summary>
        /// Let the LED blink orange.
        /// </summary>
        Orange = 2,

        /// <summary>
        /// Let the LED blink red.
        /// </summary>
        Red = 3
    }
}
