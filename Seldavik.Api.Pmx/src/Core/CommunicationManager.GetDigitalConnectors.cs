/*
 * Builds sixteen single-pin connectors for one digital I/O amplifier connector, one per bit, each
 * holding one channel with one signal. Connector 1 maps to input and connector 2 to output. Any
 * other connector number or amplifier type throws ArgumentException before the device is queried.
 * The engineering unit and sample rate are read from the currently selected connector, so the
 * caller must select the slot and connector first.
 */
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Pmx.Channels;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Enums;
using Seldavik.Api.Pmx.Signals;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager
    {
        /// <summary>
        /// get DigitalConnectors
        /// </summary>
        internal List<Connector> GetDigitalConnectors(int currentSlotNumber, string currentAmplifierSerialNumber,
                                 int currentConnectorNumber, AmplifierType currentAmpType)
        {
            // On success this list holds exactly sixteen entries, in pin order from 1 to 16.
            var digitalConnectors = new List<Connector>();

            // This is checked before any device traffic, so a wrong call sends nothing to the
            // device.
            if (currentAmpType != AmplifierType.DigitalIO) throw new ArgumentException("AmplifierType does not support digital connectors");
            Common.Enums.DirectionType currentDirection;
            // Only the connector number decides the direction; nothing is asked of the device.
            if(currentConnectorNumber == 1)
            {
                currentDirection = Common.Enums.DirectionType.Input;
            }
            else if(currentConnectorNumber == 2)
            {
                currentDirection = Common.Enums.DirectionType.Output;
            }
            else
            {
                throw new ArgumentException ("currentConnectorNumber does not support digital connectors");
            }
            try
            {

                // The unit is queried once before the loop and assigned to all sixteen channels.
                var engineeringUnit = GetEngineeringUnitOfSelectedConnector();

                //Special handling of digital connectors: one channel for each bit
                for (int i = 0; i < 16; i++)
                {

                    // Pins are 1-based and bits are 0-based. For example, i = 0 gives Pin 1 and
                    // MaskedBit 0, and i = 15 gives Pin 16 and MaskedBit 15.
                    var currentPmxDigitalConnector = new PmxDigitalConnector();
                    currentPmxDigitalConnector.AmplifierType = AmplifierType.DigitalIO;
                    currentPmxDigitalConnector.AmplifierSerialNumber = currentAmplifierSerialNumber;
                    currentPmxDigitalConnector.Direction = currentDirection;
                    currentPmxDigitalConnector.Slot = currentSlotNumber;
                    currentPmxDigitalConnector.Position = currentConnectorNumber;
                    currentPmxDigitalConnector.Pin = i + 1;

                    // LocationHint is the same for all sixteen pins. The short and sortable hints
                    // below include the pin, which tells them apart.
                    currentPmxDigitalConnector.LocationHint = FormatLocationHint(currentSlotNumber, currentConnectorNumber);
                    currentPmxDigitalConnector.ShortLocationHint = FormatShortDigitalLocationHint(
                        currentSlotNumber, currentConnectorNumber, currentPmxDigitalConnector.Pin);

                    currentPmxDigitalConnector.SortableLocationHint = FormatSortableDigitalLocationHint(
                        currentSlotNumber, currentConnectorNumber, currentPmxDigitalConnector.Pin);

                    // The channel and its signal get the same name, built from the connector
                    // number and the 1-based pin.
                    var chan = new PmxDigitalChannel
                                   {
                                       Name = GenerateDigitalChannelName(currentConnectorNumber, i + 1), 
                                       Slot = currentSlotNumber, 
                                       Position = currentConnectorNumber, 
                                       AmplifierType = AmplifierType.DigitalIO,
                                       AmplifierSerialNumber = currentPmxDigitalConnector.AmplifierSerialNumber,
                                       Pin = i + 1
                                   };
                    ((IUnit)chan).Unit = engineeringUnit;

                    // Group is the connector number, and MaskedBit selects this pin's bit.
                    // SampleRate is queried from the device again on every one of the sixteen
                    // iterations.
                    var digSig = new PmxDigitalSignal
                    {
                        Group = currentConnectorNumber, 
                        SynchronousMode = Common.Enums.SynchronousMode.None, 
                        IsMeasurable = true,
                        MaskedBit = i,
                        Name = GenerateDigitalChannelName(currentConnectorNumber, i + 1),
                        Position = currentConnectorNumber,
                        Slot = currentSlotNumber,
                        Pin = i + 1,
                        SampleRate = GetSampleRateOfSelectedConnector()
                    };

                    // Each connector ends up with exactly one channel, and that channel has
                    // exactly one signal.
                    chan.Signals.Add(digSig);

                    currentPmxDigitalConnector.Channels.Add(chan);

                    digitalConnectors.Add(currentPmxDigitalConnector);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return digitalConnectors;
        }
    } // public class CommunicationManager
} // namespace Seldavik.Api.Pmx.Core
