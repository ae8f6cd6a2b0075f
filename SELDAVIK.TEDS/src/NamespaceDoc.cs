/*
 * Declares an empty, internal class with no members in this namespace.
 */
namespace SELDAVIK.TEDS {
    class NamespaceDoc {
    }
}
