/*
 * Installs a default NLog setup in the constructor, but only when NLog has no configuration yet.
 * That setup is a file target named "file" behind an async wrapper named "async", and one rule
 * sends every logger at Trace and above to the wrapper. CreateLogger wraps the NLog logger of a
 * given name in a LoggerNlog. Shutdown flushes and then disables logging, and Restart enables it
 * again. FileTargetAbsolutePath finds the target named "file" in the active configuration and
 * renders its file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Seldavik.Api.Logging.Logger;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using ILogger = Seldavik.Api.Logging.Logger.ILogger;

namespace Seldavik.Api.Logging.Factories
{
    /// <summary>
    /// Create a logger using the NLog system
    /// </summary>
    internal class LoggerFactoryNlog : AbstractLoggerFactory
    {
        /// <summary>
        /// NLog filetarget id
        /// </summary>
        private const string FILE_TARGET_NAME = "file";

        /// <summary>
        /// NLog async wrapper name
        /// </summary>
        private const string ASYNC_WRAPPER_NAME = "async";

        /// <summary>
        /// Returns the default file target of the manager if there is a default one configured.
        /// </summary>
        protected internal override string FileTargetAbsolutePath
        {
            get
            {
                if (NLog.LogManager.Configuration != null && NLog.LogManager.Configuration.AllTargets != null)
                {
                    // The name must match exactly, and the first matching target is used.
                    var fileTarget = NLog.LogManager.Configuration.AllTargets.Where(t => t.Name.Equals(FILE_TARGET_NAME)).FirstOrDefault();

                    // A target named "file" that is not a FileTarget also gives an empty string.
                    if (fileTarget != null && fileTarget is NLog.Targets.FileTarget)
                    {
                        return GetAbsolutePathOfFileTarget((NLog.Targets.FileTarget)fileTarget);
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    // With no active configuration, the result is an empty string.
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Initialize NLog configuration
        /// </summary>
        public LoggerFactoryNlog()
        {
            ConfigureNLog();
        }

        /// <summary>
        /// Re-enable logging
        /// </summary>
        internal override void Restart()
        {
            // NLog counts DisableLogging and EnableLogging calls, so each Shutdown needs one
            // Restart before logging is active again.
            NLog.LogManager.EnableLogging();
        }

        /// <summary>
        /// Shutdown logging
        /// </summary>
        public override void Shutdown()
        {
            // Flushing comes first so events still queued in the async wrapper are written before
            // logging is disabled.
            NLog.LogManager.Flush();
            NLog.LogManager.DisableLogging();
        }

        /// <summary>
        /// Configure file target
        /// </summary>
        private void ConfigureNLog()
        {
            // typical default configuration

            if (NLog.LogManager.Configuration == null)
            {
                // An existing configuration, such as one loaded from a config file, is left
                // untouched. Only an empty setup gets these defaults.
                LoggingConfiguration conf = new LoggingConfiguration();
                var fileTarget = new FileTarget();

                fileTarget.Name = FILE_TARGET_NAME;
                fileTarget.ForceManaged = false;
                // Line breaks in the message are replaced by a space, and the LogContext event
                // property is shown, or "General" when it is empty. An exception goes on a new
                // line with up to 5 inner exceptions, joined by "->".
                fileTarget.Layout = "${longdate} [${threadid}] ${level:uppercase=true} |${event-context:item=LogContext:whenEmpty=General}| ${logger}: ${replace:searchFor=\\r\\n+:replaceWith= :regex=true:inner=${message}} ${onexception:${newline}${exception:format=Type,Message,StackTrace:maxInnerExceptionLevel=5:innerFormat=Type,Message,StackTrace:separator=->}}";
                fileTarget.Header = null;
                fileTarget.Footer = null;
                fileTarget.Encoding = Encoding.UTF8;
                fileTarget.LineEnding = LineEndingMode.CRLF;
                // With one archive per day, LogArchiveDays set to 30 keeps 30 dated archive files.
                fileTarget.MaxArchiveFiles = LogManager.LogArchiveDays;
                fileTarget.ArchiveNumbering = ArchiveNumberingMode.Date;
                fileTarget.ArchiveEvery = FileArchivePeriod.Day;
                fileTarget.ArchiveDateFormat = "yyyy-MM-dd";
                fileTarget.ReplaceFileContentsOnEachWrite = false;
                fileTarget.FileAttributes = Win32FileAttributes.NotContentIndexed;
                // For example, a ProductName of "App" gives App.log inside LogManager.LogFolder.
                fileTarget.FileName = Path.Combine(LogManager.LogFolder, string.Format("{0}.log", LogManager.ProductName));
                fileTarget.DeleteOldFileOnStartup = false;
                fileTarget.EnableFileDelete = true;
                // The log folder is created if it does not exist.
                fileTarget.CreateDirs = true;
                fileTarget.ConcurrentWrites = false;
                fileTarget.OpenFileCacheTimeout = -1;
                fileTarget.OpenFileCacheSize = 5;
                fileTarget.NetworkWrites = false;
                fileTarget.ConcurrentWriteAttemptDelay = 1;
                fileTarget.ConcurrentWriteAttempts = 10;
                fileTarget.BufferSize = 32768;
                fileTarget.AutoFlush = false;
                fileTarget.KeepFileOpen = true;

                //wrap with async logger
                var wtw = new AsyncTargetWrapper(fileTarget);
                wtw.Name = ASYNC_WRAPPER_NAME;
                // Once 2000 events are pending, callers block instead of events being dropped.
                // Batches are written with a 250 ms pause between them.
                wtw.QueueLimit = 2000;
                wtw.TimeToSleepBetweenBatches = 250;
                wtw.OverflowAction = AsyncTargetWrapperOverflowAction.Block;

                // Only the wrapper is added by name; the file target is reached through it.
                conf.AddTarget(ASYNC_WRAPPER_NAME, wtw);

                // register logging rule
                var lrr = new LoggingRule("*", LogLevel.Trace, wtw);
                // "*" matches every logger name, and Trace lets every level through to NLog.
                // Filtering is left to the enabled flags that LoggerNlog checks before each call.
                conf.LoggingRules.Add(lrr);

                // Assigning the configuration makes NLog apply it.
                NLog.LogManager.Configuration = conf;
            }
        }

        /// <summary>
        /// Create a new logger instance
        /// </summary>
        /// <param name="name">logger name</param>
        /// <returns>new logger instance</returns>
        protected override ILogger CreateLogger(string name)
        {
            // NLog returns the same logger for the same name. The base class keeps one wrapper per
            // name.
            var nlog = NLog.LogManager.GetLogger(name);
            return new LoggerNlog(nlog);
        }

        /// <summary>
        /// Get absolute qualified path of target
        /// </summary>
        /// <param name="fileTarget"></param>
        /// <returns></returns>
        private string GetAbsolutePathOfFileTarget(FileTarget fileTarget)
        {
            var absFileName = string.Empty;

            // A null target gives an empty string.
            if (fileTarget != null)
            {
                // The file name is rendered with a timestamp of now, so any time-based parts of
                // the layout resolve to the current file. With the default file name, the result
                // is the LogFolder path plus ProductName.log.
                var logEvent = new LogEventInfo { TimeStamp = DateTime.Now };
                absFileName = fileTarget.FileName.Render(logEvent);
            }

            return absFileName;
        }
    }
}
