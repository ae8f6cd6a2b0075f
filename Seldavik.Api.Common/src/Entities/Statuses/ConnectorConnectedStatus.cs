namespace Seldavik.Api.Common.Entities.Statuses
{
    using Seldavik.Api.Common.Entities.Channels;
    using Seldavik.Api.Common.Entities.Connectors;
    using Seldavik.Api.Common.Entities.Signals;
    using Seldavik.Api.Common.Enums;

    /// <summary>Status of a device connector connection.</summary>
    public class ConnectorConnectedStatus : DeviceStatus
    {
        #region Public Properties

        /// <summary>Gets the value of the connector connected status.</summary>
        public ConnectorConnectedValueType Value { get; internal set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>Initializes a new instance of the ConnectorConnectedStatus class.</summary>
        /// <param name="originalID">Status ID.</param>
        /// <param name="value">Connection value.</param>
        /// <param name="connector">Connector object.</param>
        public ConnectorConnectedStatus(int originalID, ConnectorConnectedValueType value, Connector connector)
            : base(originalID, connector, (Channel)null, (Signal)null)
        {
            // Value may be NotSupported (-1), so consumers should not read a non-positive value as
            // simply unplugged.
            this.Value = value;
            // StatusType is set after the base constructor runs, so this value replaces whatever
            // the base assigned.
            this.StatusType = StatusType.Connected;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>Checks if given status equals this.</summary>
        /// <param name="status">Device status.</param>
        /// <returns>Is equal.</returns>
        public override bool IsEqual(DeviceStatus status)
        {
            // HasSameSource is checked before the type test, so it also receives statuses of other
            // types; the cast only runs once the type test has passed.
            return this.HasSameSource(status)
                   && status is ConnectorConnectedStatus
                   && this.Value == ((ConnectorConnectedStatus)status).Value;
        }

        #endregion
    }
}
