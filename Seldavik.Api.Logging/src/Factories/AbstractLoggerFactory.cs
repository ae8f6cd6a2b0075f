using System.Collections.Generic;
using Seldavik.Api.Logging.Logger;

namespace Seldavik.Api.Logging.Factories
{
    /// <summary>
    /// Common implementation of the logger factories for Loupe and NLog
    /// </summary>
    internal abstract class AbstractLoggerFactory
    {
        /// <summary>
        /// Create a new log via this factory
        /// </summary>
        protected AbstractLoggerFactory()
        {
            // One cache per factory instance, keyed by logger name with the default case-sensitive
            // string comparison.
            _loggers = new Dictionary<string, ILogger>();
        }

        /// <summary>
        /// Access this log via this factory
        /// </summary>
        /// <param name="name">Name of logger</param>
        /// <returns>Logger</returns>
        public ILogger GetLogger(string name)
        {
            // The lookup and any creation run under the lock, so one name never gets two loggers.
            ILogger log;
            lock (_syncLoggers)
            {
                if (_loggers.TryGetValue(name, out log) == false)
                {
                    log = CreateLogger(name);
                    _loggers.Add(name, log);
                    // The added event is raised while the lock is still held, so handlers see
                    // the logger only after it is in the cache.
                    LogManager.RaiseLoggerAddedEventAsync(log);
                }
            }

            return log;
        }

        /// <summary>
        /// Retrieve all loggers used in this process
        /// </summary>
        /// <returns>Dictionary of loggers</returns>
        internal Dictionary<string, ILogger> GetAllLoggers()
        {
            // A copy is returned so callers can walk it without holding the lock or seeing later
            // additions.
            var loggers = new Dictionary<string, ILogger>();

            lock (_syncLoggers)
            {
                foreach (var key in _loggers.Keys)
                {
                    loggers.Add(key, _loggers[key]);
                }
            }
            return loggers;
        }

        /// <summary>
        /// reinitialize log configuration of known loggers
        /// </summary>
        internal void ReconfigureLogLevels()
        {
            lock (_syncLoggers)
            {
                foreach (var name in _loggers.Keys)
                {
                    // Runs under the lock, so no logger can be added halfway through a
                    // reconfiguration.
                    _loggers[name].UpdateLoglevels();
                }
            }
        }

        /// <summary>
        /// Restart how we log
        /// </summary>
        internal abstract void Restart();

        /// <summary>
        /// Shutdown logging and release any associated resources.
        /// </summary>
        public abstract void Shutdown();

        /// <summary>
        /// Creates instances of loggers.
        /// </summary>
        /// <param name="name">the name of the log</param>
        /// <returns>a valid logger instance for logging</returns>
        protected abstract ILogger CreateLogger(string name);

        /// <summary>
        /// Qualified absolute path of the file used as local log for the LogManager
        /// </summary>
        protected internal abstract string FileTargetAbsolutePath { get; }

        /// <summary>
        /// Cache of previously created loggers.
        /// </summary>
        protected readonly Dictionary<string, ILogger> _loggers;

        /// <summary>
        /// lock object for this instance
        /// </summary>
        protected static object _syncLoggers = new object();
    }
}
