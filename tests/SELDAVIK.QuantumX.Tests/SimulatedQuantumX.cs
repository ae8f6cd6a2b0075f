using System;
using System.IO;
using System.Linq;
using Xunit;

namespace SELDAVIK.QuantumX.Tests
{
    /// <summary>
    /// The QuantumX device of the stand-ins' settings file, connected through the framework stand-in
    /// (003 holds no connect of its own; its callers connect through the framework).
    /// </summary>
    public class SimulatedQuantumX : IDisposable
    {
        public SimulatedQuantumX()
        {
            string[] section = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimulatedDevices.ini"))
                .Split(new[] { "[device]" }, StringSplitOptions.None)
                .Select(s => s.Split('\n').Select(l => l.Trim()).ToArray())
                .First(s => s.Contains("family = QuantumX"));
            string ip = Value(section, "ip");
            ushort port = ushort.Parse(Value(section, "service", "seldavikProtocol").Split(' ')[1]);

            QXFramework.SELDAVIK_Init();
            ulong uuid = 0;
            Assert.Equal(0, QXFramework.SELDAVIK_XCOM_ConnectToTcpIpDev(ip, port, ref uuid));
            Uuid = uuid;
        }

        public ulong Uuid { get; }

        private static string Value(string[] section, string key, string prefix = "")
        {
            return section.Where(l => l.StartsWith(key + " =")).Select(l => l.Substring(key.Length + 2).Trim()).First(v => v.StartsWith(prefix));
        }

        public void Dispose()
        {
            QXFramework.SELDAVIK_XCOM_Disconnect(Uuid);
        }
    }

    /// <summary>
    /// QXSimpleDAQ and the framework's last result are process-wide, so the tests run one after the other.
    /// </summary>
    [CollectionDefinition("QuantumX")]
    public class QuantumXCollection : ICollectionFixture<SimulatedQuantumX>
    {
    }
}
