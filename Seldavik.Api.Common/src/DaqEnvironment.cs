using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Seldavik.Api.Common.Core;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Logging;

namespace Seldavik.Api.Common
{
    /// <summary>
    /// The start of the API. The one instance loads the device families listed in
    /// DeviceDriver.plugins; through it devices are scanned, connected, reconnected and
    /// disconnected.
    /// </summary>
    public sealed class DaqEnvironment
    {
        #region Fields

        private static readonly Logging.Logger.ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

        private static readonly object _instanceLock = new object();

        private static DaqEnvironment _instance;

        private readonly List<DeviceFamily> _deviceFamilies;

        #endregion

        #region Constructor

        private DaqEnvironment()
        {
            BELROFEN.NativeDllHelper.SetDllSearchDirectory();
            _deviceFamilies = new DeviceFamilyPluginManager().GetDeviceImplementations();
            _logger.InfoFormat("{0} device families loaded: {1}", _deviceFamilies.Count, string.Join(", ", FamilyNames));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Names of the loaded device families.
        /// </summary>
        public List<string> FamilyNames
        {
            get { return _deviceFamilies.Select(family => family.FamilyName).ToList(); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The environment; the first call loads the device families.
        /// </summary>
        public static DaqEnvironment GetInstance()
        {
            lock (_instanceLock)
            {
                if (_instance == null)
                {
                    _instance = new DaqEnvironment();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Scans for the devices of one family.
        /// </summary>
        /// <exception cref="FamilyNameNotSetException">The family name is empty.</exception>
        /// <exception cref="DeviceFamilyNotFoundException">No such family is loaded.</exception>
        public List<Device> Scan(string familyName)
        {
            return GetDeviceFamily(familyName).Scan();
        }

        /// <summary>
        /// Scans for the devices of several families, one after the other.
        /// </summary>
        /// <exception cref="FamilyNameNotSetException">A family name is empty.</exception>
        /// <exception cref="DeviceFamilyNotFoundException">A family is not loaded; nothing is scanned then.</exception>
        public List<Device> Scan(List<string> familyNames)
        {
            var deviceFamilies = familyNames.Select(GetDeviceFamily).ToList();
            return deviceFamilies.SelectMany(family => family.Scan()).ToList();
        }

        /// <summary>
        /// The skill reader of a family, null when the family has none.
        /// </summary>
        /// <exception cref="FamilyNameNotSetException">The family name is empty.</exception>
        /// <exception cref="DeviceFamilyNotFoundException">No such family is loaded.</exception>
        public ISkillReader GetSkillReader(string familyName)
        {
            return GetDeviceFamily(familyName).SkillReader;
        }

        /// <summary>
        /// Connects the device; the device raises MessageBroker.DeviceConnected.
        /// </summary>
        public bool Connect(Device device, out List<Problem> problems)
        {
            return device.Connect(out problems);
        }

        /// <summary>
        /// Connects the device again, after checking that it is the same one.
        /// </summary>
        public bool Reconnect(Device device, out List<Problem> problems)
        {
            return device.Reconnect(out problems);
        }

        /// <summary>
        /// Disconnects the device; the device raises MessageBroker.DeviceDisconnected.
        /// </summary>
        public void Disconnect(Device device)
        {
            device.Disconnect();
        }

        #endregion

        #region Private methods

        private DeviceFamily GetDeviceFamily(string familyName)
        {
            if (string.IsNullOrWhiteSpace(familyName))
            {
                throw new FamilyNameNotSetException("No device family name given.");
            }

            var deviceFamily = _deviceFamilies.FirstOrDefault(family => family.FamilyName == familyName);
            if (deviceFamily == null)
            {
                throw new DeviceFamilyNotFoundException($"Device family '{familyName}' is not loaded. Check DeviceDriver.plugins.");
            }

            return deviceFamily;
        }

        #endregion
    }
}
