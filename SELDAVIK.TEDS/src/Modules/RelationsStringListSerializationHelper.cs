using System.Collections.Generic;
using System.Xml.Serialization;

// Lightweight hack for serializing a XML class with a collection that cannot be realized with XmlElementAttribute.

namespace SELDAVIK.TEDS.Modules {
    /// <summary>
    /// Serializes as a Relations root with one Relation child per string and no extra wrapper
    /// element.
    /// </summary>
    [XmlRoot("Relations")]
    public class RelationsStringListSerializationHelper {
        [XmlElement("Relation")]
        public List<string> List;
    }
}
