/*
 * Imports a CAN database text file into the sensor database as one new category under a given
 * root, with one child category per message and one CAN bus sensor per signal. ImportCANDatabase
 * checks the file, inserts the file-level category and then reads the file twice. The first pass
 * collects the SIG_VALTYPE_ entries. The second walks the BO_ and SG_ lines in order: each BO_
 * line opens a message context that the following SG_ lines use, and when a message ends its
 * mode-dependent signals receive the layout of the last mode signal. Categories and sensors are
 * written in one bulk insert, and any failure deletes the file-level category and rethrows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Seldavik.Api.SensorDB.Dal.Utils;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.SensorDB.Exceptions;
using VistaDb = VistaDB.Provider.VistaDBConnection;

namespace Seldavik.Api.SensorDB.Dal
{
    internal class CanImportDataManager : DataManagerBase
    {
        /// <summary>
        /// Bit 31 of a numeric message ID flags an extended frame, e.g. 2147483948 is 0x8000012C.
        /// </summary>
        const long CAN_EXTENDED_FRAME_FORMAT_BIT = 0x80000000;
        /// <summary>
        /// Keeps the low 29 bits, the width of an extended CAN identifier, so 0x8000012C masks to
        /// 0x12C = 300.
        /// </summary>
        const long CAN_MESSAGE_ID_MASK = 0x1FFFFFFF;

        /// <summary>
        /// Both managers are built from the same connection info and log category as this instance.
        /// </summary>
        private CategoryDataManager _categoryDataManager;
        private SensorDataManager _sensorDataManager;

        internal CanImportDataManager(ConnectionInfo connectionInfo, string logDbBaseCategory)
            : base(connectionInfo, logDbBaseCategory)
        {
            _categoryDataManager = new CategoryDataManager(connectionInfo, logDbBaseCategory);
            _sensorDataManager = new SensorDataManager(connectionInfo, logDbBaseCategory);
        }

        /// <summary>
        /// Order matters: the arguments are validated, the parent category is inserted, the value
        /// types are read, then the messages and signals. Nothing is written for messages or
        /// sensors until the whole file has parsed.
        /// </summary>
        internal void ImportCANDatabase(string filename, Category rootCategory, bool useCompoundNames)
        {
            if (rootCategory == null) throw new ArgumentNullException("rootCategory");
            if (File.Exists(filename) == false) throw new FileNotFoundException(string.Format("The file {0} was not found." ,filename));
            if (IsValidCANFileFormat(filename) == false) throw new InvalidCANFileFormatException(string.Format("Error importing can database {0}: Incorrect data format.", filename));

            // Pooled VistaDB connections are released before anything is written.
            if (this.IsVistaDBProviderUsed)
            {
                VistaDb.ClearAllPools();
            }

            // The parent must be inserted before parsing, because each message category reads
            // canDatabaseCategory.CategoryID as its parent ID.
            var canDatabaseCategory = CreateCANDatabaseParentCategory(filename, rootCategory);
            _categoryDataManager.InsertCategory(canDatabaseCategory);

            try
            {
                List<CANSigValType> sigValTypes = ReadCANSigValTypes(filename);

                List<Category> importedCategories = null;
                List<Sensor> importedSensors = null;

                ReadCANMessagesAndSignals(filename, sigValTypes, canDatabaseCategory, useCompoundNames, out importedCategories, out importedSensors);

                // at this point, no exception has been thrown;
                _sensorDataManager.BulkInsert(importedCategories, importedSensors);
            }
            catch (Exception)
            {
                // Covers failures in parsing and in the bulk insert alike, so no empty file-level
                // category is left behind; the original exception is rethrown unchanged.
                _categoryDataManager.DeleteCategory(canDatabaseCategory.CategoryID);
                throw;
            }
        }

        /// <summary>
        /// Accepts the file if any of its first 1024 lines contains "VERSION". Reaching the 1025th
        /// line, or the end of the file without a match, returns false, and so does an empty file.
        /// </summary>
        private bool IsValidCANFileFormat(string filename)
        {
            bool isValidFormat = false;
            int lineCount = 0;
            string line;

            using (StreamReader file = new StreamReader(filename))
            {
                while ((line = file.ReadLine()) != null)
                {
                    lineCount++;
                    if (lineCount > 1024)
                    {
                        // (ReadLine * 1024) should lead to version number within first lines
                        isValidFormat = false;
                        break;
                    }

                    if (!string.IsNullOrWhiteSpace(line) && line.Contains("VERSION"))
                    {
                        isValidFormat = true;
                        break;
                    }
                }
                file.Close();
            }

            return isValidFormat;
        }

        /// <summary>
        /// One SIG_VALTYPE_ entry. MsgID is stored already masked so that it compares directly with
        /// CANMessageData.MessageID.
        /// </summary>
        private struct CANSigValType
        {
            public int MsgID { get; set; }
            public string SigName { get; set; }
            public int ValType { get; set; }
        }

        /// <summary>
        /// The SIG_VALTYPE_ entries are read in a separate first pass, because signal lines need
        /// them to decide on Float32 or Float64.
        /// </summary>
        private List<CANSigValType> ReadCANSigValTypes(string filename)
        {
            var sigValTypes = new List<CANSigValType>();
            using (StreamReader file = new StreamReader(filename))
            {
                string line;
                while ((line = file.ReadLine()) != null)
                {
                    // Splits on single spaces without collapsing runs, so token positions assume
                    // one space between fields.
                    string[] lineParts = line.Trim().Split(new char[] { ' ' });

                    // Shorter lines cannot hold a SIG_VALTYPE_ entry and are skipped before the
                    // keyword test. Every other keyword is skipped by the test itself.
                    if (lineParts.Length < 5) continue;

                    if (lineParts[0] == "SIG_VALTYPE_")
                    {
                        // For a line "SIG_VALTYPE_ 100 Speed : 1;" the tokens are SIG_VALTYPE_,
                        // 100, Speed, : and 1;, so the ID is token 1, the signal name token 2 and
                        // the value type token 4, each number read through Val.
                        var msgIdVal = lineParts[1].Val();
                        var msgId = Convert.ToInt64(msgIdVal);
                        var sigValType = new CANSigValType
                        {
                            MsgID = Convert.ToInt32(msgId & CAN_MESSAGE_ID_MASK),
                            SigName = lineParts[2],
                            ValType = Convert.ToInt32(lineParts[4].Val()),
                        };
                        sigValTypes.Add(sigValType);
                    }
                }
                file.Close();
            }

            return sigValTypes;
        }

        /// <summary>
        /// Works as a small state machine over the file: messageData, category and sensorList
        /// always describe the message most recently opened by a BO_ line. Its sensors are moved
        /// into importedSensors when the next BO_ line arrives or the file ends.
        /// </summary>
        private void ReadCANMessagesAndSignals(string filename, List<CANSigValType> sigValTypes, Category canDatabaseCategory, bool useCompoundNames,
            out List<Category> importedCategories, out List<Sensor> importedSensors)
        {
            importedCategories = new List<Category>();
            importedSensors = new List<Sensor>();

            // Both counters are 1-based once incremented. The sensor counter restarts with every
            // message, while the category counter runs across the whole file.
            int sensorPositionNoInMessage = 0;
            int categoryPositionNo = 0;

            var messageData = new CANMessageData();
            // Holds the layout of the most recent Mode signal. It is not reset at BO_, so it is
            // overwritten only when the next Mode signal is read.
            var lastSignalsModeData = new CANSignalModeDependentData();

            Category category = null;
            List<CanBusSensor> sensorList = new List<CanBusSensor>();

            using (StreamReader file = new StreamReader(filename, Encoding.Default))
            {
                string line;
                while ((line = file.ReadLine()) != null)
                {
                    line = line.FullTrim();
                    // Joins a detached colon to the word before it, so "SG_ Sig m3 : 8|4@1+ ..."
                    // yields the token "m3:" and "SG_ Speed : 0|16@1+ ..." yields "Speed:",
                    // keeping the bit layout at index 2 or 3 as CreateCANSensor expects.
                    line = line.Replace(" :", ":");

                    string[] lineParts = line.Split(new char[] { ' ' });
                    if (lineParts.Length == 0) continue;

                    switch (lineParts[0])
                    {
                        case "BO_":
                            // On the first BO_ line the list is still empty, so the flush does
                            // nothing. Later it completes the previous message before messageData
                            // is replaced.
                            FillModeDepenentValuesInSensors(lastSignalsModeData, sensorList); // Set this for the first message, too! Must be done before message end.
                            importedSensors.AddRange(sensorList.AsEnumerable());
                            sensorList.Clear();
                            sensorPositionNoInMessage = 0;
                            // ReadMessageData works on the tokens after the colon join, e.g. BO_,
                            // 2147483948, EngineData:, 8, ECU1.
                            messageData = ReadMessageData(lineParts);
                            categoryPositionNo++;

                            category = CreateCANCategory(messageData, canDatabaseCategory, categoryPositionNo);
                            importedCategories.Add(category);
                            break;
                        case "SG_":
                            sensorPositionNoInMessage++;
                            // An SG_ line before any BO_ line gets a null category and a default
                            // message with ID 0.
                            var sensor = CreateCANSensor(lineParts, sigValTypes, messageData, sensorPositionNoInMessage, category, useCompoundNames);
                            // Only the layout of a Mode signal is kept; its mode value plays no
                            // part here.
                            if (sensor.SignalType == CanSignalType.Mode)
                            {
                                lastSignalsModeData.ModeStartBit = sensor.StartBit;
                                lastSignalsModeData.ModeBitCount = sensor.SignalLength;
                                lastSignalsModeData.ModeSignalBitSequence = sensor.BitSequence;
                                lastSignalsModeData.ModeSignalRawValueFormat = sensor.RawValueFormat;
                            }

                            sensorList.Add(sensor);
                            break;
                        default:
                            // do nothing
                            break;
                    }
                }

                // The last message has no following BO_ line, so its sensors are flushed here.
                FillModeDepenentValuesInSensors(lastSignalsModeData, sensorList);
                importedSensors.AddRange(sensorList.AsEnumerable());

                file.Close();
            }
        }

        /// <summary>
        /// Copies the shared mode layout into every ModeDependent sensor in the list. Standard and
        /// Mode sensors are left unchanged.
        /// </summary>
        private void FillModeDepenentValuesInSensors(CANSignalModeDependentData lastSignalsModeData, List<CanBusSensor> sensors)
        {
            foreach (var sensor in sensors)
            {
                if (sensor.SignalType == CanSignalType.ModeDependent)
                {
                    // Get the mode value from the last mode signal, since it was missing in dbc (parsed wrong, when empty, since actually) 
                    // and messages with multiplexed signals are saved sequentially in the db (so far)
                    sensor.ModeSignalStartBit = lastSignalsModeData.ModeStartBit;
                    sensor.ModeSignalBitCount = lastSignalsModeData.ModeBitCount;
                    sensor.ModeSignalBitSequence = lastSignalsModeData.ModeSignalBitSequence;
                    sensor.ModeSignalRawValueFormat = lastSignalsModeData.ModeSignalRawValueFormat;
                }
            }
        }

        /// <summary>
        /// Message header fields parsed from a BO_ line. MessageName and TransmitterName stay null
        /// when their tokens are absent.
        /// </summary>
        private struct CANMessageData
        {
            public int MessageID { get; set; }
            public string MessageName { get; set; }
            public string TransmitterName { get; set; }
            public int ByteCount { get; set; }
            public bool IsExtendedFrameFormat { get; set; }
        }

        /// <summary>
        /// Start bit, length, byte order and raw format of a Mode signal, copied into the
        /// mode-dependent signals of its message.
        /// </summary>
        private struct CANSignalModeDependentData
        {
            public int ModeStartBit { get; set; }
            public int ModeBitCount { get; set; }
            public BitSequence ModeSignalBitSequence { get; set; }
            public RawValueFormat ModeSignalRawValueFormat { get; set; }
        }

        /// <summary>
        /// Determines the raw value format of a signal from its value type token and the SIG_VALTYPE_ entries.
        /// </summary>
        private static RawValueFormat ComputeRawValueFormat(string signalName, string rawValueSubToken, List<CANSigValType> sigValTypes, CANMessageData messageData)
        {
            RawValueFormat rawValueFormat;
            // rawValueSubToken is the text after '@', e.g. "1+" or "0-", so a minus sign selects a
            // signed integer.
            if (rawValueSubToken.Contains('-'))
            {
                rawValueFormat = RawValueFormat.SignedInt32;
            }
            else
            {
                rawValueFormat = RawValueFormat.UnsignedInt32;
            }

            // A matching SIG_VALTYPE_ entry overrides the format regardless of sign: value type 2
            // is a 64 bit double, any other a 32 bit float.
            foreach (CANSigValType svt in sigValTypes)
            {
                if (svt.MsgID == messageData.MessageID && svt.SigName == signalName)
                {
                    rawValueFormat = svt.ValType == 2 ? RawValueFormat.Float64 : RawValueFormat.Float32;
                    // SigValTypes found as last, so this has to be invoked after the other section(s)
                    break;
                }
            }

            return rawValueFormat;
        }

        /// <summary>
        /// Traced on BO_, 2147483948, EngineData:, 8, ECU1: bit 31 is set, so the frame is
        /// extended, MessageID is 300, the name is EngineData, ByteCount is 8 and the transmitter
        /// is ECU1.
        /// </summary>
        private CANMessageData ReadMessageData(string[] mainTokens)
        {
            var messageData = new CANMessageData();

            string messageIdField = mainTokens[1];

            // Resolve 'Extended'
            long id = Convert.ToInt64(messageIdField.Val());
            // A textual "xtd" marker in the ID field is checked before the numeric bit, and either
            // one is enough.
            if (messageIdField.ToLower().Contains("xtd"))
            {
                messageData.IsExtendedFrameFormat = true;
            }
            else if ((id & CAN_EXTENDED_FRAME_FORMAT_BIT) == CAN_EXTENDED_FRAME_FORMAT_BIT)
            {
                messageData.IsExtendedFrameFormat = true;
            }
            else
            {
                messageData.IsExtendedFrameFormat = false;
            }
            messageData.MessageID = Convert.ToInt32(id & CAN_MESSAGE_ID_MASK);

            if (mainTokens.Length > 2)
            {
                // The colon is stripped from the name token.
                messageData.MessageName = mainTokens[2].Replace(":", string.Empty).FullTrim();
            }
            if (mainTokens.Length > 3)
            {
                messageData.ByteCount = Convert.ToInt32(mainTokens[3].Val());
            }
            if (mainTokens.Length > 4)
            {
                messageData.TransmitterName = mainTokens[4];
            }

            return messageData;
        }

        /// <summary>
        /// Rewrites some single characters of a unit to µ, Ω or °, then turns ^-exponents into
        /// superscripts, so "m/s^2" becomes "m/s²".
        /// </summary>
        private string ConvertUnit(string input)
        {
            StringBuilder result = new StringBuilder(input.Length);
            foreach (char c in input.ToCharArray())
            {
                switch (c)
                {
                    case 'µ':
                    case 'æ':
                        result.Append('µ');
                        break;
                    case 'ê':
                        result.Append('Ω');
                        break;
                    case '§':
                    case '°':
                    case 'ø':
                        result.Append('°');
                        break;
                    default:
                        result.Append(c);
                        break;
                }
            }

            if (input.Contains("^2"))
            {
                result = result.Replace("^2", "²");
            }
            // "^32" must be replaced before "^3", otherwise "^32" would become "³2".
            if (input.Contains("^32"))
            {
                result = result.Replace("^32", "³²");
            }
            if (input.Contains("^3"))
            {
                result = result.Replace("^3", "³");
            }

            return result.ToString();
        }

        /// <summary>
        /// The root is checked against the database, not just the passed object, and a missing row
        /// raises RootCategoryNotFoundException. The returned category is unsaved (CategoryID 0),
        /// is named after the file name without its directory, and takes the stored root's ID as
        /// parent.
        /// </summary>
        private Category CreateCANDatabaseParentCategory(string filename, Category rootCategory)
        {
            if (rootCategory == null) throw new ArgumentNullException("rootCategory");

            var parentCategoryDb = _categoryDataManager.GetCategory(rootCategory.CategoryID);
            if (parentCategoryDb == null)
            {
                throw new RootCategoryNotFoundException(string.Format("canDatabaseRootCategory does not exist (CategoryID = {0})", rootCategory.CategoryID));
            }

            return new Category
            {
                CategoryID = 0,
                Description = Path.GetFileName(filename),
                IsDeletable = true,
                IsLocked = false,
                ParentCategoryID = parentCategoryDb.CategoryID,
                PositionNo = 1
            };
        }

        private Category CreateCANCategory(CANMessageData messageData, Category canDatabaseCategory, int categoryPositionNo)
        {
            // Description takes the form "EngineData (ECU1)". A missing name or transmitter leaves
            // that part empty.
            return new Category
            {
                CategoryID = 0,
                Description = string.Format("{0} ({1})", messageData.MessageName, messageData.TransmitterName),
                PositionNo = categoryPositionNo,
                IsDeletable = true,
                IsLocked = false,
                ParentCategoryID = canDatabaseCategory.CategoryID
            };
        }

        /// <summary>
        /// Traced on SG_, Temp:, 8|8@0-, (0.5,-40), [-40|87.5], "degC", ECU2: the mode token is not
        /// M and has no m, so the signal is Standard. Start bit and length are both 8, the byte
        /// order is Motorola and the format is SignedInt32. The factor is 0.5 and the offset -40,
        /// the range runs from -40 to 87.5, and the unit is degC.
        /// </summary>
        private CanBusSensor CreateCANSensor(string[] mainTokens, List<CANSigValType> sigValTypes, CANMessageData messageData, int sensorPositionNoInMessage, Category category, bool useCompoundNames)
        {
            // mainTokens[0] is SG_ identifier
            string signalName = mainTokens[1].Replace(":", string.Empty);
            string signalMode = mainTokens[2].Replace(":", string.Empty);

            var sensor = (CanBusSensor)SensorFactory.CreateSensor(SensorType.CanBus);

            sensor.CategoryPositionNo = sensorPositionNoInMessage;
            sensor.Category = category;
            // Prefixes the factory-assigned UniqueName with message ID and position, e.g. "300_2_"
            // followed by that name.
            sensor.UniqueName = string.Format("{0}_{1}_{2}", messageData.MessageID, sensorPositionNoInMessage, sensor.UniqueName);

            if (useCompoundNames)
            {
                sensor.Description = string.Format("{0}_{1}", messageData.MessageName, signalName);
            }
            else
            {
                sensor.Description = signalName;
            }

            sensor.MessageID = Convert.ToInt32(messageData.MessageID);
            sensor.IsExtendedFrameFormat = messageData.IsExtendedFrameFormat;
            sensor.PayloadByteCount = messageData.ByteCount;
            // Every imported signal gets a fixed timeout of 1000.
            sensor.Timeout = 1000;

            // A mode token (M or m<n>) occupies index 2 and shifts every later field one place to
            // the right.
            int tokenIncr = 0;

            if (signalMode.Equals("M"))
            {
                sensor.SignalType = CanSignalType.Mode;
                tokenIncr = 1;
            }
            else if (signalMode.Contains("m"))
            {
                sensor.SignalType = CanSignalType.ModeDependent;
                // "m2" yields mode value 2 from the text after the m.
                sensor.ModeSignalModeValue = Convert.ToInt32(signalMode.Substring(1).Val());
                tokenIncr = 1;
            }
            else
            {
                sensor.SignalType = CanSignalType.Standard;
                tokenIncr = 0;
            }

            // Resolve mainTokens[2 d.h. Bit-Länge]
            string[] subTokens = mainTokens[2 + tokenIncr].Split(new char[] { '|' });

            sensor.StartBit = Convert.ToInt32(subTokens[0].Val());
            // we have something like @1+ and @0-, we only want the 1 or 0

            subTokens = subTokens[1].Split(new char[] { '@' });

            sensor.SignalLength = Convert.ToInt32(subTokens[0].Val());

            // A "1" after '@' means Intel byte order, and anything else means Motorola.
            if (subTokens[1].StartsWith("1"))
            {
                sensor.BitSequence = BitSequence.Intel;
            }
            else
            {
                sensor.BitSequence = BitSequence.Motorola;
            }

            sensor.RawValueFormat = ComputeRawValueFormat(signalName, subTokens[1], sigValTypes, messageData);

            // Resolve mainTokens[3] und mainTokens[4]
            var canBusScaling = (CanBusScaling)ScalingFactory.CreateScaling(ScalingType.CanBus);
            sensor.Scaling = canBusScaling;

            // "(0.5,-40)" becomes "0.5" and "-40" for factor and offset.
            subTokens = mainTokens[3 + tokenIncr].Replace("(", "").Replace(")", "").Split(new char[] { ',' });

            canBusScaling.Factor = Convert.ToDecimal(subTokens[0].Val());
            canBusScaling.Offset = Convert.ToDecimal(subTokens[1].Val());

            subTokens = mainTokens[4 + tokenIncr].Replace("[", "").Replace("]", "").Split(new char[] { '|' });
            double minRangeVal = subTokens[0].Val();
            // Values below the decimal range are clamped to decimal.MinValue, because
            // Convert.ToDecimal would throw on them.
            canBusScaling.MinEngineeringRange = minRangeVal > (double)decimal.MinValue ? Convert.ToDecimal(minRangeVal) : decimal.MinValue;

            double rangeVal = subTokens[1].Val();
            // Values outside the decimal range are clamped, at both ends, because Convert.ToDecimal
            // would throw on them.
            canBusScaling.MaxEngineeringRange = rangeVal < (double)decimal.MaxValue ? Convert.ToDecimal(rangeVal) : decimal.MaxValue;

            int tokenIndex = 5 + tokenIncr;

            // because unit could contain spaces... doesn't work very fine since "Hz" ends with a " then...
            string unit = mainTokens[tokenIndex];
            // Joins tokens until one ends with a quote, so "km and h" become "km h". If no closing
            // quote appears, every remaining token, the receivers included, joins the unit.
            while (!unit.EndsWith("\"") && ++tokenIndex < mainTokens.Length)
            {
                unit = unit + " " + mainTokens[tokenIndex];
            }

            // The quotes are removed before the character mapping.
            canBusScaling.EngineeringUnit = ConvertUnit(unit.Replace("\"", ""));
            canBusScaling.IsEngineeringRangeRms = false;

            return sensor;
        }
    }
}
