/*
 * Adapts the program's logger abstraction to the Gibraltar Agent log API. Each override checks the
 * base class's active switch and the enable flag for its level, then hands one entry to the static
 * Log.Write. Trace and Debug both write at Verbose severity, Info at Information, Warn at Warning
 * and Error at Error. Every entry carries the same fixed log-system string and the single message
 * source provider built in the constructor, so the viewer attributes entries to the logger's name
 * rather than to the real call site. Lazy and format overloads build their text only after the
 * check passes, so a disabled level costs no more than two flag tests.
 */
namespace Seldavik.Api.Logging.Logger
{
    using Gibraltar.Agent;
    using System;

    // This class is internal because it leaks Gibraltar (log viewer) IMessageSourceProvider Interface via LoggerLoupe methods.
    internal class LoggerLoupe : LoggerBase
    {
        #region Class Members

        /// <summary>
        /// Passed as the log-system argument on every Write call in this class, so changing it
        /// changes that value on every entry this logger produces.
        /// </summary>
        private const string LOG_SYSTEM = "Gibraltar";

        /// <summary>
        /// Created once per logger in the constructor and reused for every entry. Because it is
        /// readonly, all calls on one instance share it, and each entry reports the logger's name
        /// as its source instead of the calling method.
        /// </summary>
        private readonly LoggerLoupeMessageSourceProvider _messageSourceProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// The name is stored both on the base Name property and as the provider's class name. The
        /// provider keeps the constructor's value even if Name is set again later, so the two can
        /// drift apart.
        /// </summary>
        public LoggerLoupe(string name)
        {
            this.Name = name;
            // A null name is passed through unchanged, and the provider then reports a null class
            // name for every entry.
            _messageSourceProvider = new LoggerLoupeMessageSourceProvider(name);
        }

        #endregion

        #region Logging -> Trace

