using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Stubs.DeviceServer;

namespace Seldavik.Api.Mgc.Tests
{
    /// <summary>
    /// The MGCplus device of stubs/SimulatedDevices.ini, served in-process by the device stand-in.
    /// The tests using it run one after the other, since they share the one simulated device.
    /// </summary>
    internal static class SimulatedMgc
    {
        internal const string COLLECTION = "Simulated MGCplus device";
        internal const string NAME = "MGC-Sim-1";

        /// <summary>
        /// A scanned instance of the device, connected through DaqEnvironment and (unless told
        /// otherwise) reset to its start settings.
        /// </summary>
        internal static MgcDevice ScanAndConnect(bool reset = true)
        {
            DeviceServer.EnsureStarted();
            var device = DaqEnvironment.GetInstance().Scan("MGCplus").Cast<MgcDevice>().Single(d => d.Name == NAME);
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
