using System;
using System.Collections.Generic;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.QuantumX.Core;
using Seldavik.Api.QuantumX.Exceptions;

namespace Seldavik.Api.QuantumX
{
    /// <summary>
    /// The QuantumX device family, loaded by DaqEnvironment from DeviceDriver.plugins: scans for
    /// QuantumX devices and holds the QuantumX framework library for all of them.
    /// </summary>
    public class QuantumXDeviceFamily : DeviceFamily
    {
        #region Constants

        /// <summary>
        /// Name of the family, the FamilyName of every <see cref="QuantumXDevice"/>.
        /// </summary>
        public const string FAMILY_NAME = "QuantumX";

        #endregion

        #region Fields

        private static readonly ILogger Logger = LogManager.CreateLogger(typeof(QuantumXDeviceFamily).FullName);

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QuantumXDeviceFamily"/> class: loads the
        /// framework library, which every connect needs, and unloads it when the process ends.
        /// Without the library the family still scans and reads its skills; connecting fails then.
        /// </summary>
        public QuantumXDeviceFamily()
        {
            try
            {
                CommunicationManager.Initialize();
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => CommunicationManager.CleanUp();
            }
            catch (FrameworkDllException exception)
            {
                Logger.Error(exception, "The QuantumX framework library could not be initialized; QuantumX devices cannot be connected.");
            }
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override string FamilyName
        {
            get
            {
                return FAMILY_NAME;
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override List<Device> Scan()
        {
            return Scanner.Scan(FamilyName);
        }

        /// <inheritdoc />
        /// <param name="id">The UUID of the device.</param>
        public override Device ScanForDevice(string id)
        {
            return Scanner.ScanForDevice(FamilyName, id);
        }

        #endregion
    }
}
