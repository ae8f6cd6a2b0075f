namespace Seldavik.Api.Scan.Entities
{
	/// <summary>
	/// Represents a IPv4 address and subnetmask
	/// </summary>
	public class Ip4Address
	{
      /// <summary>
      /// Initializes a new instance of the <see cref="Ip4Address"/>.
      /// </summary>
      /// <param name="ipAddress">The IP address.</param>
      /// <param name="subnetMask">The subnet mask.</param>
      public Ip4Address(string ipAddress, string subnetMask)
      {
         // Both strings are kept unparsed; the connectability check parses them and treats either
         // failing to parse as unreachable.
         IpAddress = ipAddress;
         SubnetMask = subnetMask;
      }

		/// <summary>
		/// Gets or sets the IP address.
		/// </summary>
		/// <value>
		/// The IP address.
		/// </value>
		public string IpAddress { get; set; }

		/// <summary>
		/// Gets or sets the subnet mask.
		/// </summary>
		/// <value>
		/// The subnet mask.
		/// </value>
		public string SubnetMask { get; set; }
	}
}
