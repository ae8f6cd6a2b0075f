using Seldavik.Api.Common.Entities.Signals;

namespace Seldavik.Api.GenericStreaming.Signals
{
    /// <summary>
    /// A signal of a GenericStreaming device: one path of the device's data stream.
    /// </summary>
    public class GenericStreamingVirtualSignal : VirtualSignal
    {
        #region Public Properties

        /// <summary>
        /// The path of the signal in the data stream.
        /// </summary>
        public string SignalReference { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            return SignalReference ?? string.Empty;
        }

        #endregion Public Methods
    }
}
