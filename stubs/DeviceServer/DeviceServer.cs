// Stand-in for the PMX and MGCplus amplifiers, which are hardware reached by text commands over TCP.
// A small server on 127.0.0.1 per simulated device of stubs/SimulatedDevices.ini (family PMX or
// MGCplus, port of its "seldavikProtocol" service): one command per line (CR LF), one reply per
// command, binary blocks where the driver reads bytes; "?" answers anything unknown or rejected.
// Tests and the example start it in-process with DeviceServer.EnsureStarted().
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Seldavik.Stubs.DeviceServer
{
    /// <summary>Serves the simulated PMX and MGCplus devices of the settings file.</summary>
    public sealed class DeviceServer
    {
        private const int PORT_WAIT_ATTEMPTS = 600;
        private const int PORT_WAIT_INTERVAL_MS = 200;

        private static readonly object _startLock = new object();
        private static List<DeviceServer> _servers;

        private readonly TcpListener _listener;
        private readonly SimulatedDevice _device;

        private DeviceServer(int port, SimulatedDevice device)
        {
            _device = device;
            _listener = new TcpListener(IPAddress.Loopback, port);
            // Another process (a test run or the example) may serve the port; wait until it is free.
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    _listener.Start();
                    break;
                }
                catch (SocketException e) when (e.SocketErrorCode == SocketError.AddressAlreadyInUse && attempt < PORT_WAIT_ATTEMPTS)
                {
                    Thread.Sleep(PORT_WAIT_INTERVAL_MS);
                }
            }
            var acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "DeviceServer:" + port };
            acceptThread.Start();
        }

        /// <summary>
        /// Starts one server per simulated PMX/MGCplus device of the settings file (once per
        /// process).
        /// </summary>
        public static void EnsureStarted()
        {
            lock (_startLock)
            {
                if (_servers == null)
                {
                    var servers = new List<DeviceServer>();
                    foreach (SimulatedDeviceSettings settings in SimulatedDeviceSettings.Load())
                    {
                        SimulatedDevice device = null;
                        if (settings.Get("family") == "PMX")
                            device = new PmxDeviceModel(settings);
                        if (settings.Get("family") == "MGCplus")
                            device = new MgcDeviceModel(settings);
                        if (device != null)
                            servers.Add(new DeviceServer(settings.GetServicePort("seldavikProtocol"), device));
                    }
                    _servers = servers;
                }
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client = _listener.AcceptTcpClient();
                var clientThread = new Thread(() => Serve(client)) { IsBackground = true };
                clientThread.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                client.NoDelay = true;
                var line = new List<byte>();
                int b;
                try
                {
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        if (b != '\n')
                        {
                            line.Add((byte)b);
                            continue;
                        }
                        string command = Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
                        line.Clear();
                        byte[] reply;
                        lock (_device)
                        {
                            reply = _device.Handle(command);
                        }
                        if (reply != null)
                            stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }
    }
}
