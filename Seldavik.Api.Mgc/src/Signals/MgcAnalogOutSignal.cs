/*
 * Analog output signal addressed by slot and position, which together form its unique ID, and
 * carrying an output mode.
 */
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Mgc.Enums;
using Newtonsoft.Json;

namespace Seldavik.Api.Mgc.Signals
{
    public class MgcAnalogOutSignal : AnalogOutSignal, IMgcSignal
    {
        public int Slot { get; internal set; }
        public int Position { get; internal set; }
        public MgcIndicationScalingValues IndicationScaling { get; internal set; }
        /// <summary>
        /// The attribute lets Json.NET set this property through its internal setter when
        /// deserializing.
        /// </summary>
        [JsonProperty]
        public AnalogOutMode AnalogOutMode { get; internal set; }

        public override string GetUniqueID()
        {
            if (Position < 1 || Slot < 1)
                return string.Empty;

            return $"{Slot},{Position}";
        }
    }
}
