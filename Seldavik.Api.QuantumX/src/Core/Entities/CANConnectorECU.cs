namespace Seldavik.Api.QuantumX.Core.Entities
{
    /// <summary>
    /// <para>Object-oriented representation of an ECU-object.</para>
    /// This is used for the CAN-Connector-Mode.
    /// </summary>
    public class CanConnectorEcu
    {
        /// <summary>
        /// <para>Xml-non-visible representation of a CAN-ECU</para>
        /// This could be seen just as a index of order
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// <para>Xml-representation of the active-Tag</para>
        /// a boolean for actor-mode yes/no
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Contains reference and content of a file with the extension *.dbc
        /// </summary>
        public CanConnectorEcuDbc Dbc { get; set; }

        /// <summary>
        /// Contains reference and content of a file with the extension *.skb
        /// </summary>
        public CanConnectorEcuSkb Skb { get; set; }
    }

    /// <summary>
    /// An instance of this class wrappes the Skb-File content and the Skb-File name 
    /// </summary>
    public class CanConnectorEcuSkb
    {
        /// <summary>
        /// Name of the *.skb File
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The content of the SKB-File
        /// </summary>
        public string Content { get; set; }
    }

    /// <summary>
    /// An instance of this class wrappes the Dbc-File content and the Dbc-File name 
    /// </summary>
    public class CanConnectorEcuDbc
    {
        /// <summary>
        /// Name of the *.dbc File
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The content of the DBC-File
        /// </summary>
        public string Content { get; set; }
    }
}
