using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Stubs.DeviceServer;

namespace Seldavik.Api.Pmx.Tests
{
    /// <summary>
    /// The PMX device of stubs/SimulatedDevices.ini, served in-process by the device stand-in. The
    /// tests using it run one after the other, since they share the one simulated device.
    /// </summary>
    internal static class SimulatedPmx
    {
        internal const string COLLECTION = "Simulated PMX device";
        internal const string NAME = "PMX-Sim-1";

        /// <summary>
        /// A new, not yet connected instance of the device, as the scan delivers it.
        /// </summary>
        internal static PmxDevice Scan()
        {
            DeviceServer.EnsureStarted();
            return DaqEnvironment.GetInstance().Scan("PMX").Cast<PmxDevice>().Single(device => device.Name == NAME);
        }

        /// <summary>
        /// A scanned instance of the device, connected through DaqEnvironment and (unless told
        /// otherwise) reset to its start settings.
        /// </summary>
        internal static PmxDevice ScanAndConnect(bool reset = true)
        {
            var device = Scan();
            Xunit.Assert.True(DaqEnvironment.GetInstance().Connect(device, out var problems), string.Join("; ", problems.Select(problem => problem.Message)));
            if (reset)
            {
                device.Reset(out problems);
                Xunit.Assert.Empty(problems);
            }
            return device;
        }
    }
}
