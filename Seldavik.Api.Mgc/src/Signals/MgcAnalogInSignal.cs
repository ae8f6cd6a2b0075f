/*
 * Analog input signal addressed by slot and position, which together form its unique ID.
 */
using Seldavik.Api.Common.Entities.Signals;

namespace Seldavik.Api.Mgc.Signals
{
    public class MgcAnalogInSignal : AnalogInSignal, IMgcSignal
    {
        public int Slot { get; internal set; }
        public int Position { get; internal set; }
        public MgcIndicationScalingValues IndicationScaling { get; internal set; }

        public override string GetUniqueID()
        {
            // Either value below 1 gives an empty ID; slot 3, position 2 gives "3,2".
            if(Position < 1 || Slot < 1)
                return string.Empty;

            return $"{Slot},{Position}";
        }
    }
}
