namespace Seldavik.Api.QuantumX.Enums
{
   /// <summary>
   /// Represents the threshold of the signal for digital/CAN Inputs (range for false is +/- 0.5V)
   /// </summary>
    public enum DigitalIoInputThreshold
    {
        /// <summary>
        /// Value signal is +/- 0V and therefore false
        /// </summary>
        Low = 0,

        /// <summary>
        /// Value signal is +/- 5V and therefore true
        /// </summary>
        High = 2
    }
}
