/*
 * Hands out streaming IDs from a process-wide counter. A lock makes each read-and-increment
 * atomic, so concurrent callers get distinct values.
 */
namespace Seldavik.Api.Common.Core.Streaming
{
    internal static class StreamingIDGenerator
    {
        #region Private Consts

        private const int INITIAL_VALUE = 1;

        #endregion

        static StreamingIDGenerator()
        {
            _uniqueStreamingID = INITIAL_VALUE;
            _syncLock = new object();
        }

        public static int NewID()
        {
            lock (_syncLock)
            {
                // The counter is incremented before it is returned, so the first call yields 2.
                // After int.MaxValue has been handed out, the next call wraps to 1 instead of
                // overflowing to a negative number.
                if (_uniqueStreamingID == int.MaxValue)
                {
                    _uniqueStreamingID = INITIAL_VALUE;
                }
                else
                {
                    _uniqueStreamingID++;
                }

                return _uniqueStreamingID;
            }
        }

        #region Private Fields

        private static int _uniqueStreamingID;
        private static readonly object _syncLock;

        #endregion
    }
}
