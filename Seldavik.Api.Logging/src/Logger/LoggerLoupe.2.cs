using System;
using Gibraltar.Agent;
using Seldavik.Api.Logging.Factories;

namespace Seldavik.Api.Logging.Logger
{
    /// <summary>
    /// Logger using Gibraltar Loupe framework.
    /// </summary>
    internal sealed partial class LoggerLoupe : LoggerBase
    {
        /// <summary>
        /// Create a new log via this wrapper
        /// </summary>
        /// <param name="name">this logger name</param>
        public LoggerLoupe(string name)
        {
            // Loupe has no per-name logger object, so the name is kept here and passed as the
            // category on every Log.Write call.
            Name = name;
        }

        /// <summary>
        /// This method records a Trace message.
        /// </summary>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Trace(object message)
        {
            if (_isActive && _isTraceEnabled)
            {
                // message.ToString() throws NullReferenceException on a null message; the context
                // overloads use ?.ToString() and pass null instead.
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Verbose, LogMessageSeverity.Verbose, message.ToString(), null);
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
                // The context object is passed where Loupe takes a details argument; the exception
                // slot stays null.
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Verbose, LogMessageSeverity.Verbose, message?.ToString(), null, null, context);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Verbose, LogMessageSeverity.Verbose, messageBuilderCallback(), null);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Verbose, LogMessageSeverity.Verbose, messageBuilderCallback(), null, null, context);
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
                // Loupe does the formatting from format and args; the null slots are the details,
                // exception and context arguments.
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Verbose, LogMessageSeverity.Verbose, format, null, null, null, args);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Verbose, LogMessageSeverity.Verbose, format, null, null, context, args);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Debug, LogMessageSeverity.Debug, message.ToString(), null);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Debug, LogMessageSeverity.Debug, message?.ToString(), null, null, context);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Debug, LogMessageSeverity.Debug, messageBuilderCallback(), null);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Debug, LogMessageSeverity.Debug, messageBuilderCallback(), null, null, context);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Debug, LogMessageSeverity.Debug, format, null, null, null, args);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Debug, LogMessageSeverity.Debug, format, null, null, context, args);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in a Debug related context.
        /// </summary>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void DebugXml(string xml, object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                // WriteXmlMessage sends the XML as a separate payload rather than folding it into
                // the text as the NLog logger does.
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Debug, LogMessageSeverity.Debug, message.ToString(), null, null, null, xml);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in a Debug related context.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void DebugXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Debug, LogMessageSeverity.Debug, message?.ToString(), null, null, context, xml);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Information, LogMessageSeverity.Information, message.ToString(), null);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Information, LogMessageSeverity.Information, message?.ToString(), null, null, context);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Information, LogMessageSeverity.Information, messageBuilderCallback(), null);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Information, LogMessageSeverity.Information, messageBuilderCallback(), null, null, context);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Information, LogMessageSeverity.Information, format, null, null, null, args);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Information, LogMessageSeverity.Information, format, null, null, context, args);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an informational context.
        /// </summary>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void InfoXml(string xml, object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Information, LogMessageSeverity.Information, message.ToString(), null, null, null, xml);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an informational context.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void InfoXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Information, LogMessageSeverity.Information, message?.ToString(), null, null, context, xml);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, message.ToString(), null);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, message?.ToString(), null, null, context);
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
                // The exception is turned into Loupe's fault representation with BuildFaultRaw
                // before writing; ex is passed to it as given.
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, message?.ToString(), null, LogSystem.BuildFaultRaw(ex));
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, message?.ToString(), null, LogSystem.BuildFaultRaw(ex), context);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, messageBuilderCallback(), null);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, messageBuilderCallback(), null, LogSystem.BuildFaultRaw(ex));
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, messageBuilderCallback(), null, null, context);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, messageBuilderCallback(), null, LogSystem.BuildFaultRaw(ex), context);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, format, null, null, null, args);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, format, null, null, context, args);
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, format, null, LogSystem.BuildFaultRaw(ex), null, args);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an warning context.
        /// </summary>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnXml(string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, message.ToString(), null, null, null, xml);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an warning context.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, message?.ToString(), null, null, context, xml);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in a warning context.
        /// </summary>
        /// <param name="ex">Exception that was thrown.</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnXml(Exception ex, string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, message.ToString(), null, LogSystem.BuildFaultRaw(ex), null, xml);
            }
        }

        /// <summary>
        /// This method records a log of an exception being used in a warning context.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void WarnXml(LogContext context, Exception ex, string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Warning, LogMessageSeverity.Warning, message?.ToString(), null, LogSystem.BuildFaultRaw(ex), context, xml);
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                // Unlike the NLog logger, Loupe error methods do not flush; the session file is
                // flushed on its AutoFlushInterval.
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, message.ToString(), null);
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(LogContext context, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, message?.ToString(), null, null, context);
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(Exception ex, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, message?.ToString(), null, LogSystem.BuildFaultRaw(ex));
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="message">String message to log.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(LogContext context, Exception ex, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, message?.ToString(), null, LogSystem.BuildFaultRaw(ex), context);
            }
        }

        /// <summary>
        /// This method records an error message
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, messageBuilderCallback(), null);
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(LogContext context, Exception ex, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, messageBuilderCallback(), null, LogSystem.BuildFaultRaw(ex), context);
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(Func<string> messageBuilderCallback, Exception ex)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, messageBuilderCallback(), null, LogSystem.BuildFaultRaw(ex));
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="messageBuilderCallback">Callback method to build the string message.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void Error(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, messageBuilderCallback(), null, null, context);
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorFormat(string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, format, null, null, null, args);
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, format, null, null, context, args);
            }
        }

        /// <summary>
        /// This method records an error message.
        /// </summary>
        /// <param name="ex">Exception to be logged.</param>
        /// <param name="format">String format specifier</param>
        /// <param name="args">format parameters</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorFormat(Exception ex, string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, format, null, LogSystem.BuildFaultRaw(ex), null, args);
            }
        }

        /// <summary>
        /// This method records an error message.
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
                Log.Write(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, format, null, LogSystem.BuildFaultRaw(ex), context, args);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an error context.
        /// </summary>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorXml(string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, message.ToString(), null, null, null, xml);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an error context.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, message?.ToString(), null, null, context, xml);
            }
        }

        /// <summary>
        /// This method records a log for XML objects being used in an error context.
        /// </summary>
        /// <param name="ex">Exception that was thrown.</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorXml(Exception ex, string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, message.ToString(), null, LogSystem.BuildFaultRaw(ex), null, xml);
            }
        }

        /// <summary>
        /// This method records a log of an exception being used in an error context.
        /// </summary>
        /// <param name="context">Context values for the log session</param>
        /// <param name="ex">Exception</param>
        /// <param name="xml">XML content</param>
        /// <param name="message">Additional information being logged.</param>
        /// <exception cref="Exception">Caller exception</exception>
        public override void ErrorXml(LogContext context, Exception ex, string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.WriteXmlMessage(Name, global::Gibraltar.Agent.LogLevel.Error, LogMessageSeverity.Error, message?.ToString(), null, LogSystem.BuildFaultRaw(ex), context, xml);
            }
        }
    }
}
