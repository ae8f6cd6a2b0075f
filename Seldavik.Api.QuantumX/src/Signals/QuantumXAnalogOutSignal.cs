/*
 * Analog output signal with a position and a reference. Unlike the other signal types here it is
 * not isochronous, and its constructor marks it as not measurable. GetUniqueID returns the
 * reference, or the empty string when the reference is blank.
 */
using Seldavik.Api.Common.Entities.Signals;

namespace Seldavik.Api.QuantumX.Signals
{
    public class QuantumXAnalogOutSignal : AnalogOutSignal, IQuantumXSignal
    {
        public QuantumXAnalogOutSignal()
            :base()
        {
            this.IsMeasurable = false;
        }

        public int Position { get; internal set; }

        public string SignalReference { get; internal set; }

        public override string GetUniqueID()
        {
            if (!string.IsNullOrWhiteSpace(SignalReference))
            {
                return SignalReference;
            }
            return string.Empty;
        }
    }
}
