/*
 * Base for data access classes: it holds a ConnectionInfo and a log category, and turns the stored
 * provider name and connection string into a DbConnection. Derived classes call the protected
 * CreateDbConnection, which uses the VistaDB factory for the name System.Data.VistaDB5 and asks
 * DbProviderFactories for any other name. The connection comes back with its connection string set
 * but not opened.
 */
#region Using

using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Seldavik.Api.Logging;
using VistaDB.Provider;

#endregion

namespace Seldavik.Api.SensorDB.Dal
{
    internal abstract class DataManagerBase
    {
        private readonly ConnectionInfo _connInfo;
        protected string _logDbBaseCategory = String.Empty;

        #region Constructor

        internal DataManagerBase(ConnectionInfo connectionInfo, string logDbBaseCategory)
        {
            _connInfo = connectionInfo;
            _logDbBaseCategory = logDbBaseCategory;
        }
        #endregion

        #region Properties

        protected string TwoLetterISOLanguageName
        {
            get
            {
                if (_connInfo != null)
                {
                    return _connInfo.TwoLetterISOLanguageName;
                }
                return string.Empty;
            }
        }

        protected bool IsVistaDBProviderUsed
        {
            get
            {
                // With no connection info or a blank provider name, callers see a non-VistaDB
                // provider.
                if (_connInfo == null || string.IsNullOrWhiteSpace(_connInfo.ProviderInvariantName))
                {
                    return false;
                }
                // Case-insensitive substring test, so any provider name containing VistaDB counts,
                // not only the exact name matched in CreateDbConnection.
                return _connInfo.ProviderInvariantName.ToUpper().Contains("VISTADB");
            }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// converts int value into enum value
        /// </summary>
        protected T ConvertToEnum<T>(int enumValue)
        {
            // Enum.ToObject does not check that the value is defined, so an undefined number
            // yields an unnamed enum value rather than an error.
            return (T) Enum.ToObject(typeof (T), enumValue);
        }

        protected DbConnection CreateDbConnection()
        {
            // Needs a non-null connection info, since it is read here outside the try block.
            return CreateDbConnection(_connInfo.ConnectionString, _connInfo.ProviderInvariantName);
        }

        #endregion

        #region Private methods

        private DbConnection CreateDbConnection(string connectionString, string providerInvariantName)
        {
            DbProviderFactory providerFactory = null;
            DbConnection connection = null;
            try
            {
                // Case-insensitive exact match; the VistaDB factory is taken directly, so it need
                // not be registered with DbProviderFactories.
                if (providerInvariantName.ToLower().Equals("System.Data.VistaDB5".ToLower()))
                {
                    providerFactory = VistaDBProviderFactory.Instance;
                }
                else
                {
                    providerFactory = DbProviderFactories.GetFactory(providerInvariantName);
                }

                connection = providerFactory.CreateConnection();
                connection.ConnectionString = connectionString;
            }
            catch (Exception exc)
            {
                // Any failure, such as an unregistered provider name, becomes a DataException
                // naming the provider, with the original exception kept as the inner exception.
                throw new DataException(string.Format("Cannot create db connection for provider {0}", providerInvariantName), exc);
            }
            // The caller must open and dispose the connection.
            return connection;
        }
        #endregion
    }
}
