using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// LinTable
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE911739CE")]
    public class LinTable : ILinTable
    {
        /// <summary>
        /// Number of points
        /// </summary>
        public byte PointCount { get; set; }

        /// <summary>
        /// Array of x values
        /// </summary>
        public DoubleArray X { get; set; }

        /// <summary>
        /// Array of y values
        /// </summary>
        public DoubleArray Y { get; set; }
    }
}
