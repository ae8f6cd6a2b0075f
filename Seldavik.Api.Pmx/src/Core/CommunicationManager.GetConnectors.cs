/*
 * Walks every slot the device reports and, within each slot, every connector number. Each pair is
 * selected in turn on the device, and the connectors built for it are collected into one flat
 * list. If no slot or connector numbers are reported, the list is empty.
 */
#region

using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Pmx.Enums;
using System;
using System.Collections.Generic;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager
    {
        /// <summary>
        ///     Reads connector informations from all slots and position.
        /// </summary>
        /// <returns>
        ///     A List of connectors
        /// </returns>
        internal List<Connector> GetConnectors()
        {
            AmplifierType amplifierType;
            var connectors = new List<Connector>();

            try
            {
                foreach (var slotNumber in GetSlotNumbers())
                {
                    SelectSlot(slotNumber);
                    // The amplifier type is read once per slot, after the slot is selected, and
                    // reused for every connector in that slot.
                    amplifierType = GetAmplifierTypeOfSelectedSlot();
                    foreach (var connectorNumber in GetConnectorNumbersOfSelectedSlot())
                    {
                        // The connector is selected before the per-connector query, so that query
                        // reads from this slot and connector pair.
                        SelectConnectorOfSelectedSlot(connectorNumber);

                        var foundConnectors = GetConnectorsOfSelectedSlotAndConnectorNumber(
                            slotNumber, connectorNumber, amplifierType);

                        // Pairs that produce no connectors add nothing to the result.
                        if (foundConnectors.Count == 0) continue;
                        connectors.AddRange(foundConnectors);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return connectors;
        }
    } // public class CommunicationManager
} // namespace Seldavik.Api.Pmx.Core
