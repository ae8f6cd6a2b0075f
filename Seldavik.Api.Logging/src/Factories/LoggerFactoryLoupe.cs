/*
 * Starts a Loupe session when constructed and ends it in Shutdown, with the settings applied
 * through the Log_Initializing handler. The base class GetLogger caches one LoggerLoupe per name,
 * created through CreateLogger. FileTargetAbsolutePath reports the newest session file in
 * LogManager.LogFolder. Restart does nothing here.
 */
using System.IO;
using System.Linq;
using Gibraltar.Agent;
using Seldavik.Api.Logging.Helper;
using Seldavik.Api.Logging.Logger;


namespace Seldavik.Api.Logging.Factories
{
    /// <summary>
    /// Create loggers using Gibralatar's Loupe logging framework.
    /// </summary>
    internal class LoggerFactoryLoupe : AbstractLoggerFactory
    {
        /// <summary>
        /// Returns the most recently written session file in the log folder.
        /// </summary>
        protected internal override string FileTargetAbsolutePath
        {
            get
            {
                // This is worked out again on every read. It gives an empty string if the folder
                // does not exist or holds no session file.
                return GetAbsolutePathOfFileTarget(LogManager.LogFolder);
            }
        }

        /// <summary>
        /// source identifier for this logger instance
        /// </summary>
        private readonly IMessageSourceProvider _loupeSourceProvider = new LoggerLoupe.LoggerLoupeMessageSourceProvider(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName);

        /// <summary>
        /// Create a new LoggerFactoryLoupe
        /// </summary>
        public LoggerFactoryLoupe()
        {
            // This runs before the handler is attached and before the session starts, so it has
            // finished before StartSession is called.
            LoupeRepositoryConfigUpdater.UpdateLocalRepositoryOptionsFile();

            // The handler is subscribed before StartSession so it is already attached when the
            // agent raises Initializing during startup; subscribing after the start could miss the
            // event and leave Loupe on its defaults.
            Log.Initializing += Log_Initializing;
            // The same source provider instance is passed to EndSession in Shutdown.
            Log.StartSession(_loupeSourceProvider, null);
        }

        /// <summary>
        /// nothing to do in this implementation
        /// </summary>
        internal override void Restart()
        {}

        /// <summary>
        /// Shutdown logging
        /// </summary>
        public override void Shutdown()
        {
            // The handler is removed before the session ends, so a later initialization does not
            // run this instance's settings.
            Log.Initializing -= Log_Initializing;
            Log.EndSession(SessionStatus.Normal, _loupeSourceProvider, null);
        }

        /// <summary>
        /// Create a new logger instance
        /// </summary>
        /// <param name="name">logger name</param>
        /// <returns>new logger instance</returns>
        protected override ILogger CreateLogger(string name)
        {
            // The new logger holds only its name. Caching per name is done by the base class
            // GetLogger.
            return new LoggerLoupe(name);
        }

        /// <summary>
        /// Initialize Loupe with default settings
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">Initi arguments</param>
        private void Log_Initializing(object sender, LogInitializingEventArgs e)
        {
            // general
            e.Configuration.Listener.AutoTraceRegistration = false;
            // Application and unhandled exceptions are captured. The remaining listener event and
            // performance sources below are switched off.
            e.Configuration.Listener.CatchApplicationExceptions = true;
            e.Configuration.Listener.CatchUnhandledExceptions = true;
            e.Configuration.Listener.EnableAssemblyEvents = false;
            e.Configuration.Listener.EnableConsole = false;
            e.Configuration.Listener.EnableAssemblyLoadFailureEvents = false;
            e.Configuration.Listener.EnableDiskPerformance = false;
            e.Configuration.Listener.EnableMemoryPerformance = false;
            e.Configuration.Listener.EnableNetworkPerformance = false;
            e.Configuration.Listener.EnableNetworkEvents = false;
            e.Configuration.Listener.EnablePowerEvents = false;
            e.Configuration.Listener.EnableProcessPerformance = false;
            e.Configuration.Listener.EnableSystemPerformance = false;
            e.Configuration.Listener.EnableUserEvents = false;
            // With this off, closing a trace listener does not end the session; the EndSession
            // call in Shutdown does.
            e.Configuration.Listener.EndSessionOnTraceClose = false;
            e.Configuration.Listener.ReportErrorsToUser = false;

            // publisher
            e.Configuration.Publisher.ForceSynchronous = false;
            e.Configuration.Publisher.ApplicationType = Gibraltar.Agent.ApplicationType.Unknown;
            e.Configuration.Publisher.EnableDebugMode = false;
            // Anonymous mode is on and the application, environment and promotion names are left
            // empty; only the product name comes from LogManager.
            e.Configuration.Publisher.EnableAnonymousMode = true;
            e.Configuration.Publisher.MaxQueueLength = 2000;
            e.Configuration.Publisher.ProductName = LogManager.ProductName;
            e.Configuration.Publisher.ApplicationName = string.Empty;
            e.Configuration.Publisher.ApplicationDescription = string.Empty;
            e.Configuration.Publisher.EnvironmentName = string.Empty;
            e.Configuration.Publisher.PromotionLevelName = string.Empty;

            // session file
            e.Configuration.SessionFile.Enabled = true;
            // This is the same folder that FileTargetAbsolutePath scans for .glf files.
            e.Configuration.SessionFile.Folder = LogManager.LogFolder;
            e.Configuration.SessionFile.AutoFlushInterval = 15;
            e.Configuration.SessionFile.IndexUpdateInterval = 15;
            e.Configuration.SessionFile.MaxFileSize = 100;
            e.Configuration.SessionFile.MaxFileDuration = 0;
            // Pruning removes old session files. It is limited by MaxLocalDiskUsage and by
            // MaxLocalFileAge, and the age limit takes the LogManager.LogArchiveDays value that
            // the NLog factory also uses for MaxArchiveFiles.
            e.Configuration.SessionFile.EnableFilePruning = true;
            e.Configuration.SessionFile.MaxLocalDiskUsage = 1024;
            e.Configuration.SessionFile.MaxLocalFileAge = LogManager.LogArchiveDays;
            e.Configuration.SessionFile.MinimumFreeDisk = 100;
            e.Configuration.SessionFile.ForceSynchronous = false;
            e.Configuration.SessionFile.MaxQueueLength = 2000;
        }

        /// <summary>
        /// get file that was created in the current given folder
        /// </summary>
        /// <param name="logFolder">folder</param>
        /// <returns>filepath of current target</returns>
        private string GetAbsolutePathOfFileTarget(string logFolder)
        {
            // An empty string is the result for any case where no file is found.
            var absFileName = string.Empty;

            // When the folder is missing, GetFiles is never called, so no exception is thrown.
            if (Directory.Exists(logFolder))
            {
                var di = new DirectoryInfo(logFolder);
                // The file written most recently wins. For example, with a.glf last written at
                // 10:00 and b.glf at 10:05, the result is b.glf. Ties keep the order that GetFiles
                // returned.
                var fileInfo = di.GetFiles("*.glf").OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
               
                if (fileInfo != null)
                {
                    absFileName = fileInfo.FullName;
                }
            }
            return absFileName;
        }
    }
}
