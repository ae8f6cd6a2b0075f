/*
 * No-op logger that LogManager.CreateLogger returns, as a new instance on each call, while logging
 * is not running or no factory exists. Every override has an empty body, so messages, callbacks
 * and format arguments are ignored, while the enabled flags still come from the LoggerBase
 * constructor.
 */
namespace Seldavik.Api.Logging.Logger
{
  using System;

  /// <summary>
  /// Internal, so callers only see it as an ILogger. Because the base constructor reads
  /// LogManager.LogLevelsActive, IsInfoEnabled and the other flags can be true even though nothing
  /// is ever written.
  /// </summary>
  internal class LoggerEmpty : LoggerBase
  {
    #region logging methods

    /// <summary>
    /// Null messages or contexts cause no exception, since no argument is touched.
    /// </summary>
    public override void Trace(object message)
    {
    }

    public override void Trace(LogContext context, object message)
    {
    }

    /// <summary>
    /// The callback is never invoked, so any work or side effects inside it do not happen.
    /// </summary>
    public override void Trace(Func<string> messageBuilderCallback)
    {
    }

    public override void Trace(LogContext context, Func<string> messageBuilderCallback)
    {
    }

    /// <summary>
    /// The format is never applied to args, so mismatched arguments raise no FormatException; this
    /// is also the override the base constructor's IsActive change calls, so that message goes
    /// nowhere.
    /// </summary>
    public override void TraceFormat(string format, params object[] args)
    {
    }

    public override void TraceFormat(LogContext context, string format, params object[] args)
    {
    }

    public override void Debug(object message)
    {
    }

    public override void Debug(LogContext context, object message)
    {
    }

    public override void Debug(Func<string> messageBuilderCallback)
    {
    }

    public override void Debug(LogContext context, Func<string> messageBuilderCallback)
    {
    }

    public override void DebugFormat(string format, params object[] args)
    {
    }

    public override void DebugFormat(LogContext context, string format, params object[] args)
    {
    }

    /// <summary>
    /// The xml text is neither parsed nor checked.
    /// </summary>
    public override void DebugXml(string xml, object message)
    {
    }

    public override void DebugXml(LogContext context, string xml, object message)
    {
    }

    public override void Info(object message)
    {
    }

    public override void Info(LogContext context, object message)
    {
    }

    public override void Info(Func<string> messageBuilderCallback)
    {
    }

    public override void Info(LogContext context, Func<string> messageBuilderCallback)
    {
    }

    public override void InfoFormat(string format, params object[] args)
    {
    }

    public override void InfoFormat(LogContext context, string format, params object[] args)
    {
    }

    public override void InfoXml(string xml, object message)
    {
    }

    public override void InfoXml(LogContext context, string xml, object message)
    {
    }

    public override void Warn(object message)
    {
    }

    public override void Warn(LogContext context, object message)
    {
    }

    /// <summary>
    /// The exception is discarded along with the message.
    /// </summary>
    public override void Warn(Exception ex, object message)
    {
    }

    public override void Warn(LogContext context, Exception ex, object message)
    {
    }

    public override void Warn(Func<string> messageBuilderCallback)
    {
    }

    public override void Warn(Func<string> messageBuilderCallback, Exception ex)
    {
    }

    public override void Warn(LogContext context, Func<string> messageBuilderCallback)
    {
    }

    public override void Warn(LogContext context, Exception ex, Func<string> messageBuilderCallback)
    {
    }

    public override void WarnFormat(string format, params object[] args)
    {
    }

    public override void WarnFormat(LogContext context, string format, params object[] args)
    {
    }

    public override void WarnFormat(Exception ex, string format, params object[] args)
    {
    }

    public override void WarnXml(string xml, object message)
    {
    }

    public override void WarnXml(LogContext context, string xml, object message)
    {
    }

    public override void WarnXml(Exception ex, string xml, object message)
    {
    }

    public override void WarnXml(LogContext context, Exception ex, string xml, object message)
    {
    }

    public override void Error(object message)
    {
    }

    public override void Error(LogContext context, object message)
    {
    }

    public override void Error(Exception ex, object message)
    {
    }

    public override void Error(LogContext context, Exception ex, object message)
    {
    }

    public override void Error(Func<string> messageBuilderCallback)
    {
    }

    public override void Error(Func<string> messageBuilderCallback, Exception ex)
    {
    }

    public override void Error(LogContext context, Func<string> messageBuilderCallback)
    {
    }

    public override void Error(LogContext context, Exception ex, Func<string> messageBuilderCallback)
    {
    }

    /// <summary>
    /// Same empty body as every other override; no overload in this class writes, buffers or
    /// throws.
    /// </summary>
    public override void ErrorFormat(string format, params object[] args)
    {
    }

    public override void ErrorFormat(LogContext context, string format, params object[] args)
    {
    }

    public override void ErrorFormat(Exception ex, string format, params object[] args)
    {
    }

    public override void ErrorFormat(LogContext context, Exception ex, string format, params object[] args)
    {
    }

    public override void ErrorXml(string xml, object message)
    {
    }

    public override void ErrorXml(LogContext context, string xml, object message)
    {
    }

    public override void ErrorXml(Exception ex, string xml, object message)
    {
    }

    /// <summary>
    /// Last override of the abstract set; any abstract method added to LoggerBase needs a matching
    /// empty override here, or this class will no longer compile.
    /// </summary>
    public override void ErrorXml(LogContext context, Exception ex, string xml, object message)
    {
    }

    #endregion
  }
}
