using System;
using SELDAVIK.DeviceComponents;

namespace SELDAVIK.QuantumX
{
    /// <summary>
    /// One entry of the module status of a QuantumX device, as read by <see cref="QXSystem.ReadModuleStatus"/>.
    /// </summary>
    public class ModuleStatus
    {
        #region Members

        private eModuleStatus mID;
        private int mConnector;
        private UInt64 mValue;

        #endregion

        #region Constructor

        internal ModuleStatus(eModuleStatus ID, int Connector, UInt64 Value)
        {
            mID = ID;
            mConnector = Connector;
            mValue = Value;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Kind of the status entry.
        /// </summary>
        public eModuleStatus ID
        {
            get { return mID; }
        }

        /// <summary>
        /// Connector the entry belongs to, one-based as the device counts (0 for the module itself).
        /// </summary>
        public int Connector
        {
            get { return mConnector; }
        }

        /// <summary>
        /// Status bits of the entry.
        /// </summary>
        public UInt64 Value
        {
            get { return mValue; }
        }

        #endregion
    }
}
