using Seldavik.Api.Common.Entities;

namespace Seldavik.Api.QuantumX
{
    /// <summary>
    /// Adapter variant for devices reached through a QuantumX router; it only adds the router
    /// identifier.
    /// </summary>
    internal class QuantumXAdapter : Adapter
    {
        //this property has to be made available to 1.) discover devices and 2.) connect to devices behind the QuantumX router 
        internal string RouterUUID { get; set; }
    }
}
