/*
 * Reads a measurement device's configuration over a text command protocol and turns it into
 * connector, channel, signal and sensor objects for CAN bus connectors and for ML78 amplifier
 * slots. Device queries are sent through SendMessage and answer for whatever slot, connector or
 * pin is currently selected on the device. For that reason, the selection calls must run before
 * the reads that depend on them. GetML78ConnectorsOfSelectedSlot picks which digital-input,
 * digital-output and analog-output builders run from the two connection board types. It also
 * advances the shared _groupCounter so that each slot gets its own pair of digital signal groups.
 * Unknown codes in device replies end in exceptions, apart from the analog and digital output
 * modes, which are cast without a check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Scalings;
using Seldavik.Api.Common.Entities.Signals;

using Seldavik.Api.Mgc;
using Seldavik.Api.Mgc.Channels;
using Seldavik.Api.Mgc.Connectors;
using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.Mgc.Signals;




using Seldavik.Api.SensorDB;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;

namespace Seldavik.Api.Mgc.Core
{
    internal partial class CommunicationManager : IDisposable
    {
        #region can methods

        /// <summary>
        /// Generates CAN bus channels
        /// </summary>
        /// <param name="canBusConnector1">first CAN bus connector</param>
        /// <param name="canBusConnector2">second CAN bus connector</param>
        internal void GenerateCanChannelsOfSelectedSlot(MgcCanConnector canBusConnector1,
                                                        MgcCanConnector canBusConnector2)
        {
            // The connector numbers come from the slot already selected on the device. Each pass
            // builds one channel holding one signal and one CAN sensor, then hands the channel to
            // one of the two bus connectors.
            foreach (int connector in GetConnectorNumbersOfSelectedSlot())
            {
                MgcCanInChannel canInChannel = new MgcCanInChannel();
                MgcCanInSignal canInSignal = new MgcCanInSignal();
                // The factory result is cast with as, and later code reads its Scaling as a
                // CanBusScaling. The method therefore relies on the factory returning a
                // CanBusSensor whose scaling is a CanBusScaling.
                CanBusSensor canBusSensor = SensorFactory.CreateSensor(SensorType.CanBusSensor) as CanBusSensor;

                // Every SendMessage query below and the Get...OfSelectedConnector helpers answer
                // for the connector the device currently has selected. This selection must come
                // first; moving it later would fill the objects with the previous connector's
                // settings.
                SelectConnectorOfSelectedSlot(connector);
                
                canInSignal.SynchronousMode = Api.Common.Enums.SynchronousMode.DecimateValues;
                canInSignal.IndicationScaling = GetIndicationScaling();
                canInSignal.Name = GetNameOfSelectedConnector();
                canInSignal.IsMeasurable = true;
                canInSignal.Position = connector;
                canInSignal.SampleRate = GetSampleRateOfSelectedConnector();
                // Slot and hardware identity are taken from canBusConnector1 even when the channel
                // later goes to canBusConnector2. Both connectors are thus expected to share slot,
                // amplifier and connection board.
                canInSignal.Slot = canBusConnector1.Slot;

                canInChannel.AmplifierType = canBusConnector1.AmplifierType;
                canInChannel.AmplifierSerialNumber = canBusConnector1.AmplifierSerialNumber;
                canInChannel.ConnectionBoardType = canBusConnector1.ConnectionBoardType;
                canInChannel.ConnectionBoardSerialNumber = canBusConnector1.ConnectionBoardSerialNumber;
                // The flag is true only when the reply parses to exactly 1, and any other integer
                // gives false. A reply that is not a plain integer, such as "1.0", makes int.Parse
                // throw.
                canInChannel.IsActivated = (int.Parse(SendMessage(GET_CAN_CHANNEL_ACTIVATED_FLAG)) == 1);
                canInChannel.Name = canInSignal.Name;
                canInChannel.Position = canInSignal.Position;
                canInChannel.Slot = canInSignal.Slot;

                // GetCanSignalType and the other helpers used here send their own queries against
                // the same selected connector and throw ArgumentException for codes they do not
                // map.
                canBusSensor.SignalType = GetCanSignalType();
                // Active query and timeout are fixed values here and are not read from the device.
                canBusSensor.IsActiveQueryEnabled = false;
                canBusSensor.IsExtendedFrameFormat = (int.Parse(SendMessage(GET_CAN_FRAMEFORMAT)) == 1);
                // Double quotes are trimmed from both ends of the ID reply before it is parsed as
                // a decimal integer with the current culture. For example, a reply of "256" in
                // quotes yields 256.
                canBusSensor.MessageID = int.Parse(SendMessage(GET_CAN_ID).Trim(new[] { '"' }));
                // Numeric replies are parsed as invariant floating point, so "." is the decimal
                // separator and exponents are accepted, and then cast to int, which truncates
                // toward zero. A reply of "8.0" gives 8, "7.9" gives 7 and "1e1" gives 10. The
                // same pattern applies to the bit and byte counts below.
                canBusSensor.ModeSignalBitCount = (int)double.Parse(SendMessage(GET_CAN_MODESIGNAL_BITCOUNT), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                canBusSensor.ModeSignalBitSequence = GetModeSignalBitSequence();
                canBusSensor.ModeSignalModeValue = (int)double.Parse(SendMessage(GET_CAN_MODE), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                canBusSensor.ModeSignalRawValueFormat = RawValueFormat.UnsignedInt;
                canBusSensor.ModeSignalStartBit = (int)double.Parse(SendMessage(GET_CAN_MODESIGNAL_STARTBIT), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                canBusSensor.PayloadByteCount = (int)double.Parse(SendMessage(GET_CAN_NUMBEROFBYTES), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                canBusSensor.RawValueFormat = GetRawValueFormat();
                canBusSensor.SignalLength = (int)double.Parse(SendMessage(GET_CAN_NUMBEROFBITS), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                canBusSensor.StartBit = (int)double.Parse(SendMessage(GET_CAN_STARTBIT), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                canBusSensor.Timeout = 0;
                canBusSensor.BitSequence = GetSignalBitSequence();

                // The scaling object is read back from the sensor and filled in place, so these
                // values travel with the sensor that is assigned to the channel.
                CanBusScaling scaling = canBusSensor.Scaling as CanBusScaling;
                scaling.EngineeringUnit = GetEngineeringUnitOfSelectedConnector();
                // Range, factor and offset go through double before decimal, so they carry double
                // precision. The explicit double-to-decimal conversion throws OverflowException
                // for NaN, infinity or magnitudes beyond the decimal range.
                scaling.MaxEngineeringRange = (decimal)double.Parse(SendMessage(GET_CAN_MAXVALUE), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                scaling.MinEngineeringRange = (decimal)double.Parse(SendMessage(GET_CAN_MINVALUE), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                scaling.Factor = (decimal)double.Parse(SendMessage(GET_CAN_SCALINGFACTOR), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                scaling.Offset = (decimal)double.Parse(SendMessage(GET_CAN_SCALINGOFFSET), NumberStyles.Float, NumberFormatInfo.InvariantInfo);

                // The sensor and signal are attached before the port query, so a port failure
                // below discards a fully built channel.
                canInChannel.Sensor = canBusSensor;
                canInChannel.Signals.Add(canInSignal);

                // The port reply decides which of the two bus connectors owns the channel. It is
                // read last, after all other queries for this connector.
                int canBusPortOfCurrentConnector = int.Parse(SendMessage(GET_CAN_PORT));

                if (canBusPortOfCurrentConnector == 1)
                {
                    canBusConnector1.Channels.Add(canInChannel);
                }
                else if (canBusPortOfCurrentConnector == 2)
                {
                    canBusConnector2.Channels.Add(canInChannel);
                }
                else
                {
                    // Throwing here ends the loop partway through. Channels added for earlier
                    // connectors stay in the two connectors' lists.
                    throw new NotSupportedException("Unknown can bus port:" + canBusPortOfCurrentConnector);
                }
            }
        }

        /// <summary>
        /// Read raw value format for current connector from device
        /// </summary>
        /// <returns>raw value format</returns>
        internal RawValueFormat GetRawValueFormat()
        {
            // The reply's integer is cast straight to DataFormat, and an enum cast does not check
            // that the value is defined. Any code other than the three listed falls to default and
            // throws.
            switch ((DataFormat)(int.Parse(SendMessage(GET_CAN_DATAFORMAT))))
            {
                case DataFormat.Float:
                    return RawValueFormat.Float;
                case DataFormat.SignedInt:
                    return RawValueFormat.SignedInt;
                case DataFormat.UnsignedInt:
                    return RawValueFormat.UnsignedInt;
                default:
                    throw new ArgumentException("Unknown raw value format");
            }
        }

        /// <summary>
        /// Read can signal type for current connector from device
        /// </summary>
        /// <returns>can signal type</returns>
        internal CanSignalType GetCanSignalType()
        {
            // Only the three listed device codes are mapped. Any other integer, including an
            // undefined enum value produced by the cast, throws ArgumentException.
            SignalType type = (SignalType)(int.Parse(SendMessage(GET_CAN_SIGNALTYPE)));

            switch (type)
            {
                case SignalType.ModeSignal:
                    return CanSignalType.ModeSignal;
                case SignalType.StandardSignal:
                    return CanSignalType.StandardSignal;
                case SignalType.ModeDependentSignal:
                    return CanSignalType.ModeDependentSignal;
                default:
                    throw new ArgumentException("Unknown can signal type");
            }
        }

        /// <summary>
        /// Read bit sequence for can mode signal for current connector from device
        /// </summary>
        /// <returns>bit sequence for can mode signal</returns>
        internal BitSequence GetModeSignalBitSequence()
        {
            // The mode signal's byte order has its own command and enum, separate from the data
            // signal's byte order read by GetSignalBitSequence. Both map onto the same BitSequence
            // values.
            switch ((ModeSignalByteOrder)(int.Parse(SendMessage(GET_CAN_MODESIGNAL_BYTEORDER))))
            {
                case ModeSignalByteOrder.Intel:
                    return BitSequence.Intel;
                case ModeSignalByteOrder.Motorola:
                    return BitSequence.Motorola;
                default:
                    throw new ArgumentException("Unknown can mode signal byte order");
            }
        }

        /// <summary>
        /// Read signal bit sequence from current connector
        /// </summary>
        /// <returns>signal bit order</returns>
        internal BitSequence GetSignalBitSequence()
        {
            // Intel and Motorola are the only accepted codes. Anything else throws, which aborts
            // the whole CAN channel generation loop.
            switch ((ByteOrder)(int.Parse(SendMessage(GET_CAN_BYTEORDER))))
            {
                case ByteOrder.Intel:
                    return BitSequence.Intel;

                case ByteOrder.Motorola:
                    return BitSequence.Motorola;

                default:
                    throw new ArgumentException("Unknown BitSequence (can byte order)");
            }
        }
        #endregion can methods

        #region amplifier-specific methods
        #region ML78

        /// <summary>
        ///  Generates all ML78 connectors of the selected slot with all channels, signals and sensor according to the current connection boards
        /// </summary>
        /// <param name="currentSlotNumber">current slot number</param>
        /// <param name="currentSerialNumberAmplifier">amplifier serial number</param>
        /// <param name="firstConnectionBoard">first connection board</param>
        /// <param name="currentSerialNumberConnectionBoard">connection board serial number</param>
        /// <param name="secondConnectionBoard">second connection board</param>
        private List<Connector> GetML78ConnectorsOfSelectedSlot(int currentSlotNumber, string currentSerialNumberAmplifier, ConnectionBoardType firstConnectionBoard, string currentSerialNumberConnectionBoard, ConnectionBoardType secondConnectionBoard)
        {
            // Keeping three separate lists makes the result order always digital inputs, then
            // digital outputs, then analog outputs, whichever board produced them.
            List<Connector> listOfConnectors = new List<Connector>();
            List<Connector> listOfDigitalInputConnectors = new List<Connector>();
            List<Connector> listOfDigitalOutputConnectors = new List<Connector>();
            List<Connector> listOfAnalogOutConnectors = new List<Connector>();
            
            // With AP75 as the first board, pins 1 to 8 become input connectors at position 1 and
            // output connectors at position 2, plus analog out connectors 1 and 2. AP75 plus AP75
            // gives 16+16+2 = 34 connectors, and AP75 plus AP78 gives 8+8+10 = 26.
            if (firstConnectionBoard == ConnectionBoardType.AP75)
            {
                // Group numbers are relative to _groupCounter: inputs use _groupCounter + 1 and
                // outputs use _groupCounter + 2. With the counter at 0, every input pin of this
                // slot gets group 1 and every output pin gets group 2, on both boards.
                listOfDigitalInputConnectors = GenerateDigitalInputsOfSelectedSlot(
                                                                                currentSlotNumber,
                                                                                1,
                                                                                currentSerialNumberAmplifier,
                                                                                firstConnectionBoard,
                                                                                currentSerialNumberConnectionBoard,
                                                                                1,
                                                                                8,
                                                                                _groupCounter + 1);

                listOfDigitalOutputConnectors = GenerateDigitalOutputsOfSelectedSlot(
                                                                                currentSlotNumber,
                                                                                2,
                                                                                currentSerialNumberAmplifier,
                                                                                firstConnectionBoard,
                                                                                currentSerialNumberConnectionBoard,
                                                                                1,
                                                                                8,
                                                                                _groupCounter + 2);

                // This call selects connectors 1 and 2 on the device in turn, so connector 2 is
                // left selected afterwards.
                listOfAnalogOutConnectors = GenerateAnalogOutputsOfSelectedSlot(
                                                                                currentSlotNumber,
                                                                                currentSerialNumberAmplifier,
                                                                                1,
                                                                                2,
                                                                                firstConnectionBoard,
                                                                                currentSerialNumberConnectionBoard);

                // The second board's pins continue at 9 to 16 under the same positions 1 and 2, so
                // the pin number, not the connector number, tells the boards apart. The same
                // connection board serial number is passed for both boards.
                if (secondConnectionBoard == ConnectionBoardType.AP75)
                {
                    // The digital builders read sample rate and unit from whatever connector is
                    // selected. At this point that is analog out connector 2, left selected by the
                    // call above.
                    listOfDigitalInputConnectors.AddRange(GenerateDigitalInputsOfSelectedSlot(
                                                                                    currentSlotNumber,
                                                                                    1,
                                                                                    currentSerialNumberAmplifier,
                                                                                    secondConnectionBoard,
                                                                                    currentSerialNumberConnectionBoard,
                                                                                    9,
                                                                                    16,
                                                                                    _groupCounter + 1));


                    listOfDigitalOutputConnectors.AddRange(GenerateDigitalOutputsOfSelectedSlot(
                                                                                    currentSlotNumber,
                                                                                    2,
                                                                                    currentSerialNumberAmplifier,
                                                                                    secondConnectionBoard,
                                                                                    currentSerialNumberConnectionBoard,
                                                                                    9,
                                                                                    16,
                                                                                    _groupCounter + 2));
                }

                // AP78 as the second board adds analog out connectors 3 to 10. These get NoFilter,
                // because only connectors below 3 read a filter from the device.
                if (secondConnectionBoard == ConnectionBoardType.AP78)
                {
                    listOfAnalogOutConnectors.AddRange(GenerateAnalogOutputsOfSelectedSlot(
                                                                                    currentSlotNumber,
                                                                                    currentSerialNumberAmplifier,
                                                                                    3,
                                                                                    10,
                                                                                    secondConnectionBoard,
                                                                                    currentSerialNumberConnectionBoard));
                }
            }

            // A first board cannot be both AP75 and AP78, so at most one of the two outer branches
            // runs. Any other first board type yields an empty result, whatever the second board
            // is. AP78 plus AP78 gives only analog out connectors 1 to 10.
            if (firstConnectionBoard == ConnectionBoardType.AP78)
            {
                // Assignment instead of AddRange is enough here, because the lists are still empty
                // when the first board is AP78.
                listOfAnalogOutConnectors = GenerateAnalogOutputsOfSelectedSlot(
                                                                                currentSlotNumber,
                                                                                currentSerialNumberAmplifier,
                                                                                1,
                                                                                10,
                                                                                firstConnectionBoard,
                                                                                currentSerialNumberConnectionBoard);

                if (secondConnectionBoard == ConnectionBoardType.AP75)
                {
                    // With an AP78 first board there are no digital pins 1 to 8, only 9 to 16.
                    // Sample rate and unit are read while analog out connector 10 is selected.
                    listOfDigitalInputConnectors = GenerateDigitalInputsOfSelectedSlot(
                                                                                currentSlotNumber,
                                                                                1,
                                                                                currentSerialNumberAmplifier,
                                                                                secondConnectionBoard,
                                                                                currentSerialNumberConnectionBoard,
                                                                                9,
                                                                                16,
                                                                                _groupCounter + 1);

                    listOfDigitalOutputConnectors = GenerateDigitalOutputsOfSelectedSlot(
                                                                                currentSlotNumber,
                                                                                2,
                                                                                currentSerialNumberAmplifier,
                                                                                secondConnectionBoard,
                                                                                currentSerialNumberConnectionBoard,
                                                                                9,
                                                                                16,
                                                                                _groupCounter + 2);
                }
            }

            // The combined list keeps the within-list order: pins ascending for digital
            // connectors, connector numbers ascending for analog outputs.
            listOfConnectors.AddRange(listOfDigitalInputConnectors);
            listOfConnectors.AddRange(listOfDigitalOutputConnectors);
            listOfConnectors.AddRange(listOfAnalogOutConnectors);

            // The counter advances by 2 even when no digital connectors were built. Starting from
            // 0, this slot uses groups 1 and 2, and the next call uses 3 and 4.
            _groupCounter += 2;

            return listOfConnectors;
        }

        /// <summary>
        /// Generates all digital input connectors of the selected slot with channel, signal and scaling
        /// </summary>
        /// <param name="slot">current slot number</param>
        /// <param name="connector">current connector number</param>
        /// <param name="serialNumberAmplifier">amplifier serial number</param>
        /// <param name="connectionBoardType">type of connection board</param>
        /// <param name="serialNumberConnectionBoard">serial number of connection board</param>
        /// <param name="firstPinNumber">first pin number</param>
        /// <param name="lastPinNumber">last pin number</param>
        private List<Connector> GenerateDigitalInputsOfSelectedSlot(
                                                                    int slot,
                                                                    int connector,
                                                                    string serialNumberAmplifier,
                                                                    ConnectionBoardType connectionBoardType,
                                                                    string serialNumberConnectionBoard,
                                                                    int firstPinNumber,
                                                                    int lastPinNumber,
                                                                    int group)
        {
            List<Connector> listOfDigitalConnectors = new List<Connector>();

            // Sample rate and unit are read once, before the loop, from whatever connector the
            // device has selected. This method selects none itself, so every pin it builds shares
            // these values.
            decimal sampleRate = GetSampleRateOfSelectedConnector();
            string engineeringUnit = GetEngineeringUnitOfSelectedConnector();

            // The pin range is inclusive: 1 to 8 gives eight connectors, and a first pin above the
            // last pin gives an empty list.
            for (int pinNumber = firstPinNumber; pinNumber <= lastPinNumber; pinNumber++)
            {
                // Each pin becomes its own connector. Position holds the passed connector number
                // (1 for inputs from GetML78ConnectorsOfSelectedSlot), and the pin number makes
                // the location hints distinct.
                MgcDigitalConnector digitalConnector = new MgcDigitalConnector()
                {
                    AmplifierType = AmplifierType.ML78,
                    AmplifierSerialNumber = serialNumberAmplifier,
                    ConnectionBoardType = connectionBoardType,
                    ConnectionBoardSerialNumber = serialNumberConnectionBoard,
                    Direction = Api.Common.Enums.DirectionType.Input,
                    Slot = slot,
                    Position = connector,
                    Pin = pinNumber,
                    LocationHint = FormatLocationHint(slot, connector),
                    ShortLocationHint = FormatShortDigitalLocationHint(slot, connector, pinNumber),
                    SortableLocationHint = FormatSortableDigitalLocationHint(slot, connector, pinNumber)
                };

                // The channel name depends on the connector number: GenerateDigitalChannelName
                // treats 1 as an input and anything else as an output.
                MgcDigitalChannel digitalChannel = new MgcDigitalChannel
                {
                    Name = GenerateDigitalChannelName(slot, connector, pinNumber),
                    Slot = slot,
                    Position = connector,
                    AmplifierType = AmplifierType.ML78,
                    AmplifierSerialNumber = serialNumberAmplifier,
                    ConnectionBoardType = connectionBoardType,
                    ConnectionBoardSerialNumber = serialNumberConnectionBoard,
                    Pin = pinNumber
                };
                ((IUnit)digitalChannel).Unit = engineeringUnit;
                
                // All pins from one call share the caller's group. MaskedBit is zero based: pin 1
                // maps to bit 0, pin 9 to bit 8 and pin 16 to bit 15.
                MgcDigitalSignal digitalSignal = new MgcDigitalSignal()
                {
                    Group = group,
                    SynchronousMode = Api.Common.Enums.SynchronousMode.DecimateValues,
                    IsMeasurable = true,
                    MaskedBit = pinNumber - 1,
                    Name = digitalChannel.Name,
                    Position = connector,
                    Slot = slot,
                    Pin = pinNumber,
                    SampleRate = sampleRate,
                    IndicationScaling = null,
                };

                // Every connector built here holds exactly one channel, which holds exactly one
                // signal.
                digitalChannel.Signals.Add(digitalSignal);
                digitalConnector.Channels.Add(digitalChannel);
                listOfDigitalConnectors.Add(digitalConnector);
            }

            return listOfDigitalConnectors;
        }

        /// <summary>
        /// Generates all digital output connectors of the selected slot with channel, signal and scaling
        /// </summary>
        /// <param name="slot">current slot number</param>
        /// <param name="connector">current connector number</param>
        /// <param name="serialNumberAmplifier">amplifier serial number</param>
        /// <param name="connectionBoardType">connection board type</param>
        /// <param name="serialNumberConnectionBoard">serial number of connection board</param>
        /// <param name="firstPinNumber">first pin number</param>
        /// <param name="lastPinNumber">last pin number</param>
        private List<Connector> GenerateDigitalOutputsOfSelectedSlot(
                                                                    int slot,
                                                                    int connector,
                                                                    string serialNumberAmplifier,
                                                                    ConnectionBoardType connectionBoardType,
                                                                    string serialNumberConnectionBoard,
                                                                    int firstPinNumber,
                                                                    int lastPinNumber,
                                                                    int group)
        {
            List<Connector> listOfDigitalConnectors = new List<Connector>();

            // As with inputs, these two values come from the connector already selected on the
            // device and are read before any per-pin output mode queries run.
            decimal sampleRate = GetSampleRateOfSelectedConnector();
            string engineeringUnit = GetEngineeringUnitOfSelectedConnector();

            // Inclusive pin range again, so 9 to 16 produces eight output connectors.
            for (int pinNumber = firstPinNumber; pinNumber <= lastPinNumber; pinNumber++)
            {
                MgcDigitalConnector digitalConnector = new MgcDigitalConnector()
                {
                    AmplifierType = AmplifierType.ML78,
                    AmplifierSerialNumber = serialNumberAmplifier,
                    ConnectionBoardType = connectionBoardType,
                    ConnectionBoardSerialNumber = serialNumberConnectionBoard,
                    Direction = Api.Common.Enums.DirectionType.Output,
                    Slot = slot,
                    Position = connector,
                    Pin = pinNumber,
                    LocationHint = FormatLocationHint(slot, connector),
                    ShortLocationHint = FormatShortDigitalLocationHint(slot, connector,
                        pinNumber),
                    SortableLocationHint = FormatSortableDigitalLocationHint(slot,
                        connector, pinNumber)
                };
                
                MgcDigitalChannel digitalChannel = new MgcDigitalChannel
                {
                    Name = GenerateDigitalChannelName(slot, connector, pinNumber),
                    Slot = slot,
                    Position = connector,
                    AmplifierType = AmplifierType.ML78,
                    AmplifierSerialNumber = serialNumberAmplifier,
                    ConnectionBoardType = connectionBoardType,
                    ConnectionBoardSerialNumber = serialNumberConnectionBoard,
                    Pin = pinNumber
                };
                ((IUnit)digitalChannel).Unit = engineeringUnit;

                // The output signal differs from the input signal in its DigitalOutMode, which is
                // queried for each pin while the initializer runs. It also leaves
                // IndicationScaling at its default instead of setting it to null.
                MgcDigitalSignal digitalSignal = new MgcDigitalSignal()
                {
                    Group = group,
                    SynchronousMode = Api.Common.Enums.SynchronousMode.DecimateValues,
                    IsMeasurable = true,
                    MaskedBit = pinNumber - 1,
                    Name = digitalChannel.Name,
                    Position = connector,
                    Slot = slot,
                    Pin = pinNumber,
                    SampleRate = sampleRate,
                    DigitalOutMode = GetDigitalOutModeOfSelectedSlot(pinNumber)
                };



                digitalChannel.Signals.Add(digitalSignal);
                
                digitalConnector.Channels.Add(digitalChannel);
                listOfDigitalConnectors.Add(digitalConnector);
            }

            return listOfDigitalConnectors;
        }

        /// <summary>
        /// Generates all analog out connectors of the selected slot with channel, signals and scaling
        /// </summary>
        /// <param name="slot">current slot number</param>
        /// <param name="serialNumberAmplifier">amplifier serial number</param>
        /// <param name="firstConnector">first connector number</param>
        /// <param name="lastConnector">last connector number</param>
        /// <param name="connectionBoardType">connection board type</param>
        /// <param name="serialNumberConnectionBoard">serial number of connection board</param>
        private List<Connector> GenerateAnalogOutputsOfSelectedSlot(
                                                                    int slot,
                                                                    string serialNumberAmplifier,
                                                                    int firstConnector,
                                                                    int lastConnector,
                                                                    ConnectionBoardType connectionBoardType,
                                                                    string serialNumberConnectionBoard)
        {
            // Unlike the digital builders, this method selects each connector on the device itself
            // and leaves the last one, lastConnector, selected when it returns.
            List<Connector> listOfAnalogOutConnectors = new List<Connector>();

            for (int connector = firstConnector; connector <= lastConnector; connector++)
            {
                // Selection must come before the unit, name, scaling and filter reads, which all
                // answer for the selected connector.
                SelectConnectorOfSelectedSlot(connector);

                string engineeringUnit = GetEngineeringUnitOfSelectedConnector();

                MgcAnalogOutConnector analogOutConnector = new MgcAnalogOutConnector()
                {
                    AmplifierType = AmplifierType.ML78,
                    AmplifierSerialNumber = serialNumberAmplifier,
                    ConnectionBoardType = connectionBoardType,
                    ConnectionBoardSerialNumber = serialNumberConnectionBoard,
                    Slot = slot,
                    Position = connector,
                    LocationHint = FormatLocationHint(slot, connector),
                    ShortLocationHint = FormatShortLocationHint(slot, connector),
                    SortableLocationHint = FormatSortableLocationHint(slot, connector)
                };

                // Both references start empty and are filled only when the mode read below is
                // LinkedToSignal.
                MgcAnalogOutChannel analogOutChannel = new MgcAnalogOutChannel
                {
                    Name = GetNameOfSelectedConnector(),
                    Slot = slot,
                    Position = connector,
                    AmplifierType = AmplifierType.ML78,
                    AmplifierSerialNumber = serialNumberAmplifier,
                    ConnectionBoardType = connectionBoardType,
                    ConnectionBoardSerialNumber = serialNumberConnectionBoard,
                    InputModuleReference = "",
                    InputSignalReference = ""
                };
                ((IUnit)analogOutChannel).Unit = engineeringUnit;

                // Analog outputs are marked not measurable and have a sample rate of 0.
                // Initializer members run in written order, so the scaling queries run before the
                // filter query, and the filter query runs before the mode query.
                MgcAnalogOutSignal analogOutSignal = new MgcAnalogOutSignal()
                {
                    SynchronousMode = Api.Common.Enums.SynchronousMode.DecimateValues,
                    IsMeasurable = false,
                    Name = analogOutChannel.Name,
                    Position = connector,
                    Slot = slot,
                    SampleRate = 0,
                    Scaling = GetOutputScalingOfSelectedConnector(),
                    SelectedFilter = (connector < 3 ? GetFilterOfSelectedAnalogOutConnector() : new NoFilter()),
                    AnalogOutMode = GetAnalogOutModeOfSelectedAnalogOutConnector(connector)
                };

                // In LinkedToSignal mode the channel points at an input signal: the module
                // reference is this device's serial number and the signal reference comes from a
                // further query.
                if (analogOutSignal.AnalogOutMode == AnalogOutMode.LinkedToSignal)
                {
                    analogOutChannel.InputModuleReference = _mgcDevice.SerialNo;
                    // Quotes are trimmed from both ends and every "." becomes ",". For example, a
                    // quoted reply of a.b.c is stored as a,b,c.
                    analogOutChannel.InputSignalReference = SendMessage(GET_INPUT_SIGNAL_REFERENCE).Trim(new[] { '"' }).Replace(".", ",");
                }

                analogOutChannel.Signals.Add(analogOutSignal);
                analogOutConnector.Channels.Add(analogOutChannel);
                listOfAnalogOutConnectors.Add(analogOutConnector);
            }

            return listOfAnalogOutConnectors;
        }

        #endregion ML78
        #endregion amplifier-specific methods

        /// <summary>
        /// Generates digital channel name
        /// </summary>
        private string GenerateDigitalChannelName(int slot, int connector, int pin)
        {
            string name = "";

            // input
            if (connector == 1)
            {
                // Connector 1 selects the input name format. Any other connector number, not only
                // 2, selects the output format. The format arguments are passed as pin, slot,
                // device name, in that order.
                name = String.Format(DIGITALINPUTSIGNALNAME, pin, slot, _mgcDevice.Name);
            }
            else // output
            {
                name = String.Format(DIGITALOUTPUTSIGNALNAME, pin, slot, _mgcDevice.Name);
            }

            return name;
        }

        /// <summary>
        /// Reads analog out mode of the selected analog out connector
        /// </summary>
        /// <returns>analog out mode</returns>
        private AnalogOutMode GetAnalogOutModeOfSelectedAnalogOutConnector(int connectorNumber)
        {
            try
            {
                // The connector number is put into the command, the reply is split on commas, and
                // the second field is parsed. A reply of "4,2" gives mode 2. A reply without a
                // comma throws IndexOutOfRangeException, and the integer is cast to AnalogOutMode
                // without a range check.
                return (AnalogOutMode)int.Parse(SendMessage(string.Format(GET_ANALOG_OUT_MODE, connectorNumber)).Split(new[] { ',' })[1]);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads digital out mode of the selected digital out connector
        /// </summary>
        /// <returns>digital out mode (level/impulse)</returns>
        private DigitalOutMode GetDigitalOutModeOfSelectedSlot(int pin)
        {
            try
            {
                // The pin is selected first; only the mode reply is parsed.
                SendMessage(string.Format("PAR130,{0}", pin));
                // The parsed integer is cast to DigitalOutMode without a check, so an undefined
                // code is passed on as it is. The CAN readers in this class throw on unmapped
                // codes instead.
                return (DigitalOutMode)int.Parse(SendMessage(GET_DIGITAL_OUT_MODE));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads output scaling of the selected analog out connector
        /// </summary>
        private OutputTableScaling GetOutputScalingOfSelectedConnector()
        {
            // Builds a two-point table in which each point pairs a value in the input unit with a
            // voltage. The four queries run in order (point 1 input, point 1 volts, point 2 input,
            // point 2 volts), all against the selected connector. Values are parsed straight to
            // decimal with invariant Float style, so "1E-3" is accepted. The nested initializer
            // calls Add on the existing ScalingPoints collection, so it relies on
            // OutputTableScaling creating that collection itself.
            return new OutputTableScaling()
            {
                ScalingPoints = 
                {
                    new OutputScalingPoint(decimal.Parse(SendMessage(GET_SCALINGPOINT1_IN_INPUT_UNIT), NumberStyles.Float, NumberFormatInfo.InvariantInfo),
                                           decimal.Parse(SendMessage(GET_SCALINGPOINT1_IN_V), NumberStyles.Float, NumberFormatInfo.InvariantInfo)),
                    new OutputScalingPoint(decimal.Parse(SendMessage(GET_SCALINGPOINT2_IN_INPUT_UNIT), NumberStyles.Float, NumberFormatInfo.InvariantInfo),
                                           decimal.Parse(SendMessage(GET_SCALINGPOINT2_IN_V), NumberStyles.Float, NumberFormatInfo.InvariantInfo))
                }
            };
        }
    }
}
