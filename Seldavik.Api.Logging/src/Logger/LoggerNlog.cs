using System;
using Seldavik.Api.Logging.Factories;

namespace Seldavik.Api.Logging.Logger
{
    /// <summary>
    /// Logger using the NLog framework.
    /// </summary>
    internal sealed class LoggerNlog : LoggerBase
    {
        /// <summary>
        /// Our NLog logger
        /// </summary>
        private readonly NLog.Logger _loggerNlog;

        /// <summary>
        /// Key for logging event context
        /// </summary>
        private const string CONTEXT_KEY = "LogContext";

        ///<summary>
        /// Create a new log via this wrapper
        ///</summary>
        ///<param name="loggerNlog">NLog logger</param>
        public LoggerNlog(NLog.Logger loggerNlog)
        {
            // The logger name is copied from the NLog logger so both wrappers report the same name
            // to the factory cache and to log events.
            Name = loggerNlog.Name;

            _loggerNlog = loggerNlog;
        }

        /// <summary>
        /// This method records a Trace message.
        /// </summary>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Trace(object message)
        {
            // Both flags are checked before anything else, so when the logger is inactive or Trace
            // is off, no message is formatted, no callback runs and nothing reaches NLog.
            if (_isActive && _isTraceEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Trace, message);
            }
        }

        /// <summary>
        /// This method records a Trace message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Trace(LogContext context, object message)
        {
            if (_isActive && _isTraceEnabled)
            {
                // LoggerName must be set by hand on a hand-built event; without it the event would
                // lose its logger name in the layout's ${logger} output.
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Trace, LoggerName = _loggerNlog.Name, Message = message?.ToString() };
                // The context is stored under the key that the file layout reads through
                // ${event-context:item=LogContext}; renaming either side makes every line show the
                // whenEmpty text instead.
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a Trace message.
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Trace(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isTraceEnabled)
            {
                // The callback runs only after the level check passes, which is the point of this
                // overload: expensive message building is skipped when Trace is off.
                _loggerNlog.Log(NLog.LogLevel.Trace, messageBuilderCallback());
            }
        }

        /// <summary>
        /// This method records a Trace message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Trace(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isTraceEnabled)
            {
                // The callback is invoked while the event is built, so any exception it throws
                // propagates to the caller and nothing is logged.
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Trace, LoggerName = _loggerNlog.Name, Message = messageBuilderCallback() };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a Trace message.
        /// </summary>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void TraceFormat(string format, params object[] args)
        {
            if (_isActive && _isTraceEnabled)
            {
                // Format and args go to NLog unformatted, so formatting happens inside NLog; the
                // context overloads below format eagerly with string.Format instead.
                _loggerNlog.Log(NLog.LogLevel.Trace, format, args);
            }
        }

