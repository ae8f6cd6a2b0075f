namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleFunctionLed.Mode"/>.
    /// </summary>
    internal enum LedMode
    {
        /// <summary>
        /// LED colour directly corresponds to the colour values set with methods.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// LED colour according to blinking information which is set in "LedBlinking" method.
        /// </summary>
        FlashGreen = 1,

        /// <summary>
        /// LED colour according to blinking information which is set in "LedBlinking" method.
        /// </summary>
        FlashOrange = 2,

        /// <summary>
        /// LED colour according to blinking information which is set in "LedBlinking" method.
        /// </summary>
        FlashRed = 3
    }
}
