namespace Seldavik.Api.QuantumX.Core.Xml
{
    /// <summary>
    /// Abstract base class for xml data manager.
    /// </summary>
    internal abstract class XmlDataManager
    {
        /// <summary>
        /// QuantumXDevice object.
        /// </summary>
        protected readonly QuantumXDevice _device;

        /// <summary>
        /// Constructor for base class XmlDataManager.
        /// </summary>
        /// <param name="device">QuantumXDevice object.</param>
        internal XmlDataManager(QuantumXDevice device)
        {
            // The device is kept so that derived managers can build requests from its current
            // state, as GenerateTimeSourceXml does with its time source.
            _device = device;
        }
    }
}
