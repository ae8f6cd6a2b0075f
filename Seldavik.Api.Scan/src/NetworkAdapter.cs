using System;
using System.Collections.Generic;

namespace Seldavik.Api.Scan.Entities
{
	/// <summary>
	/// represents a network adapter
	/// </summary>
	public class NetworkAdapter
	{
		/// <summary>
		/// Lists start empty; each is filled from the native address read for this adapter's index.
		/// </summary>
		private List<Ip4Address> _scanAddresses = new List<Ip4Address>();
		private List<Ip6Address> _scanAddressesV6 = new List<Ip6Address>();

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkAdapter"/> class.
		/// </summary>
		/// <param name="macAddress">The mac address.</param>
		/// <param name="macAddressString">The mac address string.</param>
		/// <param name="name">The name.</param>
		/// <param name="description">The description.</param>
		/// <param name="friendlyName">Name of the friendly.</param>
		/// <param name="active">if set to <c>true</c> if adapter is active.</param>
		public NetworkAdapter(UInt64 macAddress, string macAddressString, string name, string description, string friendlyName, bool active)
		{
			// The numeric MAC is the form used for matching device interfaces; MacAddressString is
			// only carried along.
			MacAddress = macAddress;
			MacAddressString = macAddressString;
			Name = name;
			Description = description;
			FriendlyName = friendlyName;
			Active = active;
		}

		/// <summary>
		/// Gets or sets the mac address.
		/// </summary>
		/// <value>
		/// The mac address.
		/// </value>
		public UInt64 MacAddress { get; set; }

		/// <summary>
		/// Gets or sets the mac address string.
		/// </summary>
		/// <value>
		/// The mac address string.
		/// </value>
		public string MacAddressString { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the friendly name.
		/// </summary>
		/// <value>
		/// The friendly name.
		/// </value>
		public string FriendlyName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="NetworkAdapter" /> is active.
		/// </summary>
		/// <value>
		///   <c>true</c> if active; otherwise, <c>false</c>.
		/// </value>
		public bool Active { get; set; }

		/// <summary>
		/// Gets or sets the ip parameters.
		/// </summary>
		/// <value>
		/// The ip parameters.
		/// </value>
	   public List<Ip4Address> ScanAddresses
	   {
		   // These IPv4 pairs are what device addresses are tested against for subnet overlap.
		   get { return _scanAddresses; }
		   set { _scanAddresses = value; }
	   }

	   /// <summary>
	   /// Gets the scan addresses v6.
	   /// </summary>
	   /// <value>
	   /// The scan addresses v6.
	   /// </value>
	   public List<Ip6Address> ScanAddressesV6
	   {
		   get { return _scanAddressesV6; }
		   set { _scanAddressesV6 = value; }
	   }

	}
}
