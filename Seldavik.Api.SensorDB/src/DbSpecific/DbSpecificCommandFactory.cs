/*
 * Picks a database-specific command handler from the provider invariant name of the connection.
 * Only "System.Data.VistaDB5", compared case-insensitively, gives a handler.
 */
using System;
using Seldavik.Api.SensorDB.Dal;

namespace Seldavik.Api.SensorDB.DbSpecific
{
    internal static class DbSpecificCommandFactory
    {
        #region internal static methods

        internal static ISpecificDbCommand CreateSpecificCommandHandler(ConnectionInfo connectionInfo)
        {
            ISpecificDbCommand specificDbCommandHandler = null;

            if (string.Equals(connectionInfo.ProviderInvariantName, "System.Data.VistaDB5", StringComparison.InvariantCultureIgnoreCase))
            {
                specificDbCommandHandler = new VistaDbSpecificCommands(connectionInfo);
            }

            // Any other provider returns null, so callers must check for it.
            return specificDbCommandHandler;
        }

        #endregion
    }
}
