using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using SELDAVIK.TEDS.Data_Types;

namespace SELDAVIK.TEDS.Interfaces
{
    /// <summary>
    /// Interface array class for segments
    /// </summary>
    [Guid("13D99FFF-87E3-42F8-988F-25CE91173A03"), ComVisible(true), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISegmentArray
    {
        /// <summary>
        /// Number of segments
        /// </summary>
        [DispId(1610743808)]
        int Length { get; }

        /// <summary>
        /// Interface indexer for segment array
        /// </summary>
        Segment this [int index] { get; set; }

        /// <summary>
        /// Sets complete segment array 
        /// </summary>
        [DispId(0x60020003)]
        void Set(ref Segment[] values);
        
        /// <summary>
        /// Gets the complete segment array 
        /// </summary>
        [DispId(0x60020004)]
        Segment[] Get();
    }
}
