/*
 * Shared base for ILogger implementations: it declares the abstract overload set that each log
 * level must implement and keeps a per-level enabled flag plus an active flag. The level flags are
 * derived from LogManager.LogLevelsActive by UpdateLoglevels, which the constructor calls once.
 * After that they change only when UpdateLoglevels runs again or a setter is used directly. The
 * IsActive setter writes a trace message through the derived TraceFormat whenever its value
 * changes.
 */
namespace Seldavik.Api.Logging.Logger
{
  using System;

  using Enums;

  public abstract class LoggerBase : ILogger
  {
    #region fields

    /// <summary>
    /// The backing fields are protected, so derived types can read or write them without the
    /// property setters; for IsActive, writing the field directly skips the trace message.
    /// </summary>
    protected bool _isActive;
    protected bool _isTraceEnabled;
    protected bool _isDebugEnabled;
    protected bool _isInfoEnabled;
    protected bool _isWarnEnabled;
    protected bool _isErrorEnabled;

    #endregion

    #region logging methods

    /// <summary>
    /// Each level has overloads for a plain message, a LogContext, a Func&lt;string&gt; callback
    /// and a format string. Debug through Error add Xml variants, and Warn and Error add Exception
    /// variants. All of them are abstract, so a derived type must implement every one.
    /// </summary>
    public abstract void Trace(object message);
    public abstract void Trace(LogContext context, object message);
    public abstract void Trace(Func<string> messageBuilderCallback);
    public abstract void Trace(LogContext context, Func<string> messageBuilderCallback);
    public abstract void TraceFormat(string format, params object[] args);
    public abstract void TraceFormat(LogContext context, string format, params object[] args);
    public abstract void Debug(object message);
    public abstract void Debug(LogContext context, object message);
    public abstract void Debug(Func<string> messageBuilderCallback);
    public abstract void Debug(LogContext context, Func<string> messageBuilderCallback);
    public abstract void DebugFormat(string format, params object[] args);
    public abstract void DebugFormat(LogContext context, string format, params object[] args);
    public abstract void DebugXml(string xml, object message);
    public abstract void DebugXml(LogContext context, string xml, object message);
    public abstract void Info(object message);
    public abstract void Info(LogContext context, object message);
    public abstract void Info(Func<string> messageBuilderCallback);
    public abstract void Info(LogContext context, Func<string> messageBuilderCallback);
    public abstract void InfoFormat(string format, params object[] args);
    public abstract void InfoFormat(LogContext context, string format, params object[] args);
    public abstract void InfoXml(string xml, object message);
    public abstract void InfoXml(LogContext context, string xml, object message);
    public abstract void Warn(object message);
    public abstract void Warn(LogContext context, object message);
    public abstract void Warn(Exception ex, object message);
    public abstract void Warn(LogContext context, Exception ex, object message);
    public abstract void Warn(Func<string> messageBuilderCallback);
    public abstract void Warn(Func<string> messageBuilderCallback, Exception ex);
    public abstract void Warn(LogContext context, Func<string> messageBuilderCallback);
    public abstract void Warn(LogContext context, Exception ex, Func<string> messageBuilderCallback);
    public abstract void WarnFormat(string format, params object[] args);
    public abstract void WarnFormat(LogContext context, string format, params object[] args);
    public abstract void WarnFormat(Exception ex, string format, params object[] args);
    public abstract void WarnXml(string xml, object message);
    public abstract void WarnXml(LogContext context, string xml, object message);
    public abstract void WarnXml(Exception ex, string xml, object message);
    public abstract void WarnXml(LogContext context, Exception ex, string xml, object message);
    public abstract void Error(object message);
    public abstract void Error(LogContext context, object message);
    public abstract void Error(Exception ex, object message);
    public abstract void Error(LogContext context, Exception ex, object message);
    public abstract void Error(Func<string> messageBuilderCallback);
    public abstract void Error(Func<string> messageBuilderCallback, Exception ex);
    public abstract void Error(LogContext context, Func<string> messageBuilderCallback);
    public abstract void Error(LogContext context, Exception ex, Func<string> messageBuilderCallback);
    public abstract void ErrorFormat(string format, params object[] args);
    public abstract void ErrorFormat(LogContext context, string format, params object[] args);
    public abstract void ErrorFormat(Exception ex, string format, params object[] args);
    public abstract void ErrorFormat(LogContext context, Exception ex, string format, params object[] args);
    public abstract void ErrorXml(string xml, object message);
    public abstract void ErrorXml(LogContext context, string xml, object message);
    public abstract void ErrorXml(Exception ex, string xml, object message);
    public abstract void ErrorXml(LogContext context, Exception ex, string xml, object message);

