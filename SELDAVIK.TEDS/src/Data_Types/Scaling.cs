using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Scaling; of the scaling objects only the one chosen by <see cref="ScalingType"/> is used.
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE911739C6")]
    public class Scaling : IScaling
    {
        /// <summary>
        /// Defines that kind of scaling, that shall be used.
        /// </summary>
        public eScalingType ScalingType { get; set; }

        /// <summary>
        /// Defines the gain or offset scaling, as it is required in several cases.
        /// </summary>
        public Gain Gain { get; set; }

        /// <summary>
        /// LinTable
        /// </summary>
        public LinTable LinTable { get; set; }

        /// <summary>
        /// Defines a polynomial transfer behavior (e.g. for scale linearization).
        /// </summary>
        public Polynomial Polynomial { get; set; }

        /// <summary>
        /// Strain gage
        /// </summary>
        public Straingage Straingage { get; set; }

        /// <summary>
        /// ZeroSpan
        /// </summary>
        public ZeroSpan ZeroSpan { get; set; }
    }
}
