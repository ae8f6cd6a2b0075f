using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Array class for doubles
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE91173A00")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DoubleArray : IDoubleArray
    {
        private double[] _values = new double[0];

        /// <summary>
        /// Number of doubles
        /// </summary>
        public int Length
        {
            get { return _values.Length; }
        }

        /// <summary>
        /// Indexer for double array
        /// </summary>
        public double this[int index]
        {
            get { return _values[index]; }
            set { _values[index] = value; }
        }

        /// <summary>
        /// Sets complete double array
        /// </summary>
        public void Set(ref double[] values)
        {
            _values = values;
        }

        /// <summary>
        /// Gets the complete double array
        /// </summary>
        public double[] Get()
        {
            return _values;
        }
    }
}
