/*
 * Abstract base that fixes a signal identifier at construction for every signal change message.
 */
namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public abstract class SignalChange
    {
        protected SignalChange(string signalId)
        {
            UniqueSignalId = signalId;
        }

        public string UniqueSignalId { get; }
    }
}
