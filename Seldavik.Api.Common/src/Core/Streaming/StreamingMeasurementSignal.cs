/*
 * Wraps a Signal as a streaming signal. It takes the signal's sample rate and synchronous mode at
 * construction and reuses the wrapped signal's unique ID, so both resolve to the same identity.
 */
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Core.Streaming
{
    internal class StreamingMeasurementSignal : StreamingSignal
    {
        #region Internal Constructors

        internal StreamingMeasurementSignal(Signal signal)
        {
            // SampleRate and SynchronousMode are read only once, here. Assigning new values to
            // those properties on the wrapped signal later does not change this wrapper.
            this._signal = signal;
            this.SampleRate = signal.SampleRate;
            this.SynchronousMode = signal.SynchronousMode;
        }

        #endregion Internal Constructors

        #region Internal Properties

        internal Signal DecoratedSignal
        {
            get { return this._signal; }
        }
        
        #endregion Internal Properties

        #region Public Methods

        public override string GetUniqueID()
        {
            return this.DecoratedSignal.GetUniqueID();
        }

        #endregion Public Methods

        #region Private Fields

        private Signal _signal;

        #endregion Private Fields
    }
}
