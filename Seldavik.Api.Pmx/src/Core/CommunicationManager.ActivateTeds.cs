/*
 * Selects the connector's slot and then its position on the device, checks the TEDS status of the
 * connector's first channel, and sends the activation command only when a chip answers. Refusals
 * and device failures are added as problems to the caller's list and reported by returning false.
 * Exceptions from the communication layer are not turned into problems; they reach the caller.
 */
#region

using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Connectors;
using System;
using System.Collections.Generic;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager
    {
        /// <summary>
        /// Activates the connected TEDS chip if possible.
        /// </summary>
        /// <param name="connectorOnWhichToActivateTeds">Connector with TEDS chip connected.</param>
        /// <param name="problemsDuringActivation">List of problems found during activation.</param>
        /// <param name="tedsStatus">Status of the TEDS chip.</param>
        internal bool ActivateTeds(PmxAnalogInConnector connectorOnWhichToActivateTeds,
            List<Problem> problemsDuringActivation, out ChannelTedsStatus tedsStatus)
        {
            try
            {
                // The slot is selected before the connector, and both before the status query,
                // because the later queries act on whatever is currently selected.
                SelectSlot(connectorOnWhichToActivateTeds.Slot);
                SelectConnectorOfSelectedSlot(connectorOnWhichToActivateTeds.Position);

                // Only Channels[0] is checked. The status is NotSpecified for virtual, digital and
                // analog-out channels, False when the "TID?1" query answers "?", and True
                // otherwise. The out value is set here, before any return path.
                tedsStatus = GetTedsStatusOfSelectedChannel(connectorOnWhichToActivateTeds.Channels[0] as Channels.IPmxChannel) as ChannelTedsStatus;

                //Check if connector has TEDS possibility
                if (tedsStatus == null || tedsStatus.Value == TedsValidationValueType.NotSpecified)
                {
                    // The caller must pass a non-null list. The warning's message here says the
                    // connector cannot hold TEDS at all.
                    problemsDuringActivation.Add(new TedsNotSupportedWarning(_pmxDevice, connectorOnWhichToActivateTeds, SettingType.Common) { OriginalMessage = "TEDS not supported for this connector." });
                    return false;
                }
                //Check if if TEDS is available
                else if (tedsStatus.Value == TedsValidationValueType.False)
                {
                    // The connector supports TEDS, but no chip answered the TID query.
                    problemsDuringActivation.Add(new TedsNotAvailableWarning(_pmxDevice, connectorOnWhichToActivateTeds, SettingType.Common) { OriginalMessage = "There is no TEDS connected to be activated." });
                    return false;
                }

                //Activate TEDS
                if (SendMessage(ACTIVATE_TEDS) == "?")
                {
                    // A "?" answer from the device is the only failure signal checked for the
                    // activation command.
                    problemsDuringActivation.Add(new OperationFailedError(_pmxDevice, connectorOnWhichToActivateTeds, SettingType.Common, null) { OriginalMessage = "Error activating TEDS." });
                    return false;
                }

                // True means both status checks passed and the activation command did not answer
                // "?".
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    } // public class CommunicationManager
} // namespace Seldavik.Api.Pmx.Core
