/*
 * Declares an empty internal class that XmlParamBase's summary points to through cref.
 */
namespace SELDAVIK.DeviceComponents.BaseClasses {
    internal class NamespaceDoc {
    }
}