        /// <summary>
        /// This method records a Trace message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void TraceFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isTraceEnabled)
            {
                // string.Format throws FormatException here if the placeholders do not match args;
                // the non-context overload leaves that to NLog.
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Trace, LoggerName = _loggerNlog.Name, Message = string.Format(format, args) };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a Debug message.
        /// </summary>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Debug(object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                // A null message is passed straight to NLog here, while the context overloads turn
                // it into a null string with ?.ToString().
                _loggerNlog.Log(NLog.LogLevel.Debug, message);
            }
        }

        /// <summary>
        /// This method records a Debug message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Debug(LogContext context, object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Debug, LoggerName = _loggerNlog.Name, Message = message?.ToString() };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a Debug message.
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Debug(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isDebugEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Debug, messageBuilderCallback());
            }
        }

        /// <summary>
        /// This method records a Debug message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Debug(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isDebugEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Debug, LoggerName = _loggerNlog.Name, Message = messageBuilderCallback() };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a Debug message.
        /// </summary>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void DebugFormat(string format, params object[] args)
        {
            if (_isActive && _isDebugEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Debug, format, args);
            }
        }

        /// <summary>
        /// This method records a Debug message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void DebugFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isDebugEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Debug, LoggerName = _loggerNlog.Name, Message = string.Format(format, args) };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in a Debug related context.
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void DebugXml(string xml, object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                // The XML is appended to the message as plain text, for example message "Request"
                // and xml "<a/>" give "Request: <a/>"; a null message leaves ": <a/>".
                _loggerNlog.Log(NLog.LogLevel.Debug, string.Format("{0}: {1}", message, xml));
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in a Debug related context.
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="context">Context values for the log session</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void DebugXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Debug, LoggerName = _loggerNlog.Name, Message = string.Format("{0}: {1}", message, xml) };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records an informational message.
        /// </summary>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Info(object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Info, message);
            }
        }

        /// <summary>
        /// This method records an informational message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Info(LogContext context, object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Info, LoggerName = _loggerNlog.Name, Message = message?.ToString() };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records an informational message.
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Info(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isInfoEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Info, messageBuilderCallback());
            }
        }

        /// <summary>
        /// This method records an informational message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Info(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isInfoEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Info, LoggerName = _loggerNlog.Name, Message = messageBuilderCallback() };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records an informational message.
        /// </summary>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void InfoFormat(string format, params object[] args)
        {
            if (_isActive && _isInfoEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Info, format, args);
            }
        }

        /// <summary>
        /// This method records an informational message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void InfoFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isInfoEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Info, LoggerName = _loggerNlog.Name, Message = string.Format(format, args) };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an informational context.
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void InfoXml(string xml, object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Info, string.Format("{0}: {1}", message, xml));
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an informational context.
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="context">Context values for the log session</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void InfoXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Info, LoggerName = _loggerNlog.Name, Message = string.Format("{0}: {1}", message, xml) };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Warn(object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Warn, message);
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Warn(LogContext context, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Warn, LoggerName = _loggerNlog.Name, Message = message?.ToString() };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Warn(Exception ex, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                // The exception goes in NLog's exception argument, so the file layout's
                // ${onexception} block prints its type, message and stack trace on the next line.
                _loggerNlog.Log(NLog.LogLevel.Warn, ex, message?.ToString());
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Warn(LogContext context, Exception ex, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                // Exception is set on the event itself so the same ${onexception} rendering
                // applies as in the non-context overloads.
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Warn, LoggerName = _loggerNlog.Name, Message = message?.ToString(), Exception = ex };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Warn(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isWarnEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Warn, messageBuilderCallback());
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Warn(Func<string> messageBuilderCallback, Exception ex)
        {
            if (_isActive && _isWarnEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Warn, ex, messageBuilderCallback());
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Warn(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isWarnEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Warn, LoggerName = _loggerNlog.Name, Message = messageBuilderCallback() };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Warn(LogContext context, Exception ex, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isWarnEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Warn, LoggerName = _loggerNlog.Name, Message = messageBuilderCallback(), Exception = ex };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnFormat(string format, params object[] args)
        {
            if (_isActive && _isWarnEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Warn, format, args);
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isWarnEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Warn, LoggerName = _loggerNlog.Name, Message = string.Format(format, args) };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a warning message.
        /// </summary>
        /// <param name="ex">Exception that was thrown.</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnFormat(Exception ex, string format, params object[] args)
        {
            if (_isActive && _isWarnEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Warn, ex, format, args);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an warning context.
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnXml(string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Warn, string.Format("{0}: {1}", message, xml));
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an warning context.
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="context">Context values for the log session</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Warn, LoggerName = _loggerNlog.Name, Message = string.Format("{0}: {1}", message, xml) };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in a warning context.
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="ex">Exception that was thrown.</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnXml(Exception ex, string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Warn, ex, string.Format("{0}: {1}", message, xml));
            }
        }

        /// <summary>
        /// This method records a log of an exception being used in a warning context.
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnXml(LogContext context, Exception ex, string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Warn, LoggerName = _loggerNlog.Name, Message = string.Format("{0}: {1}", message, xml), Exception = ex };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                // Every Error overload flushes after writing, so error lines reach the file even
                // though the async wrapper batches writes and the file target does not auto-flush.
                _loggerNlog.Log(NLog.LogLevel.Error, message);

                // Flush is global, it drains every NLog target and not just this logger's, and it
                // can slow callers that log many errors.
                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(LogContext context, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Error, LoggerName = _loggerNlog.Name, Message = message?.ToString() };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(Exception ex, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                // The message is passed as an argument to a "{0}" format, so braces inside the
                // message are not read as placeholders.
                _loggerNlog.Log(NLog.LogLevel.Error, ex, "{0}", message);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(LogContext context, Exception ex, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Error, LoggerName = _loggerNlog.Name, Message = message?.ToString(), Exception = ex };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isErrorEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Error, messageBuilderCallback());

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(Func<string> messageBuilderCallback, Exception ex)
        {
            if (_isActive && _isErrorEnabled)
            {
                // This overload sets no context property, so its line shows the layout's whenEmpty
                // text in the context column.
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Error, LoggerName = _loggerNlog.Name, Message = messageBuilderCallback(), Exception = ex };
                _loggerNlog.Log(logEvent);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isErrorEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Error, LoggerName = _loggerNlog.Name, Message = messageBuilderCallback() };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(LogContext context, Exception ex, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isErrorEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Error, LoggerName = _loggerNlog.Name, Message = messageBuilderCallback(), Exception = ex };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorFormat(string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Error, format, args);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Error, LoggerName = _loggerNlog.Name, Message = string.Format(format, args) };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorFormat(Exception ex, string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Error, ex, format, args);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records an error message. (force flush after logging this message)
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorFormat(LogContext context, Exception ex, string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Error, LoggerName = _loggerNlog.Name, Message = string.Format(format, args), Exception = ex };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an error context. (force flush after logging this message)
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorXml(string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Error, string.Format("{0}: {1}", message, xml));

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an error context. (force flush after logging this message)
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="context">Context values for the log session</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Error, LoggerName = _loggerNlog.Name, Message = string.Format("{0}: {1}", message, xml) };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an error context. (force flush after logging this message)
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="ex">Exception that was thrown.</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorXml(Exception ex, string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                _loggerNlog.Log(NLog.LogLevel.Error, ex, string.Format("{0}: {1}", message, xml));

                NLog.LogManager.Flush();
            }
        }

        /// <summary>
        /// This method records a log of an exception being used in an error context. (force flush after logging this message)
        /// </summary>
        /// <remarks>THERE IS NO XML VIEWER INCLUDED WITH NLOG! MOST PEOPLE USE LOUPE IF THEY WANT STUFF LIKE THAT. THIS METHOD IS JUST A WORKAROUND.</remarks>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorXml(LogContext context, Exception ex, string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                var logEvent = new NLog.LogEventInfo { Level = NLog.LogLevel.Error, LoggerName = _loggerNlog.Name, Message = string.Format("{0}: {1}", message, xml), Exception = ex };
                logEvent.Properties[CONTEXT_KEY] = context;

                _loggerNlog.Log(logEvent);

                NLog.LogManager.Flush();
            }
        }
    }
}
