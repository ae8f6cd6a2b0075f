/*
 * Base type for measurement signals, holding two kinds of data: a single latest value guarded by a
 * lock, and a circular buffer for batches of continuous samples. The buffer exists only between
 * CreateCircularBuffer, which sizes it from the sample rate, and FreeCircularBuffer, which drops
 * it. The SetMeasurementValues overloads write into that buffer. ContinuousMeasurementValues is a
 * separate container that InitContinuousMeasurementValues resets. JsonIgnore properties and the
 * internal buffer are left out of JSON, so only Name, IsMeasurable, SynchronousMode and SampleRate
 * are serialized.
 */
using Seldavik.Api.Common.Entities.Values;
using Seldavik.Api.Common.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Seldavik.Api.Common.Entities.Signals
{
    public abstract class Signal
    {
        #region Private Fields

        private Seldavik.Api.Common.Entities.Values.MeasurementValuesCircularBuffer _measurementValuesCircularBuffer;

        private const int MIN_CIRCULAR_BUFFER_SIZE = 1000;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Signals start out measurable unless a subclass or later property assignment changes it.
        /// </summary>
        protected Signal()
        {
            this.IsMeasurable = true;
        }

        #endregion Public Constructors

        #region Public Properties

        public string Name { get; set; }

        public bool IsMeasurable { get; set; }

        [JsonIgnore]
        public MeasurementValues ContinuousMeasurementValues
        {
            get { return this._measurementValues; }
            set { this._measurementValues = value; }
        }
        
        /// <summary>
        /// Contains information if measurement is equidistant, untimed or asynchron.
        /// </summary>
        public SynchronousMode SynchronousMode { get; set; }

        /// <summary>
        /// Returns true if the measurement is equidistant.
        /// </summary>
        [JsonIgnore]
        public bool HasSampleRate
        {
            get { return this.SynchronousMode == SynchronousMode.Equidistant; }
        }

        public decimal SampleRate { get; set; }

        /// <summary>
        /// Stays null until CreateCircularBuffer is called, and becomes null again after
        /// FreeCircularBuffer.
        /// </summary>
        internal Seldavik.Api.Common.Entities.Values.MeasurementValuesCircularBuffer CircularBuffer
        {
            get { return this._measurementValuesCircularBuffer; }
            set { this._measurementValuesCircularBuffer = value; }
        }

        [JsonIgnore]
        public long ExcludeFromDaqTimeout { get; internal set; }

        [JsonIgnore]
        public long IdleTime { get; internal set; }

        [JsonIgnore]
        public bool IsExcludedFromDaq { get; internal set; }

        #endregion Public Properties

        #region Private Fields

        private readonly MeasurementValue _measurementValue = new MeasurementValue(0, 0, MeasurementValueState.Valid);
        private MeasurementValues _measurementValues = new MeasurementValues();
        private readonly object _locker = new object();

        #endregion Private Fields

        #region Public Methods

        public abstract string GetUniqueID();

        /// <summary>
        /// Builds a new copy while holding the lock. Callers get a consistent value, timestamp and
        /// state, and cannot change the shared instance.
        /// </summary>
        public MeasurementValue GetSingleMeasurementValue()
        {
            lock (this._locker)
            {
                return this._measurementValue == null
                    ? null
                    : new MeasurementValue(this._measurementValue.Value, this._measurementValue.Timestamp, this._measurementValue.State);
            }
        }

        public void SetSingleMeasurementValue(double timeStamp, double value, MeasurementValueState state)
        {
            // Uses the same lock as the getter, so a reader never sees a mix of old and new
            // fields.
            lock (this._locker)
            {
                if (this._measurementValue != null)
                {
                    this._measurementValue.Timestamp = timeStamp;
                    this._measurementValue.Value = value;
                    this._measurementValue.State = state;
                }
            }
        }

        /// <summary>
        /// Requires CreateCircularBuffer to have been called, because CircularBuffer is null
        /// otherwise. Note that AddValues takes the values before the timestamps.
        /// </summary>
        public void SetMeasurementValues(double[] timeStamps, double[] measurementValues, MeasurementValueState[] states, int numberOfValuesToAdd)
        {
            this.CircularBuffer.AddValues(measurementValues, timeStamps, states, numberOfValuesToAdd);
        }

        public void SetMeasurementValues(double[] timeStamps, double[] measurementValues, MeasurementValueState[] states)
        {
            // The count is taken from the length of measurementValues, and timeStamps and states
            // are passed as given.
            this.CircularBuffer.AddValues(measurementValues, timeStamps, states, measurementValues.Length);
        }

        public void SetMeasurementValues(List<double> timeStamps, List<double> measurementValues,
            List<MeasurementValueState> states)
        {
            if (timeStamps == null)
                throw new ArgumentNullException("timeStamps");
            if (measurementValues == null)
                throw new ArgumentNullException("measurementValues");
            if (states == null)
                throw new ArgumentNullException("states");
            
            // ToArray copies each list into an array for AddValues. The count is taken from
            // measurementValues.Count.
            this.CircularBuffer.AddValues(measurementValues.ToArray(), timeStamps.ToArray(), states.ToArray(), measurementValues.Count);
        }

        #endregion Public Methods

        #region Internal Methods

        internal void CreateCircularBuffer(int bufferTimeout, int minNumberOfBufferedValues = MIN_CIRCULAR_BUFFER_SIZE)
        {
            // Dividing by 1000.0 keeps the fraction, so 500 gives 0.5 rather than 0. For example,
            // SampleRate 2000 and bufferTimeout 5000 give 10000 slots. SampleRate 10 gives 50,
            // which is raised to the minimum of 1000.
            var circularBufferSize = Math.Max((int)((double)this.SampleRate*(bufferTimeout/1000.0)), minNumberOfBufferedValues);
            this.CircularBuffer = new Seldavik.Api.Common.Entities.Values.MeasurementValuesCircularBuffer(circularBufferSize);
        }

        internal void FreeCircularBuffer()
        {
            // After this, every SetMeasurementValues call fails until the buffer is created again.
            this.CircularBuffer = null;
        }

        internal void InitContinuousMeasurementValues(bool isFirstTimeStampOnlyRequested, bool isFirstStatusOnlyRequested)
        {
            this.ContinuousMeasurementValues.ResetBuffers();

            // The first-only timestamp and status flags are honored only for equidistant signals.
            // All other modes get both flags set to false, whatever is passed in.
            if (this.SynchronousMode == SynchronousMode.Equidistant)
            {
                this.ContinuousMeasurementValues.IsFirstTimeStampOnlyRequested = isFirstTimeStampOnlyRequested;
                this.ContinuousMeasurementValues.IsFirstStatusOnlyRequested = isFirstStatusOnlyRequested;
            }
            else
            {
                this.ContinuousMeasurementValues.IsFirstTimeStampOnlyRequested = false;
                this.ContinuousMeasurementValues.IsFirstStatusOnlyRequested = false;
            }
        }

        #endregion Internal Methods
    }
}
