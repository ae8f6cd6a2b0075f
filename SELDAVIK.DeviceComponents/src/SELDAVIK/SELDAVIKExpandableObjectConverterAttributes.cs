using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Settings the property-grid editors of the expandable objects read.
    /// </summary>
    [ComVisible(false)]
    public static class SELDAVIKExpandableObjectConverterAttributes
    {
        /// <summary>
        /// When true the editors show the values without letting them be changed.
        /// </summary>
        public static bool IsReadOnly { get; set; }
    }
}
