using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Problems;
using Xunit;

namespace Seldavik.Api.QuantumX.Tests
{
    /// <summary>
    /// The simulated QuantumX device of SimulatedDevices.ini, scanned and connected through DaqEnvironment.
    /// Its tests share the one device, so they run one after the other.
    /// </summary>
    internal static class SimulatedQuantumX
    {
        internal const string COLLECTION = "Simulated QuantumX device";

        /// <summary>
        /// Scans and connects the device after its factory settings are restored (the reset
        /// disconnects it).
        /// </summary>
        internal static QuantumXDevice ScanAndConnect()
        {
            var device = Connect();
            device.Reset(out var problems);
            Assert.Empty(problems);
            return Connect();
        }

        /// <summary>
        /// Disconnects the device and connects it anew, so that everything is read from the device again.
        /// </summary>
        internal static QuantumXDevice Reconnect(QuantumXDevice device)
        {
            DaqEnvironment.GetInstance().Disconnect(device);
            return Connect();
        }

        /// <summary>
        /// Connects the scanned device; a device that reboots (after a reboot or a new data-rate
        /// domain) is waited for up to three seconds.
        /// </summary>
        private static QuantumXDevice Connect()
        {
            var device = DaqEnvironment.GetInstance().Scan("QuantumX").Cast<QuantumXDevice>().Single();
            var problems = new List<Problem>();
            for (int attempt = 0; attempt < 30 && !DaqEnvironment.GetInstance().Connect(device, out problems); attempt++)
            {
                Thread.Sleep(100);
            }
            Assert.True(device.IsConnected, problems.BuildReadableString());
            return device;
        }
    }

    /// <summary>
    /// Runs the tests of the simulated QuantumX device one after the other.
    /// </summary>
    [CollectionDefinition(SimulatedQuantumX.COLLECTION, DisableParallelization = true)]
    public class SimulatedQuantumXCollection
    {
    }
}
