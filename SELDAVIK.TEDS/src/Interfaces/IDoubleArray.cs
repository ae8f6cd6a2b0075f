using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace SELDAVIK.TEDS.Interfaces
{
    /// <summary>
    /// Interface array class for integer array
    /// </summary>
    [Guid("13D99FFF-87E3-42F8-988F-25CE91173A01"), ComVisible(true), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDoubleArray
    {
        /// <summary>
        /// Number of doubles
        /// </summary>
        [DispId(0x60020000)]
        int Length { get; }

        /// <summary>
        /// Interfce indexer for double array
        /// </summary>
        double this [int index] { get; set; }

        /// <summary>
        /// Sets complete double array 
        /// </summary>
        [DispId(0x60020003)]
        void Set(ref double[] values);
        
        /// <summary>
        /// Gets the complete double array 
        /// </summary>
        [DispId(0x60020004)]
        double[] Get();
    }
}