        /// <summary>
        /// Writes at Verbose only when the logger is active and trace is enabled. A null message
        /// becomes null text rather than the string "null", and any other object is turned into
        /// text through its own ToString.
        /// </summary>
        public override void Trace(object message)
        {
            if (_isActive && _isTraceEnabled)
            {
                // Argument order shared by every call below: severity, log-system name, source
                // provider, an empty string, the exception or null, write mode, details XML or
                // empty, category, message text, an empty string and a trailing null. Queued lets
                // the call return without waiting for the entry to be committed.
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// Same as Trace(object), but the category slot is filled from the context. A null context
        /// gives an empty category, so callers may pass null instead of a context.
        /// </summary>
        public override void Trace(LogContext context, object message)
        {
            if (_isActive && _isTraceEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// The callback runs only after both flags pass, so an expensive message is never built for
        /// a disabled level. A null callback is dereferenced only then: it throws
        /// NullReferenceException on an enabled level and does nothing on a disabled one. Any
        /// exception the callback throws reaches the caller, since nothing here catches it.
        /// </summary>
        public override void Trace(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isTraceEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Combines the lazy callback with the context category. A null context still gives an
        /// empty category, and the callback runs only when trace is enabled.
        /// </summary>
        public override void Trace(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isTraceEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// string.Format runs only when the level is enabled. For example, "{0} of {1}" with args 3
        /// and 5 gives "3 of 5". On an enabled level a null format throws ArgumentNullException,
        /// and "{1}" with a single argument throws FormatException. Both reach the caller.
        /// </summary>
        public override void TraceFormat(string format, params object[] args)
        {
            if (_isActive && _isTraceEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// Format variant that also takes the category from the context, with an empty category
        /// when the context is null.
        /// </summary>
        public override void TraceFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isTraceEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        #endregion

        #region Logging -> Debug

        /// <summary>
        /// Debug writes the same Verbose severity as Trace, so entries from the two levels carry
        /// the same severity in the log. Only the _isDebugEnabled check, rather than
        /// _isTraceEnabled, separates them here.
        /// </summary>
        public override void Debug(object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// The category comes from the context, as in the Trace overloads, and falls back to an
        /// empty string when the context is null.
        /// </summary>
        public override void Debug(LogContext context, object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// The callback is invoked only if debug is enabled, so its cost and any exception it
        /// throws occur only then.
        /// </summary>
        public override void Debug(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isDebugEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Lazy callback plus context category. Null context gives an empty category, and a null
        /// callback fails only on an enabled level.
        /// </summary>
        public override void Debug(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isDebugEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// The message is formatted with string.Format only when debug is enabled. Format errors
        /// surface to the caller only in that case.
        /// </summary>
        public override void DebugFormat(string format, params object[] args)
        {
            if (_isActive && _isDebugEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// Formatted message with the context category. A null context leaves the category empty.
        /// </summary>
        public override void DebugFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isDebugEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// The xml string goes into the details slot that the non-XML overloads leave empty, and it
        /// is passed through exactly as given. The message still follows the null-to-null,
        /// otherwise-ToString rule.
        /// </summary>
        public override void DebugXml(string xml, object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, xml, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// XML details plus the context category. Null context gives an empty category, and null
        /// xml is passed on as null.
        /// </summary>
        public override void DebugXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isDebugEnabled)
            {
                Log.Write(LogMessageSeverity.Verbose, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, xml, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        #endregion

        #region Logging -> Info

        /// <summary>
        /// Same shape as the Trace and Debug families but at Information severity, gated by
        /// _isInfoEnabled and queued.
        /// </summary>
        public override void Info(object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.Write(LogMessageSeverity.Information, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// Context variant. The category is taken from the context, or left empty when the context
        /// is null.
        /// </summary>
        public override void Info(LogContext context, object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.Write(LogMessageSeverity.Information, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// The callback runs only when info is enabled. A null callback throws only on that path.
        /// </summary>
        public override void Info(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.Write(LogMessageSeverity.Information, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Lazy message with context category. Both the null-context and null-callback rules match
        /// the other callback overloads.
        /// </summary>
        public override void Info(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.Write(LogMessageSeverity.Information, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Formatting happens only after the level check passes, so format errors appear only while
        /// info is enabled.
        /// </summary>
        public override void InfoFormat(string format, params object[] args)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.Write(LogMessageSeverity.Information, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// Formatted message with the context category, or an empty category for a null context.
        /// </summary>
        public override void InfoFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.Write(LogMessageSeverity.Information, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// The xml string fills the details slot, and the message fills the text slot as in
        /// Info(object).
        /// </summary>
        public override void InfoXml(string xml, object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.Write(LogMessageSeverity.Information, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, xml, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// XML details, context category and message together, at Information severity.
        /// </summary>
        public override void InfoXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isInfoEnabled)
            {
                Log.Write(LogMessageSeverity.Information, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, xml, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        #endregion

        #region Logging -> Warn

        /// <summary>
        /// Warnings are queued like the lower levels, so this call returns before the entry is
        /// committed.
        /// </summary>
        public override void Warn(object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// Context variant at Warning severity. A null context gives an empty category.
        /// </summary>
        public override void Warn(LogContext context, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// The exception is passed into the exception slot as is, with the message as the entry
        /// text. A null ex makes this call identical to Warn(object).
        /// </summary>
        public override void Warn(Exception ex, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.Queued, string.Empty, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// Unlike the other Warn overloads, this one uses WaitForCommit. The caller therefore waits
        /// for the entry to be committed, as the Error methods do.
        /// </summary>
        public override void Warn(LogContext context, Exception ex, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.WaitForCommit, string.Empty, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// The callback is evaluated only when warn is enabled. The entry is queued and carries no
        /// exception.
        /// </summary>
        public override void Warn(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Parameters come in the order callback, then exception, which is the reverse of
        /// Warn(Exception, object). The exception goes into the exception slot and the callback
        /// result into the text slot.
        /// </summary>
        public override void Warn(Func<string> messageBuilderCallback, Exception ex)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.Queued, string.Empty, string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Lazy message with the context category and no exception, queued.
        /// </summary>
        public override void Warn(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Context, exception and lazy message together. This overload is queued, whereas
        /// Warn(LogContext, Exception, object) waits for commit.
        /// </summary>
        public override void Warn(LogContext context, Exception ex, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Formats only when warn is enabled. A null format or a placeholder beyond args throws to
        /// the caller on that path.
        /// </summary>
        public override void WarnFormat(string format, params object[] args)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// Formatted message with the context category, or an empty category for a null context.
        /// </summary>
        public override void WarnFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, string.Empty, context != null ? context.Category : string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// Formatted message with an attached exception. A null ex gives the same entry as
        /// WarnFormat(string, object[]).
        /// </summary>
        public override void WarnFormat(Exception ex, string format, params object[] args)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.Queued, string.Empty, string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// The xml string goes into the details slot of a Warning entry with no exception attached.
        /// </summary>
        public override void WarnXml(string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, xml, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// XML details with the context category. A null context leaves the category empty.
        /// </summary>
        public override void WarnXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.Queued, xml, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// XML details with an attached exception and an empty category.
        /// </summary>
        public override void WarnXml(Exception ex, string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.Queued, xml, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// Carries every optional piece: context category, exception, XML details and message text.
        /// It is queued like most Warn overloads.
        /// </summary>
        public override void WarnXml(LogContext context, Exception ex, string xml, object message)
        {
            if (_isActive && _isWarnEnabled)
            {
                Log.Write(LogMessageSeverity.Warning, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.Queued, xml, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        #endregion

        #region Logging -> Error

        /// <summary>
        /// Every Error overload uses WaitForCommit rather than Queued, so each call returns only
        /// after the entry is committed. Error calls are therefore slower than the queued levels.
        /// </summary>
        public override void Error(object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.WaitForCommit, string.Empty, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// Context variant. A null context gives an empty category, and the call still waits for
        /// commit.
        /// </summary>
        public override void Error(LogContext context, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.WaitForCommit, string.Empty, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// The exception goes into the exception slot. A null ex makes this identical to
        /// Error(object).
        /// </summary>
        public override void Error(Exception ex, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.WaitForCommit, string.Empty, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// Context, exception and message, written at Error severity and committed before
        /// returning.
        /// </summary>
        public override void Error(LogContext context, Exception ex, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.WaitForCommit, string.Empty, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// The callback runs only when error is enabled. Its result is written synchronously with
        /// no exception.
        /// </summary>
        public override void Error(Func<string> messageBuilderCallback)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.WaitForCommit, string.Empty, string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Callback-then-exception order, mirroring Warn(Func&lt;string&gt;, Exception).
        /// </summary>
        public override void Error(Func<string> messageBuilderCallback, Exception ex)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.WaitForCommit, string.Empty, string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Lazy message with the context category, committed before returning.
        /// </summary>
        public override void Error(LogContext context, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.WaitForCommit, string.Empty, context != null ? context.Category : string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// Context, exception and lazy message together. A null callback throws only when error is
        /// enabled.
        /// </summary>
        public override void Error(LogContext context, Exception ex, Func<string> messageBuilderCallback)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.WaitForCommit, string.Empty, context != null ? context.Category : string.Empty, messageBuilderCallback(), string.Empty, null);
            }
        }

        /// <summary>
        /// string.Format runs only after the check passes. Format errors surface to the caller only
        /// on an enabled level.
        /// </summary>
        public override void ErrorFormat(string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.WaitForCommit, string.Empty, string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// Formatted message with the context category, or an empty category for a null context.
        /// </summary>
        public override void ErrorFormat(LogContext context, string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.WaitForCommit, string.Empty, context != null ? context.Category : string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// Formatted message with an attached exception. A null ex leaves the exception slot empty.
        /// </summary>
        public override void ErrorFormat(Exception ex, string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.WaitForCommit, string.Empty, string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// The only Format overload that takes both a context and an exception. It fills the
        /// category, exception and text slots.
        /// </summary>
        public override void ErrorFormat(LogContext context, Exception ex, string format, params object[] args)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.WaitForCommit, string.Empty, context != null ? context.Category : string.Empty, string.Format(format, args), string.Empty, null);
            }
        }

        /// <summary>
        /// XML details at Error severity with no exception, waiting for commit.
        /// </summary>
        public override void ErrorXml(string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.WaitForCommit, xml, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// XML details with the context category. A null context leaves the category empty.
        /// </summary>
        public override void ErrorXml(LogContext context, string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, null, LogWriteMode.WaitForCommit, xml, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// XML details with an attached exception and an empty category.
        /// </summary>
        public override void ErrorXml(Exception ex, string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.WaitForCommit, xml, string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        /// <summary>
        /// Carries every optional piece at Error severity: category, exception, XML details and
        /// message text.
        /// </summary>
        public override void ErrorXml(LogContext context, Exception ex, string xml, object message)
        {
            if (_isActive && _isErrorEnabled)
            {
                Log.Write(LogMessageSeverity.Error, LOG_SYSTEM, _messageSourceProvider, string.Empty, ex, LogWriteMode.WaitForCommit, xml, context != null ? context.Category : string.Empty, message != null ? message.ToString() : null, string.Empty, null);
            }
        }

        #endregion

        /// <summary>
        /// This is just a minimal implementation of the Gibraltar (log viewer) MessageSourceProvider Interface.
        /// It is necessary to switch off the Gibraltar (log viewer) warning messages
        /// when using the Write method within the logger methods:
        /// Method name would start with "_LogRecords".
        /// </summary>
        /// <example>
        /// Log viewer warning messages:
        /// Category Sample::_LogRecords is missing its description and should have one added.
        /// Category Sample::_LogRecords is missing its category id and should have one added.
        /// </example>
        internal class LoggerLoupeMessageSourceProvider : IMessageSourceProvider
        {
            #region Constructors

            /// <summary>
            /// One provider is built per LoggerLoupe, and its class name comes from that logger's
            /// name.
            /// </summary>
            public LoggerLoupeMessageSourceProvider(string className)
            {
                this.ClassName = className;
            }

            #endregion

            #region IMessageSourceProvider Members

            /// <summary>
            /// Private set keeps this fixed after construction, so every entry from one logger
            /// reports the same class name.
            /// </summary>
            public string ClassName { get; private set; }

            /// <summary>
            /// Always null, so no entry reports a source file.
            /// </summary>
            public string FileName { get { return null; } }

            /// <summary>
            /// Always -1 rather than a real line, so no entry points at a line in the source.
            /// </summary>
            public int LineNumber { get { return -1; } }

            /// <summary>
            /// Always null, so only the class name is left to describe where an entry came from.
            /// </summary>
            public string MethodName { get { return null; } }

            #endregion
        }
    }
}
