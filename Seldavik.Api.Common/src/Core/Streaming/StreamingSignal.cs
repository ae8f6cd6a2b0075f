using Seldavik.Api.Common.Entities.Signals;

namespace Seldavik.Api.Common.Core.Streaming
{
    /// <summary>
    /// Class for internal use.
    /// Base class of signals, which get a unique streaming ID on creation.
    /// </summary>
    internal abstract class StreamingSignal : Signal
    {
        /// <summary>
        /// CTor
        /// </summary>
        internal StreamingSignal()
        {
            // The ID is drawn once per instance here, so every derived signal gets its own value
            // without setting it.
            StreamingUniqueID = StreamingIDGenerator.NewID();
        }

        /// <summary>
        /// Unique streaming ID of the signal.
        /// </summary>
        internal int StreamingUniqueID { get; set; }
    }
}
