using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a CAN bus sensor.
    /// </summary>
    [Serializable]
    public class CanBusSensor : Sensor
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="CanBusSensor"/> class.
        /// </summary>
        public CanBusSensor()
        {
            MessageID = 255;
            IsExtendedFrameFormat = false;
            BitSequence = BitSequence.Intel;
            // 8 payload bytes give 64 bits. With StartBit 0 and SignalLength 32, the default
            // signal occupies the first half of the payload.
            PayloadByteCount = 8;
            // The 32-bit unsigned format matches the default SignalLength of 32.
            RawValueFormat = RawValueFormat.UnsignedInt32;
            SignalType = CanSignalType.Standard;
            StartBit = 0;
            SignalLength = 32;
            ModeSignalRawValueFormat = RawValueFormat.UnsignedInt32;
            ModeSignalBitSequence = BitSequence.Intel;
            // All mode-signal positions start at zero. With ModeSignalBitCount 0, the default mode
            // signal spans no bits.
            ModeSignalModeValue = 0;
            ModeSignalStartBit = 0;
            ModeSignalBitCount = 0;
            Timeout = 0;
            IsActiveQueryEnabled = false;
            // ActiveQuery starts as an empty string, not null, while IsActiveQueryEnabled is
            // false.
            ActiveQuery = string.Empty;
            ActiveQueryRate = decimal.Zero;
            ActiveSupplyVoltage = decimal.Zero;
            // A CAN sensor has no electrical unit. ElectricalUnit is empty rather than null.
            ElectricalUnit = string.Empty;
            // This is the only sensor shown that uses CanBusScaling instead of TwoPointScaling.
            // Its unit is "%".
            this.Scaling = new CanBusScaling(0, 1m, "%", 0, 100, false);
        }
        #endregion

        #region Public ReadOnly PROPERTY declarations
        /// <summary>
        /// Gets the type of the sensor (CANBUS).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.CanBus; } }
        #endregion

        #region Public PROPERTY declarations
        /// <summary>
        /// Gets or sets the (CAN) message id of the sensor.
        /// </summary>
        public int MessageID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether extended frame format.
        /// </summary>
        public bool IsExtendedFrameFormat { get; set; }

        /// <summary>
        /// Gets or sets the bit sequence.
        /// </summary>
        public BitSequence BitSequence { get; set; }

        /// <summary>
        /// Gets or sets the payload byte count.
        /// </summary>
        public int PayloadByteCount { get; set; }

        /// <summary>
        /// Gets or sets the raw value format.
        /// </summary>
        public RawValueFormat RawValueFormat { get; set; }

        /// <summary>
        /// Gets or sets the type of the signal.
        /// </summary>
        public CanSignalType SignalType { get; set; }

        /// <summary>
        /// Gets or sets the start bit.
        /// </summary>
        public int StartBit { get; set; }

        /// <summary>
        /// Gets or sets the length of the signal.
        /// </summary>
        public int SignalLength { get; set; }

        /// <summary>
        /// Gets or sets the mode signal raw value format.
        /// </summary>
        public RawValueFormat ModeSignalRawValueFormat { get; set; }

        /// <summary>
        /// Gets or sets the mode signal bit sequence.
        /// </summary>
        public BitSequence ModeSignalBitSequence { get; set; }

        /// <summary>
        /// Gets or sets the mode signal mode value.
        /// </summary>
        public int ModeSignalModeValue { get; set; }

        /// <summary>
        /// Gets or sets the mode signal start bit.
        /// </summary>
        public int ModeSignalStartBit { get; set; }

        /// <summary>
        /// Gets or sets the mode signal bit count.
        /// </summary>
        public int ModeSignalBitCount { get; set; }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this sensor is activeQuery enabled.
        /// </summary>
        public bool IsActiveQueryEnabled { get; set; }

        /// <summary>
        /// Gets or sets the activeQuery.
        /// </summary>
        public string ActiveQuery { get; set; }

        /// <summary>
        /// Gets or sets the activeQuery rate.
        /// </summary>
        public decimal ActiveQueryRate { get; set; }

        /// <summary>
        /// Gets or sets the active supply voltage.
        /// </summary>
        public decimal ActiveSupplyVoltage { get; set; }
        #endregion
    }
}
