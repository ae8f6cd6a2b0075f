#region

using System;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager
    {
        /// <summary>
        ///     Gets the name of the selected connector.
        /// </summary>
        /// <returns>
        ///     The name of the connector of the selected slot.
        /// </returns>
        /// <exception cref="PmxCommunicationException">Sending the message there was an non TCP/IP error.</exception>
        /// <exception cref="TcpCommunicationException">Sending the message there was an error at TCP/IP layer.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Could not parse the answer of the amplifier.</exception>
        internal string GetNameOfSelectedConnector()
        {
            string name = string.Empty;
            // The name is read from the connector currently selected.
            string answerToGetName = SendMessage(CONNECTOR_NAME_QUERY);

            if (!string.IsNullOrEmpty(answerToGetName))
            {
                // Surrounding quotes, spaces and tabs are stripped; a null or empty answer yields
                // an empty string.
                name = answerToGetName.Trim(new[] {'"', ' ', '\t'});
            }
            return name;
        }
    } // public class CommunicationManager
} // namespace Seldavik.Api.Pmx.Core
