using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Array class for segments
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE91173A02")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SegmentArray : ISegmentArray
    {
        private Segment[] _values = new Segment[0];

        /// <summary>
        /// Number of segments
        /// </summary>
        public int Length
        {
            get { return _values.Length; }
        }

        /// <summary>
        /// Indexer for segment array
        /// </summary>
        public Segment this[int index]
        {
            get { return _values[index]; }
            set { _values[index] = value; }
        }

        /// <summary>
        /// Sets complete segment array
        /// </summary>
        public void Set(ref Segment[] values)
        {
            _values = values;
        }

        /// <summary>
        /// Gets the complete segment array
        /// </summary>
        public Segment[] Get()
        {
            return _values;
        }
    }
}
