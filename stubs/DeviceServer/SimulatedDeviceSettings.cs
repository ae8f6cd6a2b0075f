// Part of the stand-in for the PMX and MGCplus amplifiers: reads stubs/SimulatedDevices.ini, the one
// settings file of all simulated devices (the native stand-ins read it through simdevices.h).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Seldavik.Stubs.DeviceServer
{
    /// <summary>One [device] section of the settings file; keys may repeat.</summary>
    internal sealed class SimulatedDeviceSettings
    {
        private readonly List<KeyValuePair<string, string>> _entries = new List<KeyValuePair<string, string>>();

        /// <summary>First value of the key, or null.</summary>
        public string Get(string key)
        {
            return _entries.Where(e => e.Key == key).Select(e => e.Value).FirstOrDefault();
        }

        /// <summary>All values of the key, in file order.</summary>
        public List<string> GetAll(string key)
        {
            return _entries.Where(e => e.Key == key).Select(e => e.Value).ToList();
        }

        /// <summary>Port of the service of the given type ("service = type port"), or -1.</summary>
        public int GetServicePort(string type)
        {
            foreach (string service in GetAll("service"))
            {
                string[] parts = service.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2 && parts[0] == type)
                    return int.Parse(parts[1]);
            }
            return -1;
        }

        /// <summary>
        /// Reads the settings file: the environment variable SELDAVIK_SIM_DEVICES, else
        /// SimulatedDevices.ini beside this library.
        /// </summary>
        public static List<SimulatedDeviceSettings> Load()
        {
            string path = Environment.GetEnvironmentVariable("SELDAVIK_SIM_DEVICES");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(Path.GetDirectoryName(typeof(SimulatedDeviceSettings).Assembly.Location), "SimulatedDevices.ini");

            var devices = new List<SimulatedDeviceSettings>();
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line == "[device]")
                {
                    devices.Add(new SimulatedDeviceSettings());
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0 && devices.Count > 0)
                    devices[devices.Count - 1]._entries.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
            }
            return devices;
        }
    }
}
