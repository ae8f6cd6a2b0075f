using System;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Markiert einige Properties in der Datenstruktur um diese Auszublenden.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [ComVisible(false)]
    public class SELDAVIKHideNullablePropertyAttribute : Attribute
    {
    }
}
