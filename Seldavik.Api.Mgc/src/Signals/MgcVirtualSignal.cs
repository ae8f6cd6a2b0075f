using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Mgc;
using Newtonsoft.Json;
using Seldavik.Api.Utils;

namespace Seldavik.Api.Mgc.Signals
{
   /// <summary>
   /// Class for Mgcplus virtual signals.
   /// </summary>
   public class MgcVirtualSignal : VirtualSignal, IMgcSignal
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
      /// Gets the unique identifier of this signal built from slot and position.
      /// </summary>
      /// <returns>The unique identifier, or an empty string if slot or position is not set.</returns>
      public override string GetUniqueID()
      {
         // A slot or position below 1 means the signal is not placed, so no identifier is built.
         if (Position < 1 || Slot < 1)
         {
            return string.Empty;
         }
         // Slot 3, position 2 gives "3,2"; unlike digital signals, position rather than pin makes
         // the identifier unique.
         return string.Format("{0},{1}", this.Slot, this.Position);
      }

   }

}
