using System;

namespace Seldavik.Api.Logging.Enums
{
    /// <summary>
    /// log level severity. Can be concatenated to produce flexible configurations.
    /// </summary>
    /// <example>
    /// concatenating each element's bits forming a new log level threshold "ignore almost everything that is not critical"
    /// LogLevel.Database | LogLevel.Off
    /// </example>
    [Flags]
    public enum LogLevel : int
    {
        /// <summary>
        /// Values are single bits so levels can be combined with |; Off is 0, so a combination with
        /// Off has the same value as the other bits alone.
        /// </summary>
        Off = 0, // "/C" // block log from code
        All = 1, // "check" default level for all compents
        Trace = 2, // "specific checks" highest detailness
        Debug = 4, // "help finding problems"
        Info = 8, // "just to know whats going on"
        Warn = 16, // "take a look on this"
        Error = 32, // "someone has to solve this"
        /// <summary>
        /// Database is a separate bit outside the Trace to Error order, so it has to be added on
        /// its own to be enabled.
        /// </summary>
        Database = 64, // "SQL query logged  (independent, add as needed)"
    }

    /// <summary>
    /// Log type identifier
    /// </summary>
    public enum LoggingFramework
    {
        /// <summary>
        /// Loupe logger
        /// </summary>
        Loupe,

        /// <summary>
        /// NLog logger "http://nlog-project.org/"
        /// </summary>
        NLog
    }
}
