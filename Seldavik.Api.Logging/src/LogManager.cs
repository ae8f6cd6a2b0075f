namespace Seldavik.Api.Logging
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Threading;

  using Enums;
  using Factories;
  using Helper;
  using Logger;

  /// <summary>
  /// The LogManager wrapper class of the underlying 3rd party logging framework. 
  /// Multiple concurrently running instances of this class are supported. However, only worker properties can be changed in this state.
  /// </summary>
  public static class LogManager
  {
    /// <summary>
    /// A LoggerAdded event will be raised each time a new logger class instance is created.
    /// </summary>
    public static event EventHandler<LoggerEventArgs> LoggerAdded;

    /// <summary>
    /// Internal logger of the manager itself; it stays null until Start has run once with a level
    /// other than Off, so every use outside Start checks it first or runs only while logging is
    /// running.
    /// </summary>
    private static ILogger _logger;
    private static readonly LogContext _logContext;
    private static readonly object _syncInstance;
    /// <summary>
    /// Created once by the first Start and never replaced, so a later Start with another framework
    /// keeps the first factory.
    /// </summary>
    private static AbstractLoggerFactory _loggerFactory;
    private static LogLevel _logLevelsActive;
    private static string _logFolder;
    private static string _productName;

    /// <summary>
    /// Is set true when the Start(..) method has been called successfully.
    /// Therefor the logging framework should be ready for logging.
    /// </summary>
    public static bool IsLoggingRunning { get; private set; }

    /// <summary>
    /// Indicates which logging framework is used.
    /// </summary>
    public static LoggingFramework LoggingFramework { get; private set; }

    /// <summary>
    /// Indicates the folder where the logfiles will be stored.
    /// </summary>
    public static string LogFolder
    {
      get
      {
        // The default folder is built lazily and cached, so changing ProductName after the first
        // read no longer changes the folder. Example: product "Foo" gives
        // CommonDocuments\SELDAVIK\Logs\Foo.
        if (string.IsNullOrEmpty(_logFolder))
        {
          _logFolder = Path.Combine(
            Path.Combine(
              Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "SELDAVIK", "Logs"),
              _productName));
        }

        return _logFolder;
      }
    }

    /// <summary>
    /// Indicates the current (absolute path) logfile of the logging framework.
    /// In case no logManager is instantiated an empty string will be returned.
    /// </summary>
    public static string CurrentLogFile
    {
      get
      {
        if (_loggerFactory != null)
        {
          return _loggerFactory.FileTargetAbsolutePath;
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// Configures a flag management for e.g. Off, Info, Warn, Error, Debug, Trace, All, Database. 
    /// The decision whether a log operation will be materialized depends on the underlying loglevel and the appropriate flag.
    /// </summary>
    public static LogLevel LogLevelsActive
    {
      get
      {
        return _logLevelsActive;
      }

      set
      {
        // Assigning the same value does nothing; otherwise the levels are logged before and after
        // the change, and the underlying loggers are reconfigured in between.
        if (_logLevelsActive != value)
        {
          // This runs with the old levels, so the first message is written only if the old set
          // allows Info, Debug or Trace.
          LogCurrentLogLevels();

          _logLevelsActive = value;

          // Database logging counts as enabled only when All is set, or when both Database and
          // Debug are set. Example: Database|Info gives false, while Database|Debug gives true.
          // Start and Stop set the levels through here, so the flag always follows them.
          IsDatabaseLoggingEnabled = (_logLevelsActive & LogLevel.All) == LogLevel.All ||
               ((_logLevelsActive & LogLevel.Database) == LogLevel.Database && (_logLevelsActive & LogLevel.Debug) == LogLevel.Debug
                && _logLevelsActive != LogLevel.Off);

          ReconfiguringLogLevelsOfUnderlyingLogger();

          LogCurrentLogLevels();
        }
      }
    }

    /// <summary>
    /// Configures the number of days logfiles will be stored (default=30). Thereafter logfiles are archived.
    /// </summary>
    public static int LogArchiveDays { get; set; }

    /// <summary>
    /// Configures the product name to be used to generate the logfile name.
    /// If not filled the EntryAssembly name will be used.
    /// If not available because the client process is not the EntryAssembly process either,
    /// the value "Seldavik.Api" will be used as filename.
    /// </summary>
    public static string ProductName
    {
      get
      {
        return _productName;
      }
      set
      {
        // Null, empty or whitespace-only names are rejected, so the name used in the folder and
        // the caption is never blank.
        if (string.IsNullOrWhiteSpace(value))
        {
          throw new ArgumentNullException("ProductName");
        }

        _productName = value;
      }
    }

    /// <summary>
    /// Indicates whether logging in database is enabled, default is disabled.
    /// To change the state please configure the loglevelsActive property accordingly (for details please see <see cref="LogLevelsActive"/> property).
    /// </summary>
    public static bool IsDatabaseLoggingEnabled { get; private set; }

    /// <summary>
    /// ProductName will be assigned to the name of the currently running executable (EntryAssembly).
    /// If not available, the string "Seldavik.Api" will be used.
    /// </summary>
    static LogManager()
    {
      _logContext = new LogContext("LoggingService");
      _syncInstance = new object();

      // Fallback for hosts where GetEntryAssembly returns null, such as a process started from
      // unmanaged code.
      _productName = "Seldavik.Api";

      var entryAssembly = Assembly.GetEntryAssembly();

      if (entryAssembly != null)
      {
        _productName = entryAssembly.GetName().Name;
      }

      LogArchiveDays = 30;
    }

    /// <summary>
    /// Will set the logging framework up, to write logs however without creating a logfile on disk (in case ALL loglevels are OFF).
    /// In case of multiple concurrently running instances of this class only worker properties can be changed in this state.
    /// </summary>
    /// <param name="loggingFramework">
    /// Currently only Loupe (default) and NLog are supported.
    /// </param>
    /// <param name="logLevels">
    /// The loglevels to be used (e.g. ON, ALL - default already excluding TRACE and DEBUG ... only ERROR | WARN | INFO).
    /// </param>
    /// <param name="logFolder">
    /// The folder path where logfiles will be stored.
    /// If no logFolder is selected the default folder will be used.
    /// </param>
    public static void Start(
      LoggingFramework loggingFramework = LoggingFramework.Loupe,
      LogLevel logLevels = LogLevel.Info | LogLevel.Warn | LogLevel.Error,
      string logFolder = "")
    {
      lock (_syncInstance)
      {
        // The framework and levels are stored even when logging already runs or the levels are
        // Off. This is what allows a second Start to change only the worker properties.
        LoggingFramework = loggingFramework;

        LogLevelsActive = logLevels;

        // With Off, or when logging already runs, nothing further happens. No factory or file is
        // created and no start message is written.
        if (!IsLoggingRunning && logLevels != LogLevel.Off)
        {
          if (_loggerFactory == null)
          {
            try
            {
              if (!string.IsNullOrEmpty(logFolder))
              {
                // Creating the folder checks that the path can be used. Any failure, such as bad
                // characters or missing rights, is turned into an ArgumentException.
                Directory.CreateDirectory(logFolder); // logFolder test
              }
            }
            catch (Exception ex)
            {
              throw new ArgumentException("logFolder (" + logFolder + ") is no valid folder", ex);
            }

            // An empty argument clears the cached folder, so the LogFolder getter falls back to
            // the default path.
            _logFolder = logFolder;

            InitiateLoggingFactory(LoggingFramework); // will set _loggerFactory to the instance of the selected logger factory...
          }
          else
          {
            // The factory type does not change here. With a different framework requested, a
            // warning is written and only the levels of the existing factory are reconfigured.
            if ((LoggingFramework == LoggingFramework.NLog && _loggerFactory is LoggerFactoryNlog) ||
                (LoggingFramework == LoggingFramework.Loupe && _loggerFactory is LoggerFactoryLoupe))
            {
              // Trying to configure the underlying logger...                               
              ReconfiguringLogLevelsOfUnderlyingLogger();
            }
            else
            {
              if (_logger != null)
              {
                _logger.Warn("Switching logging framework while running will not update existing logger.");
              }

              ReconfiguringLogLevelsOfUnderlyingLogger();
            }
          }

          // This must be set before CreateLogger, which otherwise would return a LoggerEmpty.
          IsLoggingRunning = true;

          _logger =
            CreateLogger(
              MethodBase.GetCurrentMethod().DeclaringType.FullName);

          _logger.Info(_logContext, CurrentLogFile);
          _logger.InfoFormat(_logContext, ">>> Logging with {0} has started...", LoggingFramework);
        }
      }
    }

    /// <summary>
    /// Will release all underlying logging framework locks (such that logfiles are released) and 
    /// setting the IsLoggingRunning property to false.
    /// </summary>
    public static void Stop()
    {
      lock (_syncInstance)
      {
        // Going to Off first makes the existing loggers reconfigure to no levels before the
        // factory shuts down, and it even happens when logging was never started.
        LogLevelsActive = LogLevel.Off;

        if (IsLoggingRunning)
        {
          // Written before Shutdown, so the stop message can still reach the log file.
          _logger.Info(_logContext, "<<< Stop Logging...");

          // Shutting down the underlying logging framework
          _loggerFactory.Shutdown();

          IsLoggingRunning = false;
        }
      }
    }

    /// <summary>
    /// Creates a new (or returns an existing) logger instance. In case the underlying logging framework has not been initialized (using the Start(..) method),
    /// an empty implementation (LoggerEmpty) of the ILogger interface will be returned that does not perform any logging operations at all.
    /// </summary>
    /// <param name="name">The name to be used with the new logger instance.</param>
    /// <returns>
    /// Either a new logger interface for the underlying framework otherwise an empty ILogger interface to prevent any NullpointerExceptions.
    /// </returns>
    public static ILogger CreateLogger(string name)
    {
      ILogger iLogger;

      // While logging is not running, each call returns a new no-op logger. Such a logger is not
      // tracked and is not upgraded later when Start runs.
      if (IsLoggingRunning && _loggerFactory != null)
      {
        iLogger = _loggerFactory.GetLogger(name);
      }
      else
      {
        // Log Manager not running!
        iLogger = new LoggerEmpty();
      }

      return iLogger;
    }

    /// <summary>
    /// Will flush all pending and buffered messages to disk, depending on the underlying logging framework.
    /// </summary>
    public static void Flush()
    {
      lock (_syncInstance)
      {
        switch (LoggingFramework)
        {
          case LoggingFramework.NLog:
            // Only NLog is flushed explicitly; for Loupe this method does nothing.
            NLog.LogManager.Flush();
            break;
          case LoggingFramework.Loupe:
            break;
          default:
            break;
        }
      }
    }

    /// <summary>
    /// Returns a read-only list of all ILogger instances that has been created for this LogManager using "CreateLogger(name)" method.
    /// </summary>
    /// <returns>A read-only list of all ILogger instances that has been created for this LogManager.</returns>
    public static List<ILogger> GetAllLoggers()
    {
      lock (_syncInstance)
      {
        // An empty list is returned if Start has never created a factory.
        if (_loggerFactory == null)
        {
          return new List<ILogger>();
        }

        return new List<ILogger>(_loggerFactory.GetAllLoggers().Select(l => l.Value));
      }
    }

    internal static void RaiseLoggerAddedEventAsync(ILogger logger)
    {
      EventHandler<LoggerEventArgs> evHandler;

      lock (_syncInstance)
      {
        // A snapshot of the delegate is taken under the lock, so subscribers added or removed
        // afterwards do not affect this round.
        evHandler = LoggerAdded;
      }

      if (evHandler != null)
      {
        foreach (EventHandler<LoggerEventArgs> del in evHandler.GetInvocationList())
        {
          try
          {
            // Each handler runs on its own thread-pool item, so a slow or throwing handler neither
            // blocks the caller nor stops the other handlers. The order of the calls is not
            // guaranteed.
            ThreadPool.QueueUserWorkItem(
              state =>
              {
                try
                {
                  // The sender is the LogManager type rather than an instance, because the class
                  // is static.
                  del(typeof(LogManager), new LoggerEventArgs(logger));
                }
                catch (Exception ex)
                {
                  // If the manager's own logger is still null at this point, this line throws on
                  // the pool thread.
                  _logger.Error(_logContext, ex, ex.Message);
                }
              });
          }
          catch (Exception ex)
          {
            _logger.Error(_logContext, ex, ex.Message);
          }
        }
      }
    }

    private static void InitiateLoggingFactory(LoggingFramework loggingFramework)
    {
      // Any other enum value leaves the factory null, and later Start calls then only reach this
      // branch again.
      switch (loggingFramework)
      {
        case LoggingFramework.Loupe:
          _loggerFactory = new LoggerFactoryLoupe();
          break;

        case LoggingFramework.NLog:
          _loggerFactory = new LoggerFactoryNlog();
          break;
      }
    }

    /// <summary>
    /// Gets all relevant ILoggers of the underlying framework and reconfigures the loglevels.
    /// </summary>
    private static void ReconfiguringLogLevelsOfUnderlyingLogger()
    {
      // This is re-entrant, since the monitor is already held when it is called from Start or
      // Stop.
      lock (_syncInstance)
      {
        // Trying to configure the underlying logger...               
        if (_loggerFactory != null)
        {
          if (_logger != null)
          {
            _logger.Info("Reconfiguring log levels of underlying (existing) logger...");
          }

          _loggerFactory.ReconfigureLogLevels();

          if (_logger != null)
          {
            _logger.Info("Log levels of underlying (existing) logger reconfiguried.");
          }
        }
      }
    }


    /// <summary>
    /// Helperfunction that will log the current loglevels to be used, within the logfile using the internal logger...
    /// </summary>
    private static void LogCurrentLogLevels()
    {
      var showTrace = (LogLevelsActive & LogLevel.Trace) == LogLevel.Trace;
      var showDebug = (LogLevelsActive & LogLevel.Debug) == LogLevel.Debug;
      var showInfo = (LogLevelsActive & LogLevel.Info) == LogLevel.Info;
      var showWarn = (LogLevelsActive & LogLevel.Warn) == LogLevel.Warn;
      var showError = (LogLevelsActive & LogLevel.Error) == LogLevel.Error;

      if (_logger != null)
      {
        var message = string.Format(
          "Current active log levels:" + Environment.NewLine +
          "TRACE={0}" + Environment.NewLine +
          "DEBUG={1}" + Environment.NewLine +
          "INFO={2}" + Environment.NewLine +
          "WARN={3}" + Environment.NewLine +
          "ERROR={4}" + Environment.NewLine +
          "DATABASE={5}",
          showTrace, showDebug, showInfo, showWarn, showError, IsDatabaseLoggingEnabled);

        // The message goes to the most verbose enabled level among Info, Debug and Trace, in that
        // order. If only Warn or Error is set, nothing is written.
        if (showInfo)
        {
          _logger.Info(_logContext, message);
        }
        else
        {
          if (showDebug)
          {
            _logger.Debug(_logContext, message);
          }
          else
          {
            if (showTrace)
            {
              // The message is passed as a format string, so braces inside it are treated as
              // format items.
              _logger.TraceFormat(_logContext, message);
            }
          }
        }
      }
    }
  }
}
