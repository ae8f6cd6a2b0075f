/*
 * Checks the device scan and network change calls against the simulated devices, comparing each
 * reported field with fixed expected values. The scans read device, interface and address data.
 * ChangeDeviceIpAddress alters the simulated PMX device, and later scans report that change, so
 * the change test puts the device back on DHCP in a finally block before it ends.
 */
using System;
using System.Linq;
using Xunit;

namespace Seldavik.Api.Scan.Tests
{
  /// <summary>
  /// Scans the simulated devices of SimulatedDevices.ini through the SELDAVIK_scan stand-in. One class, so
  /// the test that changes a device's network settings never runs beside a scan.
  /// </summary>
  public class ScanTests
  {
    /// <summary>
    /// UUIDs of the QuantumX and PMX devices that the tests pick out.
    /// </summary>
    private const string QX_UUID = "0009E5000101";
    private const string PMX_UUID = "0009E5000301";

    [Fact]
    public void ScanForDevices_GivesTheFamilysDevicesWithServicesInterfacesAndAddresses()
    {
      var devices = Scan.ScanForDevices("QuantumX");

      var device = Assert.Single(devices);
      // Label is expected to equal Type here, and the gateway reads as 0.0.0.0.
      Assert.Equal(new[] { QX_UUID, "QX-Sim-1", "MX840B", "MX840B", "QuantumX", "4.40.2.0", "0.0.0.0" },
        new[] { device.Uuid, device.Name, device.Type, device.Label, device.Family, device.FirmwareVersion, device.GatewayIP4Address });
      // Each service is flattened to type:port:interface index, so one assertion compares the
      // order and all three fields.
      Assert.Equal(new[] { "seldavikProtocol:15001:0", "daqStream:17411:0", "http:18080:0" },
        device.Services.Select(s => s.Type + ":" + s.Port + ":" + s.InterfaceIndex));
      var deviceInterface = Assert.Single(device.Interfaces);
      Assert.Equal(new[] { "eth0", "manual" }, new[] { deviceInterface.Name, deviceInterface.ConfigurationMethod });
      var address = Assert.Single(deviceInterface.Ip4Addresses);
      Assert.Equal(new[] { "127.0.0.1", "255.0.0.0" }, new[] { address.IpAddress, address.SubnetMask });
      Assert.Empty(deviceInterface.Ip6Addresses);
      Assert.True(deviceInterface.IsConnectable);
      Assert.True(device.IsConnectable);
    }

    [Fact]
    public void ScanForDevices_EmptyFamilyGivesAllDevicesAndUnknownFamilyNone()
    {
      // The family list must match exactly these four, so an empty filter gives four devices, one
      // per family. Ordinal sorting makes the comparison independent of scan order.
      Assert.Equal(new[] { "GenericStreaming", "MGCplus", "PMX", "QuantumX" },
        Scan.ScanForDevices(string.Empty).Select(d => d.Family).OrderBy(f => f, StringComparer.Ordinal));
      Assert.Empty(Scan.ScanForDevices("NoSuchFamily"));
    }

    [Fact]
    public void ScanForConnectableDevices_GivesTheDevicesReachableThroughAHostAdapter()
    {
      var device = Assert.Single(Scan.ScanForConnectableDevices("QuantumX"));

      Assert.Equal(QX_UUID, device.Uuid);
      // The one connectable device is reached at its loopback address.
      Assert.Equal("127.0.0.1", Assert.Single(Assert.Single(device.Interfaces).Ip4Addresses).IpAddress);
    }

    [Fact]
    public void ChangeDeviceIpAddress_ManualOutsideTheHostSubnetsMakesTheDeviceUnconnectableAndDhcpBringsItBack()
    {
      try
      {
        Scan.ChangeDeviceIpAddress(PMX_UUID, false, "10.213.7.5", "255.255.255.0");

        var device = Assert.Single(Scan.ScanForDevices("PMX"));
        var deviceInterface = Assert.Single(device.Interfaces);
        Assert.Equal("manual", deviceInterface.ConfigurationMethod);
        var address = Assert.Single(deviceInterface.Ip4Addresses);
        Assert.Equal(new[] { "10.213.7.5", "255.255.255.0" }, new[] { address.IpAddress, address.SubnetMask });
        Assert.False(deviceInterface.IsConnectable);
        Assert.False(device.IsConnectable);
        Assert.Empty(Scan.ScanForConnectableDevices("PMX"));
      }
      finally
      {
        // Runs even when an assertion above fails, so later scans see the device on DHCP again.
        Scan.ChangeDeviceIpAddress(PMX_UUID, true, null, null);
      }

      // After the restore the device is connectable again, configured by DHCP and back at
      // 127.0.0.1.
      var restored = Assert.Single(Scan.ScanForConnectableDevices("PMX"));
      Assert.Equal("dhcp", restored.Interfaces[0].ConfigurationMethod);
      Assert.Equal("127.0.0.1", restored.Interfaces[0].Ip4Addresses[0].IpAddress);
    }

    [Fact]
    public void ChangeDeviceIpAddress_UnknownDeviceThrowsNetworkChangeFailed()
    {
      var e = Assert.ThrowsAny<Exception>(() => Scan.ChangeDeviceIpAddress("0009E5FFFFFF", false, "127.0.0.2", "255.0.0.0"));

      // The type is matched by name only, and the message must carry the scan error code.
      Assert.Equal("NetworkChangeFailedException", e.GetType().Name);
      Assert.Contains("SELDAVIK_SCAN_WRONG_UUID", e.Message);
    }
  }
}
