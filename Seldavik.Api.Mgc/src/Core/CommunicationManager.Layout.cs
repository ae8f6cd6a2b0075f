#region Using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Mgc.Channels;
using Seldavik.Api.Mgc.Connectors;
using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.Mgc.Signals;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.Utils;

#endregion

namespace Seldavik.Api.Mgc.Core
{
    /// <summary>
    /// Readers of the selected connector and the builders of the connectors of a slot.
    /// </summary>
    internal partial class CommunicationManager
    {
        #region consts

        private const string LOCATIONHINT = "Slot {0}, connector {1}";
        private const string SHORTLOCATIONHINT = "{0}.{1}";
        private const string SORTABLELOCATIONHINT = "{0:D2}.{1:D2}";
        private const string SHORTDIGITALLOCATIONHINT = "{0}.{1}.{2}";
        private const string SORTABLEDIGITALLOCATIONHINT = "{0:D2}.{1:D2}.{2:D2}";

        #endregion

        #region fields

        /// <summary>
        /// Measurement group counter of the digital connectors: every ML78 slot reserves the next
        /// two groups (inputs, outputs).
        /// </summary>
        private int _groupCounter;

        #endregion

        #region readers of the selected connector

        /// <summary>
        /// Sends the query and parses its comma-separated reply as numbers (invariant culture),
        /// padded with defaultValue to numberOfValues.
        /// </summary>
        internal List<double> GetParameterList(string query, int numberOfValues, double defaultValue)
        {
            List<double> values = SendMessage(query).Split(',')
                .Select(value => double.Parse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo)).ToList();
            while (values.Count < numberOfValues)
                values.Add(defaultValue);
            return values;
        }

