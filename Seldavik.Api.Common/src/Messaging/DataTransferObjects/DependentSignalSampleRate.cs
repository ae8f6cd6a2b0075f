/*
 * Pairs a dependent signal's identifier with a sample rate held as a decimal.
 */
namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public class DependentSignalSampleRate : SignalChange
    {
        public DependentSignalSampleRate(string signalId, decimal sampleRate) : base(signalId)
        {
            SampleRate = sampleRate;
        }

        public decimal SampleRate { get; }
    }
}
