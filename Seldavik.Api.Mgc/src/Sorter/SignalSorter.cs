using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Mgc.Signals;

namespace Seldavik.Api.Mgc.Sorter
{
    /// <summary>
    /// Orders signals by slot first, then by position within the slot; equal slot and position
    /// compare as 0.
    /// </summary>
    internal static class SignalSorter
    {
        /// <summary>
        /// Default comparison function to sort a list of signals be their slot and position
        /// Use this delegate as a default compare function for List.Sort():
        ///    _signals.Sort(delegate(Signal s1, Signal s2) { return SignalSorter.CompareSignalsBySlotPosition(s1, s2); }).
        /// </summary>
        /// <param name="sig1">First signal.</param>
        /// <param name="sig2">Second signal.</param>
        /// <response>-1, 0, 1 if sig1 is less, equal or greater than sig2.</response>
        internal static int CompareSignalsBySlotPosition(Signal sig1, Signal sig2)
        {
            // A group signal has no slot of its own, so its first member stands in for it. The
            // group must hold at least one member, and every signal, or that first member, must
            // implement IMgcSignal; otherwise the cast gives null and the slot read throws.
            IMgcSignal mgcSig1 = (sig1 is DigitalCompressedGroupSignal) ? (sig1 as DigitalCompressedGroupSignal).DigitalCompressedSignals[0] as IMgcSignal : sig1 as IMgcSignal;
            IMgcSignal mgcSig2 = (sig2 is DigitalCompressedGroupSignal) ? (sig2 as DigitalCompressedGroupSignal).DigitalCompressedSignals[0] as IMgcSignal : sig2 as IMgcSignal;

            // Slot is compared first, so position only breaks ties within one module.
            if (mgcSig1.Slot > mgcSig2.Slot)
                return 1;
            if (mgcSig1.Slot < mgcSig2.Slot)
                return -1;

            if (mgcSig1.Position > mgcSig2.Position)
                return 1;
            if (mgcSig1.Position < mgcSig2.Position)
                return -1;

            return 0;
        }
    }
}
