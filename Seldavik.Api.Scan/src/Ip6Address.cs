namespace Seldavik.Api.Scan.Entities
{
	/// <summary>
	/// represents a IPv6 address and subnetmask
	/// </summary>
	public class Ip6Address
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Ip6Address"/> class.
		/// </summary>
		/// <param name="ipAddress">The ip address.</param>
		/// <param name="subnetMask">The subnet mask.</param>
		/// <param name="prefix">The prefix.</param>
		public Ip6Address(string ipAddress, string subnetMask, uint prefix)
		{
			// Stored as reported by the native component; these values are not used in
			// connectability checks.
			IpAddress = ipAddress;
			SubnetMask = subnetMask;
			// Prefix is kept alongside SubnetMask without any check that the two agree.
			Prefix = prefix;
		}

		/// <summary>
		/// Gets or sets the ip address.
		/// </summary>
		/// <value>
		/// The ip address.
		/// </value>
		public string IpAddress { get; set; }

		/// <summary>
		/// Gets or sets the subnet mask.
		/// </summary>
		/// <value>
		/// The subnet mask.
		/// </value>
		public string SubnetMask { get; set; }

		/// <summary>
		/// Gets or sets the prefix.
		/// </summary>
		/// <value>
		/// The prefix.
		/// </value>
		public uint Prefix { get; set; }
	}
}
