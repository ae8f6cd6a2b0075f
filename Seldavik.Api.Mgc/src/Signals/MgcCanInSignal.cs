/*
 * CAN input signal addressed by slot and position, which together form its unique ID.
 */
using Seldavik.Api.Common.Entities.Signals;

namespace Seldavik.Api.Mgc.Signals
{
    public class MgcCanInSignal : CanInSignal, IMgcSignal
    {
        public int Slot { get; internal set; }
        public int Position { get; internal set; }
        public MgcIndicationScalingValues IndicationScaling { get; internal set; }

        public override string GetUniqueID()
        {
            // Either value below 1 gives an empty ID; slot 1, position 4 gives "1,4".
            if (Position < 1 || Slot < 1)
                return string.Empty;

            return $"{Slot},{Position}";
        }
    }
}
