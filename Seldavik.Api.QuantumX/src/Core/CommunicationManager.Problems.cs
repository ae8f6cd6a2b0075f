/*
 * Turns the parametrization problems a device reported in XML into common Error and Warning
 * objects and appends them to a caller's list. AddToProblemList drives the path. The raw list is
 * deduplicated, known entries are filtered out, and selected codes are raised to errors; then each
 * remaining entry is converted. During conversion, the connector and signal come from the caller
 * when given; otherwise they, and the channel, are recovered by parsing numbers out of the
 * problem's Context path or Value text. The problem context type then chooses which setting a
 * generic problem is attached to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Exceptions;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.QuantumX.Core
{
    internal partial class CommunicationManager
    {
        #region Problem methods

        /// <summary>
        /// Adds problems to the problem list based on the lastXmlProblems XML list.
        /// </summary>
        /// <param name="problems">The list of device problems.</param>
        /// <param name="lastXmlProblems">The list of XML problems.</param>
        /// <param name="problemContext">The problem context.</param>
        /// <param name="connector">The connector.</param>
        /// <param name="signal">The signal.</param>
        private void AddToProblemList(List<Seldavik.Api.Common.Entities.Problems.Problem> problems,
            List<ParametrizationProblem> lastXmlProblems, ProblemContextType problemContext,
            IQuantumXConnector connector = null, IQuantumXSignal signal = null)
        {
            if (problems == null)
            {
                throw new ArgumentNullException("problems");
            }

            if (lastXmlProblems == null)
            {
                throw new ArgumentNullException("lastXmlProblems");
            }

            // has the device returned any errors or warnings on the last setting of signal states?
            if (lastXmlProblems.Count > 0)
            {
                // An empty list is skipped entirely, so nothing is added. The result is reassigned
                // because the first modification step builds a new list, so the caller's list
                // keeps all of its original entries.
                lastXmlProblems = ModifyXmlProblemList(lastXmlProblems);

                List<Seldavik.Api.Common.Entities.Problems.Problem> commonProblemList = ConvertToProblemList(lastXmlProblems, problemContext, connector, signal);
                // Conversion finishes before anything is appended. If it throws for an unknown
                // context type, problems is left exactly as it was.
                problems.AddRange(commonProblemList);
            }
        }

        /// <summary>
        /// Modifies the last XML problem list before conversion into problem list.
        /// </summary>
        /// <param name="lastXmlProblems">The last XML problems.</param>
        /// <returns>The modified last XML problem list.</returns>
        private List<ParametrizationProblem> ModifyXmlProblemList(List<ParametrizationProblem> lastXmlProblems)
        {
            // Type is part of the duplicate key and is only changed afterwards. So two entries
            // that differ only in Type both survive deduplication, even if both end up as Error.
            lastXmlProblems = RemoveDuplicatedProblems(lastXmlProblems);
            lastXmlProblems = RemoveUnwishedProblems(lastXmlProblems);
            lastXmlProblems = ChangeProblemType(lastXmlProblems);
            return lastXmlProblems;
        }

        /// <summary>
        /// Removes duplicated problems.
        /// </summary>
        /// <param name="lastXmlProblems">The last XML problems.</param>
        /// <returns>The last XML problems without duplicated problems.</returns>
        private List<ParametrizationProblem> RemoveDuplicatedProblems(List<ParametrizationProblem> lastXmlProblems)
        {
            // Entries are duplicates when ErrorCode, Type, Context, Value and Text are all equal,
            // because the anonymous key compares member by member. The first entry of each group
            // is kept, and groups keep the order of their first appearance. Example: entries A, B,
            // A2, where A2 equals A in all five members, give A, B.
            return lastXmlProblems.GroupBy(p =>
                 new { p.ErrorCode, p.Type, p.Context, p.Value, p.Text })
                       .Select(y => y.First())
                       .ToList();
        }

        /// <summary>
        /// Removes unwished problems.
        /// </summary>
        /// <param name="lastXmlProblems">The last XML problems.</param>
        /// <returns>The last XML problems without unwished problems.</returns>
        private List<ParametrizationProblem> RemoveUnwishedProblems(List<ParametrizationProblem> lastXmlProblems)
        {
            // Walks from the end so that RemoveAt only shifts entries already visited; a forward
            // loop would skip the entry following each removal. The list is changed in place and
            // also returned.
            for (int counter = lastXmlProblems.Count - 1; counter >= 0; counter--)
            {
                ParametrizationProblem problem = lastXmlProblems[counter];
                Boolean remove = false;
                // Code 1004112 is dropped only when its Context or Value matches one of the listed
                // cases. EndsWith and == compare ordinally and case-sensitively, so a context
                // ending in "sensortype" would not match. Every other code, apart from 119004
                // below, is kept.
                if (problem.ErrorCode == 1004112)
                {
                    if (problem.Context.EndsWith("Sensortype", StringComparison.Ordinal))
                    {
                        remove = true;
                    }
                    else if (problem.Context.EndsWith("Scalingtype", StringComparison.Ordinal))
                    {
                        remove = true;
                    }
                    else if (problem.Value == "SpecialParameters")
                    {
                        remove = true;
                    }
                    else if (problem.Value == "PulsesPerRound" && problem.Context.EndsWith("Counter", StringComparison.Ordinal))
                    {
                        // Both conditions must hold here: PulsesPerRound under a context that does
                        // not end in Counter stays in the list.
                        remove = true;
                    }
                    else if (problem.Value == "Supply")
                    {
                        remove = true;
                    }
                    else if (problem.Value == "PhysUnitUsr")
                    {
                        remove = true;
                    }
                    else if (problem.Value == "FilterType"
                        && problem.Context.EndsWith("AnalogOut", StringComparison.Ordinal))
                    {
                        remove = true;
                    }
                }
                else if (problem.ErrorCode == 119004)
                {
                    // No light source available in aggregation mode
                    remove = true;
                }

                if (remove)
                {
                    lastXmlProblems.RemoveAt(counter);
                }
            }

            return lastXmlProblems;
        }

        /// <summary>
        /// Changes the type of defined problems.
        /// </summary>
        /// <param name="lastXmlProblems">The last XML problems.</param>
        /// <returns>The last XML problems including changed problem types.</returns>
        private List<ParametrizationProblem> ChangeProblemType(List<ParametrizationProblem> lastXmlProblems)
        {
            // Only the listed codes are raised to Error; every other entry keeps the Type the
            // device reported, so a warning with another code stays a warning. The change is made
            // on the entries themselves, and the same list is returned.
            foreach (ParametrizationProblem xmlProblem in lastXmlProblems)
            {
                switch (xmlProblem.ErrorCode)
                {
                    // Error code 119000-119002: no light source available to short circuit
                    case 119000:
                    case 119001:
                    case 119002:
                    {
                        xmlProblem.Type = ParametrizationProblem.ProblemType.Error;
                        break;
                    }
                    // Error code 119005-119006: no light source available to short circuit
                    case 119005:
                    case 119006:
                    {
                        xmlProblem.Type = ParametrizationProblem.ProblemType.Error;
                        break;
                    }
                    // Error code 119015: Fiber direction is set to internal, but no light source is available for saving energy
                    case 119015:
                    {
                        xmlProblem.Type = ParametrizationProblem.ProblemType.Error;
                        break;
                    }
                    // Any other error gets same error type which is defined in firmware
                }
            }

            return lastXmlProblems;
        }

        /// <summary>
        /// Converts the last XML problems into the common problem list.
        /// </summary>
        /// <param name="lastXmlProblems">The last XML problems.</param>
        /// <param name="errorType">The problem error type.</param>
        /// <param name="connector">The connector.</param>
        /// <param name="signal">The signal.</param>
        /// <returns>The common problem list.</returns>
        private List<Seldavik.Api.Common.Entities.Problems.Problem> ConvertToProblemList(List<ParametrizationProblem> lastXmlProblems,
            ProblemContextType errorType, IQuantumXConnector connector = null, IQuantumXSignal signal = null)
        {
            // Produces one common problem per XML entry, in list order. No entry is dropped here;
            // the method either converts all of them or throws.
            List<Seldavik.Api.Common.Entities.Problems.Problem> commonProblems = new List<Seldavik.Api.Common.Entities.Problems.Problem>();

            foreach (ParametrizationProblem xmlProblem in lastXmlProblems)
            {
                Sensor sensor = null;
                Seldavik.Api.Common.Entities.Zero zero = null;
                // A connector passed in by the caller takes precedence over parsing. Because it is
                // cast with as, an object that is not a common Connector yields null rather than
                // falling back to GetConnector. The channel is never passed in: it is always
                // resolved from the problem text on the chosen connector, and a given signal
                // replaces GetSignal the same way.
                Seldavik.Api.Common.Entities.Connectors.Connector commonConnector = connector != null ? connector as Seldavik.Api.Common.Entities.Connectors.Connector : GetConnector(xmlProblem);
                Seldavik.Api.Common.Entities.Channels.Channel commonChannel = commonConnector != null ? GetChannel(commonConnector, xmlProblem) : null;
                Seldavik.Api.Common.Entities.Signals.Signal commonSignal = signal != null ? signal as Seldavik.Api.Common.Entities.Signals.Signal : GetSignal(commonChannel, xmlProblem);

                // Sensor and zero are read from analog-in and FBG channels. A CAN-in channel
                // supplies only a sensor, so zero stays null, and any other channel type leaves
                // both null.
                AnalogInChannel analogInChannel = commonChannel as AnalogInChannel;
                if (analogInChannel != null)
                {
                    sensor = analogInChannel.Sensor;
                    zero = analogInChannel.Zero;
                }
                else
                {
                    FbgChannel fbgChannel = commonChannel as FbgChannel;
                    if (fbgChannel != null)
                    {
                        sensor = fbgChannel.Sensor;
                        zero = fbgChannel.Zero;
                    }
                    else
                    {
                        CanInChannel canInChannel = commonChannel as CanInChannel;
                        if (canInChannel != null)
                        {
                            sensor = canInChannel.Sensor;
                            // When neither the caller nor GetSignal produced a signal for a CAN-in
                            // channel, the first entry of the channel's Signals list is used.
                            if (commonSignal == null)
                            {
                                commonSignal = canInChannel.Signals[0];
                            }
                        }
                    }
                }

                Seldavik.Api.Common.Entities.Problems.Problem problem;
                if (xmlProblem.Type == ParametrizationProblem.ProblemType.Error)
                {
                    // Errors first get a chance at a specific mapping from
                    // MapParameterizationProblem. A non-null result is completed with the XML data
                    // and added, and continue skips the generic construction below.
                    problem = MapParameterizationProblem(xmlProblem, commonConnector, commonChannel, sensor, commonSignal, zero);
                    if (problem != null)
                    {
                        problem = FillXmlProblemData(problem, xmlProblem);
                        commonProblems.Add(problem);
                        continue;
                    }

                    // Without a specific mapping, the context type picks what the generic Error
                    // refers to. SignalAssignment attaches it to the resolved signal, while
                    // ZeroBalanceAssignment attaches it to the channel rather than the zero
                    // object. The object passed may be null when resolution found nothing.
                    switch (errorType)
                    {
                        case ProblemContextType.AdditionalFeature:
                            problem = new Seldavik.Api.Common.Entities.Problems.Error(_device, SettingType.AdditionalFeature);
                            break;
                        case ProblemContextType.ConnectorAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Error(_device, commonConnector, SettingType.ConnectorState);
                            break;
                        case ProblemContextType.ChannelAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Error(_device, commonChannel, SettingType.ChannelState);
                            break;
                        case ProblemContextType.SignalAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Error(_device, commonSignal, SettingType.SignalState);
                            break;
                        case ProblemContextType.SensorAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Error(_device, sensor, SettingType.Sensor);
                            break;
                        case ProblemContextType.ZeroBalanceAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Error(_device, commonChannel, SettingType.Zero);
                            break;
                        default:
                            // An unlisted context type throws, which aborts the conversion of the
                            // whole list, not just this entry.
                            throw new InvalidOperationException(string.Format("Unknown error type {0}", errorType));
                    }
                }
                else // warnings are added to problem list
                {
                    // Every Type other than Error reaches this branch. Warnings never go through
                    // MapParameterizationProblem, so they always get the generic construction,
                    // using the same context-to-setting mapping as errors.
                    switch (errorType)
                    {
                        case ProblemContextType.AdditionalFeature:
                            problem = new Seldavik.Api.Common.Entities.Problems.Warning(_device, SettingType.AdditionalFeature);
                            break;
                        case ProblemContextType.ConnectorAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Warning(_device, commonConnector, SettingType.ConnectorState);
                            break;
                        case ProblemContextType.ChannelAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Warning(_device, commonChannel, SettingType.ChannelState);
                            break;
                        case ProblemContextType.SignalAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Warning(_device, commonSignal, SettingType.SignalState);
                            break;
                        case ProblemContextType.SensorAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Warning(_device, sensor, SettingType.Sensor);
                            break;
                        case ProblemContextType.ZeroBalanceAssignment:
                            problem = new Seldavik.Api.Common.Entities.Problems.Warning(_device, commonChannel, SettingType.Zero);
                            break;
                        default:
                            throw new InvalidOperationException(string.Format("Unknown error type {0}", errorType));
                    }
                }
                problem = FillXmlProblemData(problem, xmlProblem);
                commonProblems.Add(problem);
            }

            return commonProblems;
        }

        /// <summary>
        /// Gets the connector from an XML problem.
        /// </summary>
        /// <param name="xmlProblem">The XML problem.</param>
        /// <returns>The corresponding connector to the problem.</returns>
        private Seldavik.Api.Common.Entities.Connectors.Connector GetConnector(ParametrizationProblem xmlProblem)
        {
            // Tries the Context first, then the Value, and returns at the first match. A Context
            // hit therefore wins even when the Value names a CAN bus.
            if (xmlProblem == null)
            {
                return null;
            }

            int number;
            if (!string.IsNullOrWhiteSpace(xmlProblem.Context))
            {
                // Matches "Connector" followed directly by digits, optionally after spaces, such
                // as "Connector 2", and searches the analog-in, CAN and digital connector types.
                // For Parametrisation/Connector[@address="1"] the text after "Connector" starts
                // with "[", so nothing is parsed and the next check handles it.
                if (ExtractNumberAfterTag(xmlProblem.Context, "Connector", out number))
                {
                    return FindConnector(
                        number,
                        typeof(QuantumXAnalogInConnector),
                        typeof(QuantumXCanConnector),
                        typeof(QuantumXDigitalConnector));
                }

                // Context: Parametrisation/Connector[@address="1"]
                if (ExtractNumberAfterTag(xmlProblem.Context.Replace(" ", ""), "Connector[@address=\"", out number))
                {
                    // Spaces were stripped first, so Connector[@address = "1"] also matches. This
                    // address form is looked up only among analog-out connectors.
                    return FindConnector(number, typeof(QuantumXAnalogOutConnector));
                }
            }
            if (!string.IsNullOrWhiteSpace(xmlProblem.Value))
            {
                // Value: "CAN"
                string text = xmlProblem.Value.Replace(" ", "");
                // With spaces removed, a bare "CAN" or an entry such as "CAN, ..." maps to CAN
                // connector 1. "CAN 1" becomes "CAN1", which matches neither; it is then parsed by
                // the next check on the unmodified value, giving connector 1.
                if (text.Contains("CAN,") || text == "CAN")
                {
                    return FindConnector(1, typeof(QuantumXCanConnector));
                }

                // Value: "CAN 1"
                if (ExtractNumberAfterTag(xmlProblem.Value, "CAN", out number))
                {
                    return FindConnector(number, typeof(QuantumXCanConnector));
                }
            }

            // Null means no connector could be derived. The caller then resolves no channel
            // either, and no signal unless one was given.
            return null;
        }

        /// <summary>
        /// Gets the channel from a problem.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="xmlProblem">The XML problem.</param>
        /// <returns>The corresponding channel to the problem.</returns>
        private Seldavik.Api.Common.Entities.Channels.Channel GetChannel(Seldavik.Api.Common.Entities.Connectors.Connector connector, ParametrizationProblem xmlProblem)
        {
            if (connector == null || xmlProblem == null)
            {
                return null;
            }

            // Only CAN and FBG connectors are searched for a channel number. For any other
            // connector type the problem text is ignored, and the fallback below requests channel
            // 1.
            if (connector is Seldavik.Api.Common.Entities.Connectors.CanConnector || connector is Seldavik.Api.Common.Entities.Connectors.FbgConnector)
            {
                int number;
                if (!string.IsNullOrWhiteSpace(xmlProblem.Context))
                {
                    // Context: Parametrisation/Connector[@address="1"]/Mode/CanBus/Line[@address="1"]/Channel[@address="1"]
                    // Context: Parametrisation/Connector[@address="1"]/Mode/Fiber/Line[@address="1"]/Channel[@address="1"]
                    if (xmlProblem.Context.Contains("/Mode/CanBus") ||
                        xmlProblem.Context.Contains("/Mode/Fiber"))
                    {
                        // The Channel address is read only for contexts under /Mode/CanBus or
                        // /Mode/Fiber. Spaces are stripped so the tag still matches when the
                        // address is written with spaces around the equals sign.
                        if (ExtractNumberAfterTag(xmlProblem.Context.Replace(" ", ""), "Channel[@address=\"", out number))
                        {
                            return FindChannel(connector, number);
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(xmlProblem.Value))
                {
                    // Value: "FBG: LED too bright, receiver index 4"
                    if (xmlProblem.Value.Contains("receiver index") &&
                           ExtractNumberAfterTag(xmlProblem.Value, "receiver index", out number))
                    {
                        // For the Value "FBG: LED too bright, receiver index 4", the text after
                        // the tag is " 4". int.TryParse accepts the leading space, giving channel
                        // 4.
                        return FindChannel(connector, number);
                    }
                }
            }

            // Reached when no number was found in either field, or when the connector is not CAN
            // or FBG.
            return FindChannel(connector, 1);
        }

        /// <summary>
        /// Gets the signal from an XML problem.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="xmlProblem">The XML problem.</param>
        /// <returns>The corresponding signal to the problem.</returns>
        private Seldavik.Api.Common.Entities.Signals.Signal GetSignal(Seldavik.Api.Common.Entities.Channels.Channel channel, ParametrizationProblem xmlProblem)
        {
            if (channel == null || xmlProblem == null)
            {
                return null;
            }

            int number;
            // A Signal address in the Context takes precedence over the Value text; both are
            // searched with spaces removed.
            if (!string.IsNullOrWhiteSpace(xmlProblem.Context) &&
                ExtractNumberAfterTag(xmlProblem.Context.Replace(" ", ""), "Signal[@address=\"", out number))
            {
                return FindSignal(channel, number);
            }
            // For a Value such as "X, signal 2", the stripped text is "X,signal2", and the number
            // after ",signal" selects signal 2. The match is case-sensitive, so ",Signal" is not
            // found.
            if (!string.IsNullOrWhiteSpace(xmlProblem.Value) &&
                ExtractNumberAfterTag(xmlProblem.Value.Replace(" ", ""), ",signal", out number))
            {
                return FindSignal(channel, number);
            }

            // Without a parsed number, signal 1 of the channel is requested.
            return FindSignal(channel, 1);
        }

        /// <summary>
        /// Extracts the number after a tag.
        /// </summary>
        /// <param name="context">The search context.</param>
        /// <param name="tag">The tag.</param>
        /// <param name="number">Extracted number.</param>
        /// <returns>True if extraction was successful, false if tag is not included.</returns>
        private bool ExtractNumberAfterTag(string context, string tag, out int number)
        {
            // number is 0 whenever the method returns false, including after a failed TryParse.
            number = 0;

            if (string.IsNullOrWhiteSpace(context) || string.IsNullOrWhiteSpace(tag))
            {
                return false;
            }

            // Only the first occurrence of the tag is used, compared ordinally and
            // case-sensitively.
            int indexOfTag = context.IndexOf(tag, StringComparison.Ordinal);
            if (indexOfTag < 0)
            {
                return false;
            }

            // skip the found tag itself
            indexOfTag = indexOfTag + tag.Length;
            // Collects the run of spaces and digits directly after the tag. Example:
            // Connector[@address="12"] with tag Connector[@address=" leaves 12"], the run is "12",
            // and 12 is returned. An empty run, a run of only spaces, digits split by a space such
            // as "1 2", or a value too large for int all fail TryParse and return false.
            string rest = new string(context.Substring(indexOfTag).TakeWhile(c => " 1234567890".Contains(c)).ToArray());
            if (int.TryParse(rest, out number))
            {
                return true;
            }

            return false;
        }

        #endregion Problem methods
    }
}
