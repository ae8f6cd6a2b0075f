using System;
using Seldavik.Api.Logging.Factories;
using NLog;

namespace Seldavik.Api.Logging.Logger
{
    /// <summary>
    /// Interface all loggers should have
    /// </summary>
    internal interface ILogger : ILog
    {
        /// <summary>
        /// This method checks if Loupe is currently logging Trace events.
        /// </summary>
        bool IsTraceEnabled { get; }

        /// <summary>
        /// This method checks if Loupe is currently logging Debug events.
        /// </summary>
        /// <remarks>Debug is a less verbose mode than Trace. In many systems you will want this to be enabled by default so it's easy to diagnose field problems
        /// without wasting huge amounts of time trying to track down and reapply debug to live systems.</remarks>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// This method checks if Loupe is currently logging Informational events.
        /// </summary>
        /// <remarks>Informational is a less verbose mode than Debug. In many systems you will want this to be enabled by default so teams more familiar with how the
        /// system works can verify that it's working correctly in field usage.</remarks>
        bool IsInfoEnabled { get; }

        /// <summary>
        /// This method checks if Loupe is currently logging Warning events.
        /// </summary>
        /// <remarks>Warnings are for non-fatal problems. Anything that might be a problem to an engineer needs to be a warning or higher.</remarks>
        bool IsWarnEnabled { get; }

        /// <summary>
        /// This method checks if Loupe is currently logging Error events.
        /// </summary>
        bool IsErrorEnabled { get; }

        /// <summary>
        /// This method records a section of text to the log with potentially rich hierarchical information.
        /// </summary>
        /// <remarks>THIS METHOD IS DEPRECATED! please use the new ILogWriter type instead from a StartSession call</remarks>
        [Obsolete("Obsolete. Please use this.Context")]
        ILogWriter StartLog(string section);

        /// <summary>
        /// key and value are appended as a local session context
        /// </summary>
        /// <param name="key">Key to access later</param>
        /// <param name="value">Content, maybe raw toString or real object. Be aware that an object value will not directly be logged.</param>
        void SetContext(string key, object value);

        /// <summary>
        /// this logger name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// context infos
        /// </summary>
        LogContext Context { get; }

        /// <summary>
        /// Logger calls this method to update its log levels after the config is updated.
        /// </summary>
        /// <remarks>In almost all cases it's just easier to call the method on the LogManager and update ALL loggers at once unless it is known that a limited set of loggers needs a config update.</remarks>
        void UpdateLoglevels();

        /// <summary>
        /// Gets or sets the log level for forwarding to logging instance.
        /// </summary>
        LogLevel OverrideLogLevel { get; }

        /// <summary>
        /// This method records a Database query to the log.
        /// </summary>
        /// <param name="message">string Database query to log</param>
        ///<exception cref="Exception">Caller exception</exception>
        void Database(string message);

        /// <summary>
        /// This method records a Database query to the log.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="message">string Database query to log</param>
        ///<exception cref="Exception">Caller exception</exception>
        void Database(LogContext context, string message);

        /// <summary>
        /// This method records a Database query to the log.
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        ///<exception cref="Exception">Caller exception</exception>
        void Database(Func<string> messageBuilderCallback);

        /// <summary>
        /// This method records a Database query to the log.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        ///<exception cref="Exception">Caller exception</exception>
        void Database(LogContext context, Func<string> messageBuilderCallback);

        /// <summary>
        /// This method records a Database query to the log.
        /// </summary>
        /// <param name="format">string format specifier</param>
        /// <param name="args">format parameters</param>
        ///<exception cref="Exception">Caller exception</exception>
        void DatabaseFormat(string format, params object[] args);

        /// <summary>
        /// This method records a Database query to the log.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="format">string format specifier</param>
        /// <param name="args">format parameters</param>
        ///<exception cref="Exception">Caller exception</exception>
        void DatabaseFormat(LogContext context, string format, params object[] args);
    }
}
