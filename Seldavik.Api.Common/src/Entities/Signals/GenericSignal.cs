using Seldavik.Api.Common.Entities.Values;
using Seldavik.Api.Common.Enums;
using Newtonsoft.Json;

namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Stores one generic type signal including its measurement values.
    /// </summary>
    public abstract class GenericSignal<T> : Signal, IGenericSignal
    {
        /// <summary>
        /// The values container is created once and kept for the signal's lifetime; ResetBuffers
        /// clears it in place.
        /// </summary>
        [JsonIgnore]
        readonly MeasurementValuesBase<T> _genericMeasurementValues;

        /// <summary>
        /// Internal buffer for all acquired values of the signal
        /// </summary>      
        private MeasurementValuesCircularBufferBase<T> _genericCircularBuffer;

        /// <summary>
        /// Converts the acquired raw values and adds them to the circular buffer.
        /// </summary>
        public abstract void SetGenericMeasurementValues(double[] timeStamps, double[] measurementValues,
            MeasurementValueState[] states, int numberOfValuesToAdd);

        /// <summary>
        /// The circular buffer is not created here; it exists only after
        /// CreateGenericCircularBuffer is called.
        /// </summary>
        protected GenericSignal()
        {
            _genericMeasurementValues = new MeasurementValuesBase<T>();
        }

        IMeasurementValuesBase IGenericSignal.GenericMeasurementValues
        {
            get { return _genericMeasurementValues; }
        }

        internal MeasurementValuesCircularBufferBase<T> GenericCircularBuffer
        {
            get { return _genericCircularBuffer; }
        }


        /// <summary>
        /// Copies all values from the circular buffer into the associated measurement values,
        /// depending on the status and timestamps settings.
        /// </summary>
        public void CopyAllValuesFromCircularBufferToMeasurementValues()
        {
            // Reads the count and the values under two separate locks, so values added in between
            // are not included until the next read.
            var numberOfCicularBufferValues = _genericCircularBuffer.NumberOfValuesInCircularBuffer;

            _genericCircularBuffer.GetValues(numberOfCicularBufferValues, _genericMeasurementValues);
        }

        /// <summary>
        /// Creates the internal circular buffer to hold acquired values when buffering is enabled.
        /// </summary>
        /// <param name="bufferTimeout">The max. time, measurement values are stored inside the buffer before old samples will be overwritten</param>
        /// <param name="minNumberOfBufferedValues">Indicates the number of values that should be held inside the circular buffer and can be retrieved.</param>
        public void CreateGenericCircularBuffer(int bufferTimeout, int minNumberOfBufferedValues)
        {          
            // bufferTimeout is not used; the capacity comes only from minNumberOfBufferedValues.
            _genericCircularBuffer = new MeasurementValuesCircularBufferBase<T>(minNumberOfBufferedValues);
            
        }

        /// <summary>
        /// Deletes the internal Circular buffer objects.
        /// </summary>
        public void FreeGenericCircularBuffer()
        {
            // After this, the copy and add methods dereference null until a buffer is created
            // again.
            _genericCircularBuffer = null;

        }

        /// <summary>
        /// Restores the measurement values container to its initial state.
        /// </summary>
        public void InitGenericMeasurementValues()
        {
            // Resets counts and arrays, but the first-only flags survive the reset.
            _genericMeasurementValues.ResetBuffers();

            // Prevents client from receiving multiple values at one Read by default if the signal is not equidistant
            if (SynchronousMode != SynchronousMode.Equidistant)
            {
                // Outside equidistant mode, full timestamp and state arrays are always
                // returned.
                _genericMeasurementValues.IsFirstTimeStampOnlyRequested = false;
                _genericMeasurementValues.IsFirstStatusOnlyRequested = false;
            }

        }

        /// <summary>
        /// Adds values to the Signal's CAN-Raw circular buffer
        /// </summary>
        /// <param name="measurementValues">measurement values to write to buffer</param>
        /// <param name="timeStampValues">corresponding timestamps</param>
        /// <param name="statusValues">corresponding signal states</param>
        /// <param name="numberOfValuesToAdd">indicates the number of values to add from each array parameter</param>
        internal void AddValuesToCircularBuffer(T[] measurementValues, double[] timeStampValues, MeasurementValueState[] statusValues, int numberOfValuesToAdd)
        {
            // Throws if no circular buffer has been created.
            _genericCircularBuffer.AddValues(measurementValues, timeStampValues, statusValues, numberOfValuesToAdd);
        }
    }
}
