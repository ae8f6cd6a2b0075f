using System;
using Seldavik.Api.Common.Entities.Scalings;
using Seldavik.Api.Common.Enums;
using Newtonsoft.Json;

namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Base class for digital compressed signals from inputs or outputs.
    /// </summary>
    /// <remarks>
    /// Provides methods for reading the specific measurement values from memory
    /// and decompressing the values.
    /// Inherits properties for retrieving measurement values and monitoring events.
    /// </remarks>
    public abstract class DigitalCompressedSignal : DigitalSignal
    {
        /// <summary>
        /// ID of the measuring group.
        /// </summary>
        public int Group { get; set; }

        /// <summary>
        /// Holds the masked bit, which is in range <code>0</code> to <code>31</code>.
        /// </summary>
        private int _maskedBit;

        /// <summary>
        /// Holds the bit mask (=1 shifted left for maskedBit times) as integer 
        /// </summary>
        private int _maskedBitValue = 1;

        /// <summary>
        /// Sets or gets the bit mask of the signal, which is in range <code>0</code> to <code>31</code>.
        /// </summary>
        /// <remarks>
        /// The compressed measurement values are shifted right by <code>maskedBit</code> bits and then masked
        /// with a logical and for each sample. Afterwards this masked bit is set to the measurement values array
        /// also stored in this class.
        /// </remarks>
        public virtual int MaskedBit
        {
            get { return _maskedBit; }
            set
            {
                // Limited to 0 to 31 so that 1 << value stays inside an int; 31 gives the sign
                // bit.
                if (value < 0 || value > 31)
                {
                    throw new ArgumentException("MaskedBit");
                }
                _maskedBit = value;
                // The mask is derived from the bit here; for example bit 3 gives 8.
                MaskedBitValue = 1 << value;
            }
        }

        /// <summary>
        /// Gets the bit mask (= 1 shifted left by <code>MaskedBit</code> times) as integer
        /// </summary>
        public virtual int MaskedBitValue
        {
            get { return _maskedBitValue; }
            private set { _maskedBitValue = value; }
        }

        /// <summary>
        /// Decompresses the measurement values from memory and provides the sample values.
        /// </summary>
        public virtual void DecompressMeasurementValues(DigitalCompressedGroupSignal digitalCompressedGroupSignal)
        {
            try
            {
                var updatedValueCount = digitalCompressedGroupSignal.ContinuousMeasurementValues.UpdatedValueCount;
                // Setting the size only grows the buffer, so a larger buffer from an earlier cycle
                // is kept.
                this.ContinuousMeasurementValues.BufferSize = updatedValueCount;
                // Adds the group's count to this signal's TotalValueCount.
                this.ContinuousMeasurementValues.UpdatedValueCount = updatedValueCount;

                // The group is assumed to use the same first-only layout; otherwise its index 0 is
                // the first sample anyway.
                if (this.ContinuousMeasurementValues.IsFirstTimeStampOnlyRequested)
                {
                    //the same value
                    this.ContinuousMeasurementValues.Timestamps[0] =
                        digitalCompressedGroupSignal.ContinuousMeasurementValues.Timestamps[0];
                }
                else
                {
                    Array.Copy(digitalCompressedGroupSignal.ContinuousMeasurementValues.Timestamps, 0, this.ContinuousMeasurementValues.Timestamps, 0, updatedValueCount);
                }

                if (this.ContinuousMeasurementValues.IsFirstStatusOnlyRequested)
                {
                    this.ContinuousMeasurementValues.States[0] =
                        digitalCompressedGroupSignal.ContinuousMeasurementValues.States[0];
                }
                else
                {
                    Array.Copy(digitalCompressedGroupSignal.ContinuousMeasurementValues.States, 0, this.ContinuousMeasurementValues.States, 0, updatedValueCount);
                }

                for (int counter = 0; counter < updatedValueCount; counter++)
                {
                    // Casting to int drops any fractional part of the stored value. Because the
                    // test is != 0, bit 31 (a negative mask) is decoded like any other bit.
                    this.ContinuousMeasurementValues.Values[counter] = (((int) digitalCompressedGroupSignal.ContinuousMeasurementValues.Values[counter]) & this.MaskedBitValue) != 0 ? 1.0 : 0.0;
                }

                // Copies the group's overrun flag, so every bit of a group reports the same
                // overrun.
                this.ContinuousMeasurementValues.BufferOverrunOccurred = digitalCompressedGroupSignal.ContinuousMeasurementValues.BufferOverrunOccurred;
            }
            catch (Exception)
            {
                // No need to do anything here as the member variables have been initialized in the beginning
                throw;
            }
        }
    }
}
