using System.Collections.Generic;

namespace Seldavik.Api.Scan.Entities
{
	/// <summary>
	/// Device with software configuration a communication interface
	/// </summary>
	public class Device
	{
      /// <summary>
      /// Lists start empty so the scan can append services and interfaces without null checks.
      /// </summary>
      private List<Interface> _interfaces = new List<Interface>();
      private List<Service> _services = new List<Service>();

		/// <summary>
		/// Initializes a new instance of the <see cref="Device"/> class.
		/// </summary>
		/// <param name="uuid">The universal unique identifier.</param>
		/// <param name="name">The name.</param>
      /// <param name="type">The type.</param>
      /// <param name="label">The label</param>
      /// <param name="family">The family</param>
		/// <param name="firmwareVersion">The firmware version.</param>
		/// <param name="gatewayIp4Address">The ip4 address of the gateway. This is the virtual host for which static IP addresses can be defined.</param>
		/// <param name="gatewayIp6Address">The ip6 address of the gateway. This is the virtual host for which static IP addresses can be defined.</param>
		public Device(string uuid, string name, string type, string label, string family, string firmwareVersion, string gatewayIp4Address, string gatewayIp6Address)
		{
         // UUID is the key ChangeDeviceIpAddress matches against the serial number it receives.
         Uuid = uuid;
         Name = name;
         Type = type;
         Label = label;
         Family = family;
         FirmwareVersion = firmwareVersion;
         GatewayIP4Address = gatewayIp4Address;
         GatewayIP6Address = gatewayIp6Address;
         // Devices start connectable; only DetectUnconnectableDevicesAndInterfaces clears the
         // flag.
         IsConnectable = true;
      }

      /// <summary>
      /// Gets or sets the UUID.
      /// </summary>
      /// <value>
      /// The UUID.
      /// </value>
      public string Uuid { get; set; }

      /// <summary>
      /// Gets or sets the name.
      /// </summary>
      /// <value>
      /// The name.
      /// </value>
      public string Name { get; set; }

      /// <summary>
      /// Gets or sets the label.
      /// </summary>
      /// <value>
      /// The label.
      /// </value>
      public string Label { get; set; }

      /// <summary>
      /// Gets or sets the type.
      /// </summary>
      /// <value>
      /// The type.
      /// </value>
      public string Type { get; set; }

      /// <summary>
      /// Gets or sets the family.
      /// </summary>
      /// <value>
      /// The family.
      /// </value>
      public string Family { get; set; }

      /// <summary>
      /// Gets or sets the firmware version.
      /// </summary>
      /// <value>
      /// The firmware version.
      /// </value>
      public string FirmwareVersion { get; set; }

      /// <summary>
      /// Gets or sets the gateway ip4 address.
      /// </summary>
      /// <value>
      /// The gateway ip4 address.
      /// </value>
      public string GatewayIP4Address { get; set; }

      /// <summary>
      /// Gets or sets the gateway ip6 address.
      /// </summary>
      /// <value>
      /// The gateway ip6 address.
      /// </value>
      public string GatewayIP6Address { get; set; }


      /// <summary>
      /// Gets or sets the interfaces.
      /// </summary>
      /// <value>
      /// The interfaces.
      /// </value>
      public List<Interface> Interfaces
      {
         // The setter accepts null, which ChangeDeviceIpAddress tolerates but the scan and
         // connectability checks do not.
         get { return _interfaces; }
         set { _interfaces = value; }
      }

      /// <summary>
      /// Gets or sets the services.
      /// </summary>
      /// <value>
      /// The services.
      /// </value>
      public List<Service> Services
      {
         get { return _services; }
         set { _services = value; }
      }

      /// <summary>
		/// Gets or sets a value indicating whether this device is connectable.
		/// </summary>
		/// <value><c>true</c> if this device is connectable; otherwise, <c>false</c>.</value>
		public bool IsConnectable { get; set; }
	}
}