        /// <summary>
        /// Sample rate in Hz of the selected connector.
        /// </summary>
        internal decimal GetSampleRateOfSelectedConnector()
        {
            return (decimal)EnumConverter<SampleRate>.ToAdditionalValueFromValue(int.Parse(SendMessage(SAMPLERATE_QUERY), CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the current engineering unit of the selected connector.
        /// </summary>
        /// <exception cref="FormatException">Could not parse the answer of the amplifier.</exception>
        internal string GetEngineeringUnitOfSelectedConnector()
        {
            // check for binary-Tedsunit
            string answerToQuery = SendMessage(ENGINEERING_UNITNUMBER_QUERY);
            if (answerToQuery == BINARY_UNIT)
            {
                return BINARY_UNIT;
            }

            int engineeringUnitValue = Int32.Parse(answerToQuery, CultureInfo.InvariantCulture);
            // this code means the unit was set as free text on the device
            if (engineeringUnitValue == MEASVALBUFFERSIZE)
            {
                return SendMessage(ENGINEERING_UNITSTRING_QUERY).Trim('"');
            }

            try
            {
                return (string)EnumConverter<EngineeringUnit>.ToAdditionalValueFromValue(engineeringUnitValue);
            }
            catch (Exception)
            {
                return "Unknown Unit: Code=" + engineeringUnitValue + ")";
            }
        }

        /// <summary>
        /// Upper end of the engineering range of the selected connector.
        /// </summary>
        internal decimal GetMaxEngineeringOfSelectedConnector()
        {
            return decimal.Parse(SendMessage(MAX_ENGINEERING_QUERY), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Two-point scaling of the selected connector: each point query answers
        /// "index,electrical,engineering".
        /// </summary>
        internal TwoPointScaling GetTwoPointScalingOfSelectedConnector()
        {
            List<double> point1 = GetParameterList(string.Format(SCALING_POINT_QUERY, 1), 3, 0.0);
            List<double> point2 = GetParameterList(string.Format(SCALING_POINT_QUERY, 2), 3, 0.0);
            return new TwoPointScaling()
            {
                ElectricalP1 = (decimal)point1[1],
                EngineeringP1 = (decimal)point1[2],
                ElectricalP2 = (decimal)point2[1],
                EngineeringP2 = (decimal)point2[2]
            };
        }

        /// <summary>
        /// Gage factor scaling of the selected connector: "gageFactor,bridgeFactor"; a gage factor
        /// of 0 means the connector is not scaled by gage factor.
        /// </summary>
        internal GageFactorScaling GetGageFactorScalingOfSelectedConnector()
        {
            List<double> values = GetParameterList(GAGE_FACTOR_QUERY, 2, 0.0);
            return new GageFactorScaling()
            {
                GageFactor = (decimal)values[0],
                BridgeFactor = (decimal)values[1]
            };
        }

        /// <summary>
        /// Indication scaling of the selected connector: "inputRange,zeroPoint".
        /// </summary>
        internal MgcIndicationScalingValues GetIndicationScaling()
        {
            List<double> values = GetParameterList(INDICATION_SCALING_QUERY, 2, 0.0);
            return new MgcIndicationScalingValues() { InputRange = values[0], ZeroPoint = values[1] };
        }

        /// <summary>
        /// Output filter of the selected analog out connector: "characteristic,frequencyCode".
        /// </summary>
        internal Filter GetFilterOfSelectedAnalogOutConnector()
        {
            string[] values = SendMessage(GET_ANALOG_OUT_FILTER).Split(',');
            switch ((FilterCharacteristic)int.Parse(values[0], CultureInfo.InvariantCulture))
            {
                case FilterCharacteristic.Bessel:
                    return new BesselFilter() { Frequency = (decimal)EnumConverter<AnalogOutBesselFrequency>.ToAdditionalValueFromValue(int.Parse(values[1], CultureInfo.InvariantCulture)) };
                case FilterCharacteristic.Butterworth:
                    return new ButterworthFilter() { Frequency = (decimal)EnumConverter<AnalogOutButterworthFrequency>.ToAdditionalValueFromValue(int.Parse(values[1], CultureInfo.InvariantCulture)) };
                default:
                    return new NoFilter();
            }
        }

        /// <summary>
        /// Status flags of the device.
        /// </summary>
        internal MgcDeviceStatus GetDeviceStatus()
        {
            return (MgcDeviceStatus)int.Parse(SendMessage(DEVICE_STATUS_QUERY), CultureInfo.InvariantCulture);
        }

        #endregion

        #region location hints

        internal string FormatLocationHint(int slot, int connector)
        {
            return string.Format(CultureInfo.InvariantCulture, LOCATIONHINT, slot, connector);
        }

        internal string FormatShortLocationHint(int slot, int connector)
        {
            return string.Format(CultureInfo.InvariantCulture, SHORTLOCATIONHINT, slot, connector);
        }

        internal string FormatSortableLocationHint(int slot, int connector)
        {
            return string.Format(CultureInfo.InvariantCulture, SORTABLELOCATIONHINT, slot, connector);
        }

        internal string FormatShortDigitalLocationHint(int slot, int connector, int pin)
        {
            return string.Format(CultureInfo.InvariantCulture, SHORTDIGITALLOCATIONHINT, slot, connector, pin);
        }

        internal string FormatSortableDigitalLocationHint(int slot, int connector, int pin)
        {
            return string.Format(CultureInfo.InvariantCulture, SORTABLEDIGITALLOCATIONHINT, slot, connector, pin);
        }

        #endregion

        #region builders

        /// <summary>
        /// Builds the analog input connector at the selected slot and connector with its channel,
        /// signal and the sensor the amplifier is set up for.
        /// </summary>
        internal Connector GetConnectorOfSelectedSlotAndConnectorNumber(int slot, int connectorNumber, AmplifierType amplifierType,
            string serialNumberAmplifier, ConnectionBoardType connectionBoardType, string serialNumberConnectionBoard)
        {
            MgcAnalogInConnector connector = new MgcAnalogInConnector()
            {
                Slot = slot,
                Position = connectorNumber,
                AmplifierType = amplifierType,
                AmplifierSerialNumber = serialNumberAmplifier,
                ConnectionBoardType = connectionBoardType,
                ConnectionBoardSerialNumber = serialNumberConnectionBoard,
                LocationHint = FormatLocationHint(slot, connectorNumber),
                ShortLocationHint = FormatShortLocationHint(slot, connectorNumber),
                SortableLocationHint = FormatSortableLocationHint(slot, connectorNumber)
            };

            MgcAnalogInChannel channel = new MgcAnalogInChannel()
            {
                Name = GetNameOfSelectedConnector(),
                Slot = slot,
                Position = connectorNumber,
                AmplifierType = amplifierType,
                AmplifierSerialNumber = serialNumberAmplifier,
                ConnectionBoardType = connectionBoardType,
                ConnectionBoardSerialNumber = serialNumberConnectionBoard,
                Sensor = GetAnalogInSensorOfSelectedConnector(amplifierType)
            };

            MgcAnalogInSignal signal = new MgcAnalogInSignal()
            {
                Name = channel.Name,
                Slot = slot,
                Position = connectorNumber,
                IsMeasurable = true,
                SynchronousMode = SynchronousMode.DecimateValues,
                SampleRate = GetSampleRateOfSelectedConnector(),
                IndicationScaling = GetIndicationScaling()
            };

            channel.Signals.Add(signal);
            connector.Channels.Add(channel);
            return connector;
        }

        /// <summary>
        /// ML71 (CAN bus amplifier): its two CAN ports become two connectors; every connector
        /// number of the slot becomes a CAN channel on the port the device reports for it.
        /// </summary>
        internal List<Connector> GetML71ConnectorsOfSelectedSlot(int slot, AmplifierType amplifierType, string serialNumberAmplifier,
            ConnectionBoardType connectionBoardType, string serialNumberConnectionBoard)
        {
            List<MgcCanConnector> canConnectors = new List<MgcCanConnector>();
            for (int port = 1; port <= 2; port++)
            {
                canConnectors.Add(new MgcCanConnector()
                {
                    Slot = slot,
                    Position = port,
                    AmplifierType = amplifierType,
                    AmplifierSerialNumber = serialNumberAmplifier,
                    ConnectionBoardType = connectionBoardType,
                    ConnectionBoardSerialNumber = serialNumberConnectionBoard,
                    LocationHint = FormatLocationHint(slot, port),
                    ShortLocationHint = FormatShortLocationHint(slot, port),
                    SortableLocationHint = FormatSortableLocationHint(slot, port)
                });
            }

            GenerateCanChannelsOfSelectedSlot(canConnectors[0], canConnectors[1]);
            return canConnectors.Cast<Connector>().ToList();
        }

        #endregion
    }
}
