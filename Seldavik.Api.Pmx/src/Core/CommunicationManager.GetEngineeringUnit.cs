#region

using Seldavik.Api.Pmx.Enums;
using System;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager
    {
        /// <summary>
        ///     Gets the current engineering unit of the selected connector.
        /// </summary>
        /// <exception cref="PmxCommunicationException">Sending the message there was an non TCP/IP error.</exception>
        /// <exception cref="TcpCommunicationException">Sending the message there was an error at TCP/IP layer.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Could not parse the answer of the amplifier.</exception>
        internal string GetEngineeringUnitOfSelectedConnector()
        {
            string answerToQuery = "";
            int engineeringUnitValue = 0;
            string engineeringUnit = "?";

            try
            {
                // check for binary-Tedsunit
                answerToQuery = SendMessage(ENGINEERING_UNITNUMBER_QUERY);

                // A binary unit is recognised by an exact string match before parsing, because
                // Int32.Parse would throw FormatException on it.
                if (answerToQuery == BINARY_UNIT)
                {
                    engineeringUnit = BINARY_UNIT;
                }
                else
                {
                    // Any other non-numeric answer, including "?", throws here; callers receive
                    // the parse exception rather than a "?" unit.
                    engineeringUnitValue = Int32.Parse(answerToQuery);
                    // This code value means the unit was set as free text on the device, so it can
                    // only be obtained with a second query for the unit string.
                    if (engineeringUnitValue == MEASVALBUFFERSIZE)
                    {
                        // only one way to determine unitstring is string asked before MEASVALBUFFERSIZE (which means string has been set per function "set unitstring" in device)
                        engineeringUnit = SendMessage(ENGINEERING_UNITSTRING_QUERY); //Ask for unit string
                    }
                    else
                    {
                        engineeringUnit = ConvertEngineeringUnitToValue((EngineeringUnit) engineeringUnitValue);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return engineeringUnit;
        }
    } // public class CommunicationManager
} // namespace Seldavik.Api.Pmx.Core
