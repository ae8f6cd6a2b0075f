namespace Seldavik.Api.Common.Core.Streaming
{
    /// <summary>
    /// Class for internal use.
    /// Contains a signal, which can be used as a time signal.
    /// </summary>
    class StreamingTimeSignal : StreamingSignal
    {
        /// <summary>
        /// CTor
        /// </summary>
        internal StreamingTimeSignal()
        {
            // A sample rate of zero is the default when no rate is given.
            SampleRate = 0;
        }

        /// <summary>
        /// CTor
        /// </summary>
        internal StreamingTimeSignal(decimal sampleRate)
            : this()
        {
            // Runs after the parameterless constructor, so the given rate replaces the zero
            // default and the streaming ID is already set.
            this.SampleRate = sampleRate;
        }

        /// <summary>
        /// UniqueID
        /// </summary>
        /// <returns></returns>
        public override string GetUniqueID()
        { 
            // The ID text is built from the streaming ID, so two time signals with equal rates
            // still yield different IDs.
            return "StreamingTimeSignal.UniqueStreamingID" + StreamingUniqueID;
        }
    }
}
