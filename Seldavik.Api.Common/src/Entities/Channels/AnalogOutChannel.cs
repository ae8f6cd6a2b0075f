namespace Seldavik.Api.Common.Entities.Channels
{
    /// <summary>
    /// AnalogOutput Channel
    /// Sets a variable voltage value with DAC.
    /// </summary>
    /// <remarks>Hardware support: only CX, FX3 and FX4 series</remarks>
    /// <remarks>
    /// This channel expects a digital float value input from the AnalogOut Channel. 
    /// The signal that is passing through this channel is scaled according to the defined <see cref="Scaling"/>
    /// </remarks>
    public abstract class AnalogOutChannel : Channel, IInputSignalReference, IUnit
    {
        /// <summary>
        /// Specifies if the channel is activated or not. Default: True
        /// </summary>
        public bool IsActivated { get; set; } = true;

        /// <summary>
        /// Name of the module whose signal feeds this channel; used together with
        /// InputSignalReference.
        /// </summary>
        public string InputModuleReference { get; set; }
        
        /// <summary>
        /// Reference to the signal whose values are driven out through this channel.
        /// </summary>
        public string InputSignalReference { get; set; }

        /// <summary>
        /// Unit of the output signal.
        /// </summary>
        public string Unit { get; set; }
    }
}
