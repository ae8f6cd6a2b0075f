using System.Collections.Generic;

namespace Seldavik.Api.Scan.Entities
{
   /// <summary>
   /// Interface object with properties from Scan-engine
   /// </summary>
   public class Interface
   {
      /// <summary>
      /// Lists start empty; the scan appends addresses read from the native component.
      /// </summary>
      private List<Ip4Address> _ip4Addresses = new List<Ip4Address>();
      private List<Ip6Address> _ip6Addresses = new List<Ip6Address>();

      /// <summary>
      /// Initializes a new instance of the <see cref="Interface"/> class.
      /// </summary>
      /// <param name="adapterMacAddress">The adapter mac address.</param>
      /// <param name="name">The name.</param>
      /// <param name="type">The type.</param>
      /// <param name="configurationMethod">The configuration method.</param>
      /// <param name="description">The description.</param>
      /// <param name="routerUuid">The router uuid.</param>
      public Interface(string adapterMacAddress, string name, string type, string configurationMethod, string description,
         string routerUuid)
      {
         // Compared as text against NetworkAdapter.MacAddress.ToString() when deciding
         // connectability.
         AdapterMacAddress = adapterMacAddress;
         Name = name;
         Type = type;
         ConfigurationMethod = configurationMethod;
         Description = description;
         RouterUUID = routerUuid;
         // Starts true and is cleared when none of the IPv4 addresses share a subnet with a
         // matching host adapter.
         IsConnectable = true;
      }

      /// <summary>
      /// Gets or sets the adapter mac address.
      /// </summary>
      /// <value>The adapter mac address.</value>
      public string AdapterMacAddress { get; set; }

      /// <summary>
      /// Gets or sets the name.
      /// </summary>
      /// <value>The name.</value>
      public string Name { get; set; }

      /// <summary>
      /// Gets or sets the type.
      /// </summary>
      /// <value>The type.</value>
      public string Type { get; set; }

      /// <summary>
      /// Gets or sets the configuration method.
      /// Example: dhcp or manual
      /// </summary>
      public string ConfigurationMethod { get; set; }

      /// <summary>
      /// Gets or sets the description.
      /// </summary>
      /// <value>The description.</value>
      public string Description { get; set; }

      /// <summary>
      /// Gets or sets the router UUID.
      /// </summary>
      /// <value>The router UUID.</value>
      public string RouterUUID { get; set; }

      /// <summary>
      /// Gets or sets the ip4 addresses.
      /// </summary>
      /// <value>The ip4 addresses.</value>
      public List<Ip4Address> Ip4Addresses
      {
         // After a connectability check this list may hold only the reachable addresses.
         get { return _ip4Addresses; }
         set { _ip4Addresses = value; }
      }

      /// <summary>
      /// Gets or sets the ip6 addresses.
      /// </summary>
      /// <value>The ip6 addresses.</value>
      public List<Ip6Address> Ip6Addresses
      {
         get { return _ip6Addresses; }
         set { _ip6Addresses = value; }
      }

      /// <summary>
      /// Gets or sets a value indicating whether this instance is connectable.
      /// </summary>
      /// <value><c>true</c> if this instance is connectable; otherwise, <c>false</c>.</value>
      public bool IsConnectable { get; set; }
   }
}
