/*
 * Carries out VistaDB-specific maintenance, clearing the connection pool and packing the database
 * file, for one connection. The constructor extracts the file path from the connection string and
 * derives a log suffix from the file name. The suffix extends the logging category used by every
 * later message. Failures during maintenance are logged and rethrown as SensorDBDataException,
 * while a failed path extraction is only logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.SensorDB.Dal;
using Seldavik.Api.SensorDB.Exceptions;
using VistaDB;
using VistaDB.DDA;

namespace Seldavik.Api.SensorDB.DbSpecific
{
    internal class VistaDbSpecificCommands : ISpecificDbCommand
    {
        string ISpecificDbCommand.LogSuffix
        {
            get
            {
                // Computed lazily, and an empty value means not yet computed. If VistaDbFilePath
                // is null the formatting throws, the catch leaves the suffix empty, and the next
                // read retries.
                if (string.IsNullOrEmpty(_logSuffix))
                {
                    try
                    {
                        // "C:\data\a.vdb5" gives "VistaDB.a_vdb5".
                        _logSuffix = string.Format("VistaDB.{0}", Path.GetFileName(VistaDbFilePath).Replace('.', '_'));
                    }
                    catch
                    {
                    }
                }

                return _logSuffix;
            }
        }

        internal string VistaDbFilePath { get; private set; }

        #region private fields

        private ConnectionInfo _connectionInfo;

        /// <summary>
        /// One logger shared by all instances, named after this type.
        /// </summary>
        private static readonly ILogger _logger = LogManager.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName);
        private readonly LogContext _logContextVistaDbSpecific = new LogContext("Database");

        private string _logSuffix = string.Empty;

        #endregion

        #region constructor

        internal VistaDbSpecificCommands(ConnectionInfo connectionInfo)
        {
            _connectionInfo = connectionInfo;

            // The path is set before anything reads LogSuffix, which depends on it.
            SetDbFilePathFromConnectionString(_connectionInfo.ConnectionString);
        }

        #endregion

        #region ISpecificDbCommand Implementation

        void ISpecificDbCommand.ClearConnectionPool()
        {
            try
            {
                // Clears the pools of all VistaDB connections, not only the ones for this file.
                VistaDB.Provider.VistaDBConnection.ClearAllPools();

                if (_logger.IsInfoEnabled)
                {
                    _logger.Info(_logContextVistaDbSpecific, "Cleared all connections from pool.");
                }
            }
            catch (Exception ex)
            {
                var newEx = new SensorDBDataException("Error clearing connection pool.", ex);
                if (_logger.IsErrorEnabled)
                {
                    _logger.Error(_logContextVistaDbSpecific, newEx, newEx.Message);
                }

                throw newEx;
            }
        }

        void ISpecificDbCommand.ShrinkDatabase()
        {
            // Returns silently when no path was extracted, and returns after logging when the file
            // is absent.
            if (string.IsNullOrEmpty(VistaDbFilePath)) return;
            if (File.Exists(VistaDbFilePath) == false)
            {
                if (_logger.IsErrorEnabled)
                {
                    _logger.InfoFormat(_logContextVistaDbSpecific, "Cannot shrink/pack VistaDB file '{0}', because it does not exist.", VistaDbFilePath);
                }

                return;
            }

            // Pooled connections are cleared first, so that none still refers to the file while it
            // is packed. A failure there is wrapped again by this method's catch.
            try
            {
                ((ISpecificDbCommand)this).ClearConnectionPool();

                IVistaDBDDA dda = VistaDBEngine.Connections.OpenDDA();
                if (_logger.IsTraceEnabled)
                {
                    // The progress callback is attached only when trace logging is on.
                    dda.PackDatabase(VistaDbFilePath, null, true, OnPackInfo);
                }
                else
                {
                    dda.PackDatabase(VistaDbFilePath, null, true, null);
                }

                if (_logger.IsInfoEnabled)
                {
                    _logger.InfoFormat(_logContextVistaDbSpecific, "Shrinked/Packed VistaDB file: {0}", VistaDbFilePath);
                }
            }
            catch (Exception ex)
            {
                var newEx = new SensorDBDataException(string.Format("Error shrinking database file '{0}'", VistaDbFilePath), ex);
                if (_logger.IsErrorEnabled)
                {
                    _logger.Error(_logContextVistaDbSpecific, newEx, newEx.Message);
                }

                throw newEx;
            }
        }

        #endregion

        #region Private methods

        private void OnPackInfo(IVistaDBOperationCallbackStatus operationStatus)
        {
            // Negative progress values are not logged.
            if (operationStatus.Progress < 0) return;
            _logger.TraceFormat(_logContextVistaDbSpecific
                , "Progress: {0}  ->  Performing {1} on {2}: {3}"
                , operationStatus.Progress, operationStatus.Operation, operationStatus.ObjectName, operationStatus.Message);
        }

        #endregion

        private void SetDbFilePathFromConnectionString(string connectionString)
        {
            try
            {
                // Splitting on '=' leaves each key at the end of a piece that still contains the
                // preceding value. For example, "Data Source='a.vdb5';Open Mode=X" splits into
                // "Data Source", "'a.vdb5';Open Mode" and "X". Cutting at the last ';' and
                // trimming quotes then gives "Data Source", "a.vdb5" and "X". The text after the
                // last ';' of each piece is its key, wherever the data source key stands.
                var parts = _connectionInfo.ConnectionString.Split('=');
                var keys = new string[parts.Length];

                for (int i = 0; i < parts.Length; i++)
                {
                    // remove remaining parts from connectionstring
                    var endIndex = parts[i].LastIndexOf(';');
                    // With no ';' the index is -1, so the whole piece becomes the key and no text
                    // is removed.
                    keys[i] = parts[i].Substring(endIndex + 1).Trim();
                    if (endIndex >= 0)
                    {
                        parts[i] = parts[i].Remove(endIndex, parts[i].Length - endIndex);
                    }

                    parts[i] = parts[i].Trim('\'', '\"');
                }

                for (int i = 0; i < parts.Length; i++)
                {
                    // A key needs a following piece, because its value is the next piece.
                    if (string.Equals(keys[i], "data source", StringComparison.InvariantCultureIgnoreCase) && parts.Length > (i + 1))
                    {
                        // A relative data source is resolved against the current working
                        // directory.
                        VistaDbFilePath = Path.GetFullPath(parts[i + 1]);

                        break;
                    }
                }

                if (string.IsNullOrEmpty(((ISpecificDbCommand)this).LogSuffix) == false)
                {
                    // The category becomes "Database.VistaDB.a_vdb5.SpecificCommands" for a file
                    // named a.vdb5.
                    _logContextVistaDbSpecific.Category = string.Format("{0}.{1}.{2}", _logContextVistaDbSpecific.Category, ((ISpecificDbCommand)this).LogSuffix, "SpecificCommands");
                }

                if (_logger.IsWarnEnabled && string.IsNullOrEmpty(VistaDbFilePath))
                {
                    _logger.Warn(_logContextVistaDbSpecific, "Could not extract data source from connection string.");
                }
                if (_logger.IsInfoEnabled && string.IsNullOrEmpty(VistaDbFilePath) == false)
                {
                    _logger.InfoFormat(_logContextVistaDbSpecific, "Successfully extracted data source from ConnectionString:{0}DataSource={1}"
                        , Environment.NewLine, VistaDbFilePath);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged but not rethrown, so construction still succeeds.
                // VistaDbFilePath then stays null, and ShrinkDatabase returns without doing
                // anything.
                if (_logger.IsErrorEnabled)
                {
                    _logger.Error(_logContextVistaDbSpecific, ex, ex.Message);
                }
            }
        }
    }
}
