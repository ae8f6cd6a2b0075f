/*
 * Wraps the framework DLL calls and device XML answers for one QuantumX device (_device.Uuid),
 * turning raw replies into typed results or Problem lists. Read commands go through
 * ExecuteReadControl and are parsed with LINQ to XML and XPath. Each TEDS read, write and activate
 * first asks GetTedsStatus, which re-reads the full device status list, and only calls the DLL
 * when the checksum status is neither missing, NotValidated nor ChecksumIncorrect. Framework
 * ParametrizationProblems are converted through AddToProblemList, so callers get Problem objects
 * tagged with a context type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.SpectrumInfos;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Core.Xml;
using Seldavik.Api.QuantumX.Utils;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.Utils;

namespace Seldavik.Api.QuantumX.Core
{
    internal partial class CommunicationManager
    {
        #region methods

        /// <summary>
        /// Returns the TEDS checksum status of one channel, or null when the status list holds no
        /// ChannelTeds entry for that channel; any exception is logged and rethrown.
        /// </summary>
        internal ChannelTedsStatus GetTedsStatus(IQuantumXChannel channel)
        {
            try
            {
                // Only analog-in channels report TEDS status; any other channel gets a synthetic
                // status with value 0 and NotValidated, which the TEDS methods below turn into a
                // TedsNotSupportedWarning.
                if (!(channel is QuantumXAnalogInChannel))
                {
                    return new ChannelTedsStatus(0, TedsValidationValueType.NotValidated, channel as Channel);
                }

                // The whole device status list is read on every call, so calling this per channel
                // costs one full status read each time.
                Dictionary<StatusType, List<DeviceStatus>> deviceStatuses = new Dictionary<StatusType, List<DeviceStatus>>();
                ReadDeviceStatusList(deviceStatuses);
                // The dictionary indexer throws KeyNotFoundException if the status list has no
                // ChannelTeds category; the catch below logs and rethrows it.
                List<ChannelTedsStatus> channelTedsStatuses =
                    deviceStatuses[StatusType.ChannelTeds].FindAll(ds => ds is ChannelTedsStatus).ConvertAll(ds => ds as ChannelTedsStatus);
                // Matching uses Channel.Equals on the requested channel; Find yields null when
                // nothing matches.
                return channelTedsStatuses.Find(stat => stat.Channel.Equals(channel));
            }
            catch (Exception ex)
            {
                Logger.Error(_logContextDevQuXCommunication, ex);
                throw;
            }
        }

        internal void ReadNtpTimeSourceQuality(out double offsetInMs, out string quality)
        {
            string strXmlReadIndicatorAnswer = ExecuteReadControl("GETVALUES", new List<string> { "4" });

            // The NTPQuality value is a space-separated list of fields; RemoveEmptyEntries makes
            // repeated spaces count as one separator.
            string xElementNtpQuality = XElement.Parse(strXmlReadIndicatorAnswer).GetElementValue("NTPQuality");
            string[] ntpQuality = xElementNtpQuality.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // Exactly ten fields are expected; any other count reports Double.MaxValue and "ERROR"
            // instead of throwing.
            if (ntpQuality.Length != 10)
            {
                offsetInMs = Double.MaxValue;
                quality = "ERROR";
                return;
            }

            // The tenth-from-last field (index 8) is the offset. TryParse with invariant culture
            // leaves offsetInMs at 0 when the field is not a number, e.g. "a b c d e f g h x j"
            // gives 0.
            Double.TryParse(ntpQuality[8], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out offsetInMs);
            // The quality string is the same ten fields joined with commas, e.g. "a b c" style
            // input "1 2 ... 10" becomes "1,2,...,10".
            StringBuilder sb = new StringBuilder(ntpQuality[0]);
            for (int i = 1; i < ntpQuality.Length; i++)
            {
                sb.Append(",");
                sb.Append(ntpQuality[i]);
            }
            quality = sb.ToString();
        }

        internal void ReadPtpTimeSourceQuality(out double offsetInMs, out string quality)
        {
            offsetInMs = 0.0;
            quality = "";
            string strXmlReadIndicatorAnswer = ExecuteReadControl("GETVALUES", new List<string> { "15" });
            // The answer is expected as Values/PTPQuality; the quality string is five PTP fields
            // plus the raw master offset, comma-joined in that fixed order.
            XElement valuesElement = XDocument.Parse(strXmlReadIndicatorAnswer).XPathSelectElement("Values/PTPQuality");
            string offset = valuesElement.GetElementValue("PTPMasterOffset");
            quality = valuesElement.GetElementValue("PTPGrandmasterID") + ","
                      + valuesElement.GetElementValue("PTPSyncMode") + ","
                      + valuesElement.GetElementValue("PTPTimeScaleFlags") + ","
                      + valuesElement.GetElementValue("PTPUtcOffset") + ","
                      + valuesElement.GetElementValue("PTPUtcOffsetUsed") + ","
                      + offset;

            double dOffset = 0;
            Double.TryParse(offset, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out dOffset);
            // The raw offset is divided by 1,000,000, so 2500000 becomes 2.5; an unparsable offset
            // stays 0 and yields 0.
            offsetInMs = dOffset / 1000000.0;
        }

        internal FbgSpectrum ReadSpectrum(FbgSpectrumType spectrumType, int connectorPosition)
        {
            FbgSpectrum spectrum = new FbgSpectrum();
            string strCommand = "GETFIBERSPECTRUM";
            List<string> xmlParameters = new List<string>();
            xmlParameters.Add(connectorPosition.ToString());
            // The spectrum type is sent as its enum value through EnumExtension.GetValue, not as
            // its name.
            xmlParameters.Add(EnumExtension.GetValue(spectrumType).ToString());
            string strXmlReadIndicatorAnswer = ExecuteReadControl(strCommand, xmlParameters);
            XDocument doc = XDocument.Parse(strXmlReadIndicatorAnswer);
            XElement root = null;
            // Each spectrum type has its own answer element; for a type not listed root stays null
            // and an empty FbgSpectrum is returned.
            switch (spectrumType)
            {
                case FbgSpectrumType.ConnectedSensor:
                    root = doc.XPathSelectElement("Spectrum/Fiber");
                    break;
                case FbgSpectrumType.Etalon:
                    root = doc.XPathSelectElement("Spectrum/Etalon");
                    break;
                case FbgSpectrumType.GasCell:
                    root = doc.XPathSelectElement("Spectrum/GasCell");
                    break;
            }

            if (root != null)
            {
                spectrum.SpectrumType = spectrumType;
                // Start and Delta are parsed with invariant culture, so a decimal point is
                // required regardless of the host locale.
                spectrum.Start = double.Parse(root.GetElementValue("Start"), System.Globalization.CultureInfo.InvariantCulture);
                spectrum.Delta = double.Parse(root.GetElementValue("Delta"), System.Globalization.CultureInfo.InvariantCulture);

                // The amplitude list is split on single spaces and one token fewer than the split
                // yields is parsed, e.g. "1.5 2.5 " splits to three tokens with the last empty,
                // giving two amplitudes.
                String[] resultSplit = root.GetElementValue("Amplitude").Split(' ');
                spectrum.Amplitudes = new double[resultSplit.Length - 1];

                for (int i = 0; i < (resultSplit.Length - 1); i++)
                {
                    spectrum.Amplitudes[i] = double.Parse(resultSplit[i], System.Globalization.CultureInfo.InvariantCulture);
                }
            }

            return spectrum;
        }

        /// <summary>
        /// Asks the device to detect FBG bands on one connector and flattens the bands of every
        /// returned Connector element into one DetectedBands list.
        /// </summary>
        internal FbgBandsDetectionResult AutoDetectFbgBands(QuantumXFbgConnector qxFbgConnector, double threshold, double bandWidth)
        {
            FbgBandsDetectionResult result = new FbgBandsDetectionResult();
            // Threshold and bandwidth are formatted with invariant culture so the device always
            // receives a decimal point.
            string strXmlReadIndicatorAnswer = ExecuteReadControl(
                "AUTODETECTFIBERBANDS",
                new List<string>() { qxFbgConnector.XmlAddressPosition.ToString(), threshold.ToString(System.Globalization.CultureInfo.InvariantCulture), bandWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) });
            XDocument xdoc = XDocument.Parse(strXmlReadIndicatorAnswer);
            if (xdoc != null)
            {
                XElement xAutoDetection = xdoc.XPathSelectElement("AutoDetection");
                // The threshold and bandwidth read back are those in the answer, not the values
                // passed in.
                result.Threshold = double.Parse(xAutoDetection.GetElementValue("Threshold"), System.Globalization.CultureInfo.InvariantCulture);
                result.BandWidth = double.Parse(xAutoDetection.GetElementValue("Bandwidth"), System.Globalization.CultureInfo.InvariantCulture);

                IEnumerable<XElement> xConnectors = xAutoDetection.XPathSelectElements("Connector");
                foreach (XElement xConnector in xConnectors)
                {
                    // Bands are nested as Band/Band under each Connector element.
                    IEnumerable<XElement> xBands = xConnector.XPathSelectElements("Band/Band");
                    foreach (XElement xBand in xBands)
                    {
                        FbgBandDetail band = new FbgBandDetail();
                        band.DetectionRange.WavelengthLow = double.Parse(xBand.GetElementValue("Min"), System.Globalization.CultureInfo.InvariantCulture);
                        band.DetectionRange.WavelengthHigh = double.Parse(xBand.GetElementValue("Max"), System.Globalization.CultureInfo.InvariantCulture);
                        band.ReferenceWavelength = double.Parse(xBand.GetElementValue("Reference"), System.Globalization.CultureInfo.InvariantCulture);
                        band.Amplitude = double.Parse(xBand.GetElementValue("Amplitude"), System.Globalization.CultureInfo.InvariantCulture);
                        // The band position comes from the "address" attribute, parsed with
                        // int.Parse and the current culture.
                        band.PositionIndex = int.Parse(xBand.GetAttributeValue("address"));
                        result.DetectedBands.Add(band);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Appends parsed error entries to the caller's list without clearing it, then sorts the
        /// whole list, including any entries already present.
        /// </summary>
        internal void ReadDeviceErrorStatusList(List<DeviceErrorStatus> deviceErrorStatuses)
        {
            string xmlStatus = FrameworkDllWrapper.ReadDeviceErrorStatusXml(_device.Uuid);
            XDocument xDoc = XDocument.Parse(xmlStatus);

            // Descendants finds Error elements at any depth of the answer.
            IEnumerable<XElement> xeErrors = xDoc.Descendants("Error");
            foreach (XElement xeError in xeErrors)
            {
                ParseErrorStatusElementAndAddToList(xeError, deviceErrorStatuses);
            }

            deviceErrorStatuses.Sort(CompareErrorStatuses);
        }

        internal List<Problem> LoadFactoryDefaults()
        {
            // Resets the device to factory defaults through the DLL; problems are reported under
            // the AdditionalFeature context.
            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.LoadFactoryDefaults(_device.Uuid);
            List<Problem> problems = new List<Problem>();
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.AdditionalFeature);
            return problems;
        }

        /// <summary>
        /// Sets the TEDS usage mode of a connector by writing an XML section built from its first
        /// channel, and rolls the local value back when the write fails or produces no XML.
        /// </summary>
        public List<Problem> SetTedsUsageMode(IQuantumXConnector quantumXConnector, TedsUsageMode tedsUsageMode)
        {
            List<Problem> problems = new List<Problem>();

            TedsUsageMode oldTedsUsageMode = TedsUsageMode.Default;
            string strXPath = _xmlSensorDataManager.GetTedsUsageModeXPath(quantumXConnector);

            Connector connector = quantumXConnector as Connector;
            // If the connector is not a Connector, firstChannel is null and no local state is
            // changed.
            Channel firstChannel = connector?.Channels[0];

            if (firstChannel != null)
            {
                oldTedsUsageMode = firstChannel.TedsUsageMode;
                // The new mode is set on the channel before the XML is generated, because
                // GenerateTedsUsageModeXml builds its content from that channel.
                firstChannel.TedsUsageMode = tedsUsageMode;
            }

            string strXmlAnswer = _xmlSensorDataManager.GenerateTedsUsageModeXml(firstChannel);

            // An empty or whitespace XML result means nothing is written and the old mode is
            // restored with no problem reported.
            if (!string.IsNullOrWhiteSpace(strXmlAnswer))
            {
                List<ParametrizationProblem> parametrizationProblems =
                    FrameworkDllWrapper.WriteXmlSection(_device.Uuid, quantumXConnector.XmlView, strXPath, strXmlAnswer);

                AddToProblemList(problems, parametrizationProblems, ProblemContextType.ConnectorAssignment, quantumXConnector);

                // Only error-level problems trigger the rollback; warnings keep the new mode.
                if (problems.HasError() && firstChannel != null)
                {
                    // restore settings
                    firstChannel.TedsUsageMode = oldTedsUsageMode;
                }
            }
            else
            {
                // restore settings
                if (firstChannel != null)
                {
                    // Restores the previous mode so the local channel stays in step with the
                    // device after nothing was written.
                    firstChannel.TedsUsageMode = oldTedsUsageMode;
                }
            }

            return problems;
        }

        /// <summary>
        /// Reads the raw TEDS block of an analog-in connector; tid and binaryTeds stay null unless
        /// the status check passes and the DLL reports no problems.
        /// </summary>
        internal List<Problem> ReadTedsBinaryDataBlock(QuantumXAnalogInConnector connector, out string tid, out byte[] binaryTeds)
        {
            tid = null;
            binaryTeds = null;

            if (connector == null)
            {
                throw new ArgumentNullException("connector");
            }

            List<Problem> problems = new List<Problem>();
            ChannelTedsStatus tedsStatus = GetTedsStatus(connector.Channels[0] as IQuantumXChannel);
            // A missing or NotValidated status becomes TedsNotSupportedWarning, carrying the
            // status text when there is one.
            if (tedsStatus == null || tedsStatus.Value == TedsValidationValueType.NotValidated)
            {
                // The status of the teds checksum is not available.
                problems.Add(new TedsNotSupportedWarning(_device, connector.Channels[0], SettingType.Device) { OriginalErrorCode = (tedsStatus != null) ? tedsStatus.Value.ToString() : null });
            }
            else if (tedsStatus.Value == TedsValidationValueType.ChecksumIncorrect)
            {
                problems.Add(new TedsNotAvailableWarning(_device, connector.Channels[0], SettingType.Device) { OriginalErrorCode = tedsStatus.Value.ToString()});
            }
            else
            {
                // The capacity of the ID builder and the byte buffer size bound what the DLL may
                // fill; the buffer length is passed as the maximum size.
                StringBuilder tedsId = new StringBuilder(string.Empty, 17);
                byte[] binaryTedsArray = new byte[496];
                UIntPtr binaryTedsSize = UIntPtr.Zero;

                List<ParametrizationProblem> parametrizationProblems =
                    FrameworkDllWrapper.ReadTedsBinaryDataBlock(_device.Uuid, connector.XmlAddressPosition, tedsId, binaryTedsArray, ref binaryTedsSize, new UIntPtr(Convert.ToUInt32(binaryTedsArray.Length)));
                if (parametrizationProblems.Count == 0)
                {
                    tid = tedsId.ToString();
                    // Only the filled bytes are copied out, so binaryTeds has exactly the reported
                    // length, e.g. a reported size of 256 gives a 256-byte array.
                    byte[] temp = new byte[binaryTedsSize.ToUInt32()];
                    Buffer.BlockCopy(binaryTedsArray, 0, temp, 0, (int) binaryTedsSize.ToUInt32());
                    binaryTeds = temp;
                }

                AddToProblemList(problems, parametrizationProblems, ProblemContextType.AdditionalFeature);
            }

            return problems;
        }

        /// <summary>
        /// Writes a TEDS block and ID to an analog-in connector after the same status gate as the
        /// read, then activates TEDS only if the write reported no problems.
        /// </summary>
        internal List<Problem> WriteTedsBinaryDataBlock(QuantumXAnalogInConnector connector, string tid, byte[] data)
        {
            if (connector == null)
            {
                throw new ArgumentNullException("connector");
            }

            List<Problem> problems = new List<Problem>();
            ChannelTedsStatus tedsStatus = GetTedsStatus(connector.Channels[0] as IQuantumXChannel);
            if (tedsStatus == null || tedsStatus.Value == TedsValidationValueType.NotValidated)
            {
                // The status of the teds checksum is not available.
                problems.Add(new TedsNotSupportedWarning(_device, connector.Channels[0], SettingType.Device)
                {
                    OriginalErrorCode = (tedsStatus != null) ? tedsStatus.Value.ToString() : null
                });
            }
            else if (tedsStatus.Value == TedsValidationValueType.ChecksumIncorrect)
            {
                problems.Add(new TedsNotAvailableWarning(_device, connector.Channels[0], SettingType.Device)
                {
                    OriginalErrorCode = tedsStatus.Value.ToString()
                });
            }
            else
            {
                // The ID is passed in a StringBuilder with the same capacity used when reading.
                StringBuilder stringBuilder = new StringBuilder(tid, 17);
                var parametrizationProblem = FrameworkDllWrapper.WriteTedsBinary(_device.Uuid, connector.XmlAddressPosition, stringBuilder, data, new UIntPtr(Convert.ToUInt32(data.Length)));
                if (parametrizationProblem.Count != 0)
                {
                    AddToProblemList(problems, parametrizationProblem, ProblemContextType.AdditionalFeature);
                }
                else
                {
                    // Activation runs only after a problem-free write, so a failed write never
                    // activates the block.
                    parametrizationProblem.Clear();
                    parametrizationProblem = FrameworkDllWrapper.ActivateTeds(_device.Uuid, connector.XmlAddressPosition);
                    if (parametrizationProblem.Count != 0)
                    {
                        AddToProblemList(problems, parametrizationProblem, ProblemContextType.AdditionalFeature);
                    }
                }
            }
            return problems;
        }

        /// <summary>
        /// Activates TEDS on a connector after the status gate; on a missing, NotValidated or
        /// ChecksumIncorrect status only a warning is returned and the DLL is not called.
        /// </summary>
        internal List<Problem> ActivateTeds(QuantumXAnalogInConnector connector)
        {
            if (connector == null)
            {
                throw new ArgumentNullException("connector");
            }

            List<Problem> problems = new List<Problem>();

            ChannelTedsStatus tedsStatus = GetTedsStatus(connector.Channels[0] as IQuantumXChannel);
            if (tedsStatus == null || tedsStatus.Value == TedsValidationValueType.NotValidated)
            {
                // The status of the teds checksum is not available.
                problems.Add(new TedsNotSupportedWarning(_device, connector.Channels[0], SettingType.Device) { OriginalErrorCode = (tedsStatus != null) ? tedsStatus.Value.ToString() : null });
            }
            else if (tedsStatus.Value == TedsValidationValueType.ChecksumIncorrect)
            {
                problems.Add(new TedsNotAvailableWarning(_device, connector.Channels[0], SettingType.Device) { OriginalErrorCode = tedsStatus.Value.ToString() });
            }
            else
            {
                List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.ActivateTeds(_device.Uuid, connector.XmlAddressPosition);
                AddToProblemList(problems, parametrizationProblems, ProblemContextType.AdditionalFeature);
            }

            return problems;
        }

        /// <summary>
        /// Fills the given channel from the first channel of the connector at the same position,
        /// copying name, calibration mode, zero, per-signal settings and the sensor.
        /// </summary>
        internal void ReadAnalogInChannel(IQuantumXConnector connector, QuantumXAnalogInChannel channel, List<Problem> problems)
        {
            if (connector == null) throw new ArgumentNullException("connector");
            if (channel == null) throw new ArgumentNullException("channel");

            try
            {
                // A position of 0 or less cannot be looked up, so a ValueNotSetError is added to
                // the caller's list instead of throwing.
                if (connector.Position > 0)
                {
                    QuantumXAnalogInChannel firstChannel =
                        GetConnector(connector.Position).Channels[0] as QuantumXAnalogInChannel;
                    if (firstChannel == null)
                    {
                        throw new InvalidOperationException("The first channel is not a QuantumXAnalogInChannel.");
                    }

                    channel.Name = firstChannel.Name;
                    channel.OriginOfName = firstChannel.OriginOfName;
                    channel.AutoCalibrationMode = firstChannel.AutoCalibrationMode;
                    channel.Zero = firstChannel.Zero;

                    // copy signal names
                    for (int i = 0; i < channel.Signals.Count; i++)
                    {
                        // Signals are paired by index, so the first channel must have at least as
                        // many signals as the target; each pair must be analog-in signals.
                        QuantumXAnalogInSignal signal = channel.Signals[i] as QuantumXAnalogInSignal;
                        QuantumXAnalogInSignal firstSignal = firstChannel.Signals[i] as QuantumXAnalogInSignal;
                        if (signal == null || firstSignal == null)
                        {
                            throw new InvalidOperationException(string.Format("The signal in position {0} is not a QuantumXAnalogInSignal.", i));
                        }

                        signal.Name = firstSignal.Name;
                        signal.OriginOfName = firstSignal.OriginOfName;
                        signal.SampleRate = firstSignal.SampleRate;
                        signal.SelectedFilter = firstSignal.SelectedFilter;
                    }

                    channel.Sensor = firstChannel.Sensor; // might be null
                }
                else
                {
                    problems.Add(new ValueNotSetError(_device, connector as Connector, SettingType.Channel, "Position", "> 0") { OriginalMessage = "Connector position is missing. The sensor cannot be read." });
                }
            }
            catch (Exception ex)
            {
                Logger.Error(_logContextDevQuXCommunication, ex);
                throw;
            }
        }

        internal void FlashLed(LedFlashMode mode)
        {
            // Address 0 is passed instead of a connector address, and LedFlashMode is cast to
            // LedBlinking by numeric value, so both enums must keep matching values.
            FrameworkDllWrapper.SetLedMode(_device.Uuid, 0, (LedBlinking)mode);
        }

        internal void FlashLed(IQuantumXConnector connector, LedFlashMode mode)
        {
            // Uses the connector's XML address position, the same address used by the TEDS calls.
            FrameworkDllWrapper.SetLedMode(_device.Uuid, connector.XmlAddressPosition, (LedBlinking)mode);
        }

        internal void Reboot()
        {
            FrameworkDllWrapper.RestartSystem(_device.Uuid);
        }

        internal string ReadXmlView(XmlViewType view)
        {
            string xmlView = FrameworkDllWrapper.ReadXmlView(_device.Uuid, view);
            // The debug check avoids formatting and logging large XML when debug logging is off.
            if (Logger.IsDebugEnabled)
            {
                Logger.DebugXml(_logContextDevQuXCommunication, xmlView, string.Format("<< <{0}>...</{0}>", view));
            }
            return xmlView;
        }

        internal string ReadXmlSection(XmlViewType view, string xPath)
        {
            return FrameworkDllWrapper.ReadXmlSection(_device.Uuid, view, xPath);
        }

        internal List<Problem> WriteXmlView(string xmlViewContent, XmlViewType view)
        {
            List<Problem> problems = new List<Problem>();
            // The write happens before logging, so the content is logged even if the device
            // reports problems.
            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlView(_device.Uuid, view, xmlViewContent);
            if (Logger.IsDebugEnabled)
            {
                Logger.DebugXml(_logContextDevQuXCommunication, xmlViewContent, string.Format(">> <{0}>...</{0}>", view));
            }
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.AdditionalFeature);
            return problems;
        }

        /// <summary>
        /// The parameter order here (xPath, content, view) differs from the DLL call, which takes
        /// view before xPath.
        /// </summary>
        internal List<Problem> WriteXmlSection(string xPath,string xmlViewContent, XmlViewType view)
        {
            List<Problem> problems = new List<Problem>();
            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, view, xPath, xmlViewContent);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.AdditionalFeature);
            return problems;
        }

        internal string ReadXsdView(XmlViewType view)
        {
            // Returns the XSD schema for a view and logs it with the same "<<" marker used for XML
            // reads.
            string xmlView = FrameworkDllWrapper.ReadXsdView(_device.Uuid, view);
            if (Logger.IsDebugEnabled)
            {
                Logger.DebugXml(_logContextDevQuXCommunication, xmlView, string.Format("<< <{0}>...</{0}>", view));
            }

            return xmlView;
        }
        #endregion
    }
}
