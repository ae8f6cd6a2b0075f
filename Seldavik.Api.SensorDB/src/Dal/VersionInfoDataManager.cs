/*
 * Reads and replaces the version record in the Version table. GetVersionInfo reads one row into a
 * VersionInfo. SaveVersion deletes every row and inserts the given one inside a transaction, so a
 * successful save leaves that row as the table's content. Both methods open a fresh connection per
 * call and rethrow failures as DataException. They log the command text at debug level, and
 * failures at error level, only when database logging is enabled.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.SensorDB.Dal.Utils;
using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.SensorDB.Dal
{
    internal class VersionInfoDataManager : DataManagerBase
    {
        /// <summary>
        /// One logger, named after this class's full type name through reflection, shared by all
        /// instances.
        /// </summary>
        private static readonly ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);
        private readonly LogContext _logContextVersionInfo;

        #region Constructors

        internal VersionInfoDataManager(ConnectionInfo connectionInfo, string logCategory)
            : base(connectionInfo, logCategory)
        {
            // Entries are logged under the base class's _logDbBaseCategory plus a ".VersionInfo"
            // suffix; the base constructor has set that field by the time this body runs.
            _logContextVersionInfo = new LogContext(string.Format("{0}.VersionInfo", _logDbBaseCategory));
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns an empty VersionInfo, not null, when the table has no rows; a DBNull
        /// IsSeldavikDb makes the bool cast throw, which surfaces as a DataException.
        /// </summary>
        internal VersionInfo GetVersionInfo()
        {
            var versionInfo = new VersionInfo();

            DbConnection conn = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // TOP 1 limits the read to one row, matching SaveVersion, which leaves only
                    // the row it inserts.
                    cmd.CommandText = "SELECT TOP 1 VersionID, Description, IsSeldavikDb FROM Version";

                    // The debug string is built only when database logging is on, so the text
                    // replacement is skipped otherwise.
                    if (LogManager.IsDatabaseLoggingEnabled)
                    {
                        _logger.Debug(_logContextVersionInfo, cmd.GetDebugCommandString());
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            versionInfo.VersionNumber = (string)reader["VersionID"].ToNullIfDBNull();
                            versionInfo.Description = (string)reader["Description"].ToNullIfDBNull();
                            versionInfo.IsSeldavikDb = (bool)reader["IsSeldavikDb"];
                        }
                        reader.Close();
                    }
                }

                return versionInfo;               
            }
            catch (Exception ex)
            {
                string errorMessage = "Error reading version data.";
                if (LogManager.IsDatabaseLoggingEnabled)
                {
                    // The original exception is logged here before being wrapped in the
                    // DataException.
                    _logger.ErrorFormat(_logContextVersionInfo, ex, errorMessage);
                }

                throw new DataException(errorMessage, ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        internal void SaveVersion(VersionInfo versionInfo)
        {
            // A null argument is rejected before any connection is opened, and is logged first
            // when database logging is enabled.
            if (versionInfo == null)
            {
                var argumentNullException = new ArgumentNullException("versionInfo");
                if (LogManager.IsDatabaseLoggingEnabled)
                {
                    _logger.Error(_logContextVersionInfo, argumentNullException, argumentNullException.Message);
                }
                throw new ArgumentNullException("versionInfo");
            }

            DbConnection conn = null;
            DbTransaction trans = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();

                // Delete and insert run in one transaction, so a failing insert rolls back the
                // delete and the previous version row survives.
                trans = conn.BeginTransaction();

                using (var cmd = conn.CreateCommand())
                {
                    // The command must be enlisted explicitly; ADO.NET providers such as SqlClient
                    // reject a command that runs on a connection with a pending transaction unless
                    // its Transaction is set.
                    cmd.Transaction = trans;

                    var cmdText = new StringBuilder();
                    // Both statements go to the server as one batch, separated by ';'.
                    cmdText.Append("DELETE FROM Version; ");
                    // IsSeldavikDb is written from versionInfo so the new row keeps the flag.
                    cmdText.Append("INSERT INTO Version (VersionID, Description, IsSeldavikDb) ");
                    cmdText.Append("             VALUES (@VERSIONID, @DESCRIPTION, @ISSELDAVIKDB) ");
                    cmd.CommandText = cmdText.ToString();
                    cmd.AddParameter("@VERSIONID", DbType.String, versionInfo.VersionNumber);
                    cmd.AddParameter("@DESCRIPTION", DbType.String, versionInfo.Description);
                    cmd.AddParameter("@ISSELDAVIKDB", DbType.Boolean, versionInfo.IsSeldavikDb);

                    if (LogManager.IsDatabaseLoggingEnabled)
                    {
                        _logger.Debug(_logContextVersionInfo, cmd.GetDebugCommandString());
                    }

                    cmd.ExecuteNonQuery();
                }

                trans.Commit();
            }
            catch (Exception ex)
            {
                if (trans != null)
                {                    
                    // The rollback runs before logging and wrapping, so nothing is left pending on
                    // the connection.
                    trans.Rollback();
                }
                string errorMessage = "Error saving version info";
                if (LogManager.IsDatabaseLoggingEnabled)
                {
                    _logger.Error(_logContextVersionInfo, ex, errorMessage);
                }
                throw new DataException(errorMessage, ex);
            }
            finally
            {
                // The transaction is disposed before the connection it belongs to is closed.
                if (trans != null)
                {
                    trans.Dispose();
                }
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        #endregion
    }
}
