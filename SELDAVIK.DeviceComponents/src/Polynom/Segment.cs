using System.ComponentModel;
using System.Drawing.Design;

namespace SELDAVIK.DeviceComponents.Polynom
{
    /// <summary>
    /// One segment of a piecewise polynomial scaling: from Start on, y = a[0] + a[1]*x + a[2]*x^2 ...
    /// with the first NumberOfUsedCoefficients coefficients. Edited in the grid by a drop-down.
    /// </summary>
    [Editor(typeof(MyfrmSegmentEditor), typeof(UITypeEditor))]
    public class Segment
    {
        #region Construction

        /// <summary>
        /// An empty segment: no coefficients, start 0.
        /// </summary>
        public Segment()
        {
            a = new double[0];
        }

        #endregion

        #region Properties

        /// <summary>
        /// The coefficients, a[0] first.
        /// </summary>
        public double[] a { get; set; }

        /// <summary>
        /// How many of the coefficients are used.
        /// </summary>
        public int NumberOfUsedCoefficients { get; set; }

        /// <summary>
        /// The x value the segment starts at.
        /// </summary>
        public double Start { get; set; }

        #endregion
    }
}
