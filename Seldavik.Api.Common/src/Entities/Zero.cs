using Seldavik.Api.Common.Entities.Signals;

namespace Seldavik.Api.Common.Entities
{
    /// <summary>
    /// This class represents a zero value
    /// </summary>
    public class Zero
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Zero"/> class.
        /// </summary>
        public Zero() : this(0, 0, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Zero"/> class.
        /// </summary>
        public Zero(double offset, double target, bool isZeroBalancingInhibited)
        {
            // The parameterless constructor passes 0, 0 and false here, so a default Zero has no
            // offset, no target and balancing allowed.
            Offset = offset;
            Target = target;
            IsZeroBalancingInhibited = isZeroBalancingInhibited;
        }

        /// <summary>
        /// physical offset.
        /// </summary>
        public double Offset { get; set; }

        /// <summary>
        /// physical target.
        /// </summary>
        public double Target { get; set; }


        /// <summary>
        /// Flag indicating whether the measurement data of the signal is to be balanced or not
        /// </summary>
        public bool IsZeroBalancingInhibited { get; set; }

    }
}