    #endregion

    #region public properties

    /// <summary>
    /// Set only by derived types; it is the first argument of the IsActive trace messages.
    /// </summary>
    public string Name { get; protected set; }

    /// <summary>
    /// Indicates whether logging is active or not.
    /// </summary>
    public bool IsActive
    {
      get
      {
        return _isActive;
      }

      set
      {
        // Nothing happens when the value is unchanged, so repeated assignments write no message.
        if (_isActive != value)
        {
          // Enabling sets the flag before tracing and disabling traces before clearing it, so the
          // flag is true while TraceFormat runs in both directions. For example, switching on
          // writes "<Name>: Changed IsActive from False to True."
          if (value)
          {
            _isActive = value;

            TraceFormat("{0}: Changed {1} from {2} to {3}.", Name, "IsActive", !value, value);
          }
          else
          {
            TraceFormat("{0}: Changing {1} from {2} to {3}...", Name, "IsActive", !value, value);

            _isActive = value;
          }
        }
      }
    }

    /// <summary>
    /// These level setters only store the value; they do not touch LogManager, and the next
    /// UpdateLoglevels call overwrites whatever was set here.
    /// </summary>
    public bool IsTraceEnabled
    {
      get
      {
        return _isTraceEnabled;
      }

      set
      {
        _isTraceEnabled = value;
      }
    }

    public bool IsDebugEnabled
    {
      get
      {
        return _isDebugEnabled;
      }

      set
      {
        _isDebugEnabled = value;
      }
    }

    public bool IsInfoEnabled
    {
      get
      {
        return _isInfoEnabled;
      }

      set
      {
        _isInfoEnabled = value;
      }
    }

    public bool IsWarnEnabled
    {
      get
      {
        return _isWarnEnabled;
      }

      set
      {
        _isWarnEnabled = value;
      }
    }

    public bool IsErrorEnabled
    {
      get
      {
        return _isErrorEnabled;
      }

      set
      {
        _isErrorEnabled = value;
      }
    }

    #endregion

    public LoggerBase()
    {
      // _isActive starts as false, so this assignment takes the change branch and calls the
      // derived TraceFormat before the derived constructor body has run.
      IsActive = true;

      // Uses the levels current at construction; later LogManager changes reach this instance only
      // if UpdateLoglevels is called again.
      UpdateLoglevels();
    }

    /// <summary>
    /// Recomputes all five flags from LogManager.LogLevelsActive. For example, Info|Warn|Error
    /// gives Info, Warn and Error true and Trace and Debug false.
    /// </summary>
    public void UpdateLoglevels()
    {
      // When every bit of All is present, all five flags turn on regardless of the individual
      // bits.
      if ((LogManager.LogLevelsActive & LogLevel.All) == LogLevel.All)
      {
        IsTraceEnabled = true;
        IsDebugEnabled = true;
        IsInfoEnabled = true;
        IsWarnEnabled = true;
        IsErrorEnabled = true;
      }
      else
      {
        IsTraceEnabled = (LogManager.LogLevelsActive & LogLevel.Trace) == LogLevel.Trace;
        IsDebugEnabled = (LogManager.LogLevelsActive & LogLevel.Debug) == LogLevel.Debug;
        IsInfoEnabled = (LogManager.LogLevelsActive & LogLevel.Info) == LogLevel.Info;
        IsWarnEnabled = (LogManager.LogLevelsActive & LogLevel.Warn) == LogLevel.Warn;
        IsErrorEnabled = (LogManager.LogLevelsActive & LogLevel.Error) == LogLevel.Error;
      }

      // Checked last, so when the levels equal Off every flag ends up false, whatever the branches
      // above set.
      if (LogManager.LogLevelsActive == LogLevel.Off)
      {
        IsTraceEnabled = false;
        IsDebugEnabled = false;
        IsInfoEnabled = false;
        IsWarnEnabled = false;
        IsErrorEnabled = false;
      }
    }
  }
}
