using System;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Values
{
    /// <summary>
    /// Buffers measured values for a signal.
    /// </summary>
    public class MeasurementValuesBase<T> : IMeasurementValuesBase
    {
        /// <summary>
        /// All buffers start with a single element, so a last-value reader allocates almost
        /// nothing.
        /// </summary>
        private int _bufferSize = 1;
        private bool _bufferOverrunOccurred = false;
        private int _updatedValueCount = 0;
        private T[] _values = new T[1];
        private double[] _timeStamps = new double[1];
        private MeasurementValueState[] _states = new MeasurementValueState[1];


        /// <summary>
        /// Size of the value buffer. Default 1 in order to provide all "last value" signal
        /// values with a minimum of memory overhead. It can be changed by applications at any time.
        /// </summary>
        public int BufferSize
        {
            get { return _bufferSize; }
            set
            {
                // The buffer only grows: smaller or non-positive sizes are ignored, and existing
                // values keep their positions.
                if (value > _bufferSize && value > 0)
                {
                    // not smaller set, so resize the buffers
                    Array.Resize(ref _values, value);

                    // The flag is read only at the moment of a resize, so changing it afterwards
                    // does not resize the timestamp array until the next growth.
                    if (IsFirstTimeStampOnlyRequested)
                    {
                        // resize time stamp array to one element only,
                        // because only the first value should returned.
                        Array.Resize(ref _timeStamps, 1);
                    }
                    else
                    {
                        Array.Resize(ref _timeStamps, value);
                    }

                    if (IsFirstStatusOnlyRequested)
                    {
                        // resize status array to one element only,
                        // because only the first value should returned.
                        Array.Resize(ref _states, 1);
                    }
                    else
                    {
                        Array.Resize(ref _states, value);
                    }
                    // Set after the arrays are resized, so BufferSize never reports more capacity
                    // than Values holds.
                    _bufferSize = value;
                }
            }
        }

        /// <summary>
        /// Sets TotalValueCount, UpdatedValueCount to zero and reinitialises all value buffers to size 1.
        /// </summary>
        public void ResetBuffers()
        {
            TotalValueCount = 0;
            _updatedValueCount = 0;

            // Replaces the arrays instead of clearing them, so arrays a caller fetched earlier
            // keep their old contents.
            _values = new T[1]; 
            _timeStamps = new double[1];
            _states = new MeasurementValueState[1];

            _bufferOverrunOccurred = false;
            _bufferSize = 1;
        }

        /// <summary>
        /// Indicates the time stamp buffer size, only the first timestamp will be returned in GetSignalValues if true
        /// </summary>
        public bool IsFirstTimeStampOnlyRequested { get; set; }

        /// <summary>
        /// Indicates the signal-state buffer size, only the signal-state of the first timestamp will be returned in GetSignalValues if true
        /// </summary>
        public bool IsFirstStatusOnlyRequested { get; set; }

        /// <summary>
        /// Number of values written to the value buffers in the last acquisition cycle.
        /// </summary>
        public int UpdatedValueCount
        {
            get { return _updatedValueCount; }
            set
            {
                _updatedValueCount = value;
                // Every assignment also adds to the running total, so setting the same count twice
                // counts those values twice.
                TotalValueCount += value;
            }
        }

        /// <summary>
        /// Total number of measured values since start of measurement
        /// </summary>
        public long TotalValueCount { get; internal set; }

        /// <summary>
        /// Value buffer
        /// </summary>
        public T[] Values
        {
            get { return _values; }
            set { _values = value; }
        }

        /// <summary>
        /// Timestamps of values in Values buffer.
        /// </summary>
        public double[] Timestamps
        {
            get { return _timeStamps; }
            set { _timeStamps = value; }
        }

        /// <summary>
        /// Signal status buffer
        /// </summary>
        public MeasurementValueState[] States
        {
            get { return _states; }
            set { _states = value; }
        }

        /// <summary>
        /// Indicates if the buffer overrun occurred during the polling.
        /// </summary>
        public bool BufferOverrunOccurred
        {
            get { return _bufferOverrunOccurred; }
            set { _bufferOverrunOccurred = value; }
        }
    }
}
