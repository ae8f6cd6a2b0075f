using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Mgc.Enums;

namespace Seldavik.Api.Mgc
{
    /// <summary>
    /// Holds the configuration of one Limit Switch.
    /// </summary>
    public class MgcLimitSwitch
    {
        /// <summary>
        /// Number of the Limit Switch.
        /// </summary>
        public int LimitSwitchNumber
        {
            // Only a number; this class does not check it against how many limit switches the
            // device has.
            get; set;
        }


        /// <summary>
        /// Enables the Limit Switch.
        /// </summary>
        public bool Enabled
        {
            get; set;
        }
        /// <summary>
        /// Signal input of the Limit Switch.
        /// </summary>
        public Signal InputSignal
        {
            // Can be null; nothing here ties the signal to a device.
            get; set;
        }
        /// <summary>
        /// Operating direction of the Limit Switch.
        /// </summary>
        public LimitSwitchOperatingDirection OperatingDirection
        {
            get; set;
        }
        /// <summary>
        /// Limit of the Limit Switch.
        /// </summary>
        public double Limit
        {
            // Compared with the input signal in the direction set by OperatingDirection.
            get; set;
        }
        /// <summary>
        /// Hysteresis of the Limit Switch.
        /// </summary>
        public double Hysteresis
        {
            // Plain double with no range check here; the limit and hysteresis values are not
            // tested against each other in this class.
            get; set;
        }
        /// <summary>
        /// Reset behavior of the Limit Switch. This is a combined value, the reason is that there is not only a simple on/off indicating the reset behavior of the switch
        /// because he can be latched, pulsed and can have a delay time as well. One for of that may also be combined (latched + pulsed).
        /// Refer group LimitSwitchConfigMask
        /// </summary>
        public int ResetBehaviorMask
        {
            // Bit flags, so several reset behaviours can be combined with OR in one value.
            get; set;
        }
        /// <summary>
        /// Inverts the digital output of the Limit Switch.
        /// </summary>
        public bool InvertResetBehaviour
        {
            // Despite its name, the summary says this inverts the digital output, not the reset
            // behaviour.
            get; set;
        }
        /// <summary>
        /// The measurement value status of the signal input is ignored, and the limit switch compares the limits even if the measurement value has a bad quality.
        /// </summary>
        public bool IgnoreMeasurementValueStatus
        {
            // When true, the switch keeps comparing even while the input value is marked as bad
            // quality.
            get; set;
        }
    }
}
