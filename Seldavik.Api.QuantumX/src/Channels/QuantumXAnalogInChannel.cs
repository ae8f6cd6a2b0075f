using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Enums;
using Newtonsoft.Json;

namespace Seldavik.Api.QuantumX.Channels
{
    /// <summary>
    /// Analog input channel for an Quantum X device (stridden on <see cref="AnalogInChannel"/>
    /// and implements the <see cref="IQuantumXChannel"/> interface)
    /// </summary>
    public class QuantumXAnalogInChannel : AnalogInChannel, IQuantumXChannel
    {
        #region private fields

        /// <summary>
        /// A new channel starts with no sensor-ID use until a supported mode is set.
        /// </summary>
        private TedsUsageMode _tedsUsageMode = TedsUsageMode.NoTeds;

        #endregion

        /// <summary>
        /// Channel position of Channel in connector
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Position of Channel in Connector
        /// </summary>
        public int ConnectorPosition { get; set; }

        /// <summary>
        /// Channel position defined in the address of a manager query
        /// </summary>
        public int XmlAddressPosition { get; set; }

        /// <summary>
        /// Defines where the Signal Name comes from
        /// </summary>
        [JsonProperty]
        public OriginOfNameType OriginOfName { get; internal set; }

        /// <inheritdoc />
        public override TedsUsageMode TedsUsageMode
        {
            get { return _tedsUsageMode; }
            // OnNoDevice and the raw value 100 are silently ignored, so the previous mode stays in
            // place and no exception is raised.
            set
            {
                // overridden to filter the "Undefined"-Teds usage mode
                if (value == TedsUsageMode.OnNoDevice || value == (TedsUsageMode)100)
                {
                    // A rejected value returns without any change, so reading the property back
                    // can differ from what was just written.
                    return;
                }

                // Any other value is stored, including values the enum does not define, apart from
                // 100.
                _tedsUsageMode = value;
            }
        }
        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // Both positions must be positive, otherwise the channel has no ID.
            if (ConnectorPosition > 0 && Position > 0)
            {
                // Connector 4 and channel 1 give "4,1".
                return $"{ConnectorPosition},{Position}";
            }

            return string.Empty;
        }

        #endregion Public Methods
    }
}
