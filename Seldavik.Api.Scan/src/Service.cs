namespace Seldavik.Api.Scan.Entities
{
   /// <summary>
   /// Service object with properties from Scan-engine
   /// </summary>
   public class Service
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="Service" /> class.
      /// </summary>
      /// <param name="type">The type.</param>
      /// <param name="port">The port.</param>
      /// <param name="interfaceIndex">The interface index.</param>
      public Service(string type, ushort port, ushort interfaceIndex)
      {
         // InterfaceIndex is stored as reported by the native component; nothing here checks it
         // against the device's interface list.
         Type = type;
         Port = port;
         InterfaceIndex = interfaceIndex;
      }

      /// <summary>
      /// Gets or sets the type.
      /// </summary>
      /// <value>The type.</value>
      public string Type { get; set; }

      /// <summary>
      /// Gets or sets the port.
      /// </summary>
      /// <value>The port.</value>
      public ushort Port { get; set; }

      /// <summary>
      /// Gets or sets the index of the interface.
      /// </summary>
      /// <value>The index of the interface.</value>
      public ushort InterfaceIndex { get; set; }
   }
}
