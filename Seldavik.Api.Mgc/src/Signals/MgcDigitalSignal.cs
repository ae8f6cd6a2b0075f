using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Mgc;
using System.Linq;
using Newtonsoft.Json;
using Seldavik.Api.Utils;

namespace Seldavik.Api.Mgc.Signals
{
   /// <summary>
   /// Class for digital output and input signals.
   /// </summary>
   public class MgcDigitalSignal : DigitalCompressedSignal, IMgcSignal
   {
      /// <summary>
      /// Slot of the MGCplus amplifier where this signal belongs to
      /// </summary>
      public int Slot { get; internal set; }

      /// <summary>
      /// Position on the MGCplus amplifier where this signal belongs to
      /// </summary>
      public int Position { get; internal set; }

      /// <summary>
      /// Holds channel information about indication scaling
      /// </summary>
      public MgcIndicationScalingValues IndicationScaling { get; internal set; }

      /// <summary>
      /// Hardware channelnumer of the MGCplus amplifier where this signal belongs to.
      /// </summary>
      [JsonProperty]
      public int Pin { get; internal set; }
      /// <summary>
      /// Set the mode for this digital output.
      /// </summary>
      [JsonProperty]
      internal DigitalOutMode DigitalOutMode { get; set; }


      /// <summary>
      /// Gets the unique identifier of this signal built from slot and pin.
      /// </summary>
      /// <returns>The unique identifier, or an empty string if slot or position is not set.</returns>
      public override string GetUniqueID()
      {
         // Slot and position start at 1, so a zero or negative value means the signal is not
         // placed yet; both must be set before an identifier exists.
         if (Position < 1 || Slot < 1)
         {
            // Callers get an empty string rather than an exception, so an unplaced signal has no
            // identifier to compare.
            return string.Empty;
         }

         // Position 1 is treated as the input side; every other valid position, 2 or higher,
         // yields an output identifier.
         if (Position == 1)
         {
            // Slot 3, pin 2 gives "DigInput(Slot3,Pin2)"; the pin, not the position, tells
            // channels in one slot apart.
            return string.Format("DigInput(Slot{0},Pin{1})", this.Slot, this.Pin);
         }
         else
         {
            return string.Format("DigOutput(Slot{0},Pin{1})", this.Slot, this.Pin);
         }
      }
   }
}
