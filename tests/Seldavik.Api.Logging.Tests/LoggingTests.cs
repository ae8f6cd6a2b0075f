/*
 * Tests the static LogManager with the NLog and Loupe frameworks. Each scenario runs in a separate
 * application domain through LoggingRun, so every run starts with fresh static state. The runner
 * returns its flags as one space-separated string, and the test compares that string. The log file
 * written to a new temp folder is then read back in the test's own domain.
 */
using System;
using System.IO;
using System.Linq;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Enums;
using Seldavik.Api.Logging.Logger;
using Xunit;

namespace Seldavik.Api.Logging.Tests
{
  /// <summary>
  /// LogManager is static and keeps its factory after Stop, so each run gets an application domain of its own.
  /// </summary>
  public class LoggingRun : MarshalByRefObject
  {
    /// <summary>
    /// Starts logging with Debug, Info, Warn and Error active and writes one line per level. It
    /// returns "IsTraceEnabled IsDebugEnabled registered" and then IsDatabaseLoggingEnabled after
    /// Database is added; the tests expect "False True True True".
    /// </summary>
    public string Run(LoggingFramework framework, string folder)
    {
      LogManager.ProductName = "LoggingTest";
      LogManager.Start(framework, LogLevel.Debug | LogLevel.Info | LogLevel.Warn | LogLevel.Error, folder);
      var logger = LogManager.CreateLogger("Sample");
      var context = new LogContext("Measuring");
      // Trace is not among the active levels, so this line must not appear in the file.
      logger.Trace(context, "trace is off");
      logger.Debug(context, "debug line");
      logger.InfoFormat(context, "info {0}", 42);
      logger.Warn("warn line");
      logger.Error(context, new InvalidOperationException("boom"), "error line");
      var enabled = $"{logger.IsTraceEnabled} {logger.IsDebugEnabled} {LogManager.GetAllLoggers().Any(l => l.Name == "Sample")}";
      LogManager.LogLevelsActive |= LogLevel.Database;
      enabled += $" {LogManager.IsDatabaseLoggingEnabled}";
      // Flush and Stop come before returning, so the file is complete by the time the test reads
      // it.
      LogManager.Flush();
      LogManager.Stop();
      return enabled;
    }

    /// <summary>
    /// Logging was never started, so CreateLogger yields a LoggerEmpty. The expected result is
    /// "False LoggerEmpty  0", where the double space comes from a blank CurrentLogFile.
    /// </summary>
    public string NotStarted()
    {
      var logger = LogManager.CreateLogger("Sample");
      logger.Error("nowhere");
      return $"{LogManager.IsLoggingRunning} {logger.GetType().Name} {LogManager.CurrentLogFile} {LogManager.GetAllLoggers().Count}";
    }
  }

  public class LoggingTests
  {
    private static T InOwnDomain<T>(Func<LoggingRun, T> run)
    {
      // The new domain copies the current domain's setup so it can load this test assembly.
      var domain = AppDomain.CreateDomain("logging", null, AppDomain.CurrentDomain.SetupInformation);
      try
      {
        // LoggingRun derives from MarshalByRefObject, so the returned object is a proxy and each
        // call on it runs inside the new domain.
        var runner = (LoggingRun)domain.CreateInstanceAndUnwrap(typeof(LoggingRun).Assembly.FullName, typeof(LoggingRun).FullName);
        return run(runner);
      }
      finally
      {
        // Unloading the domain drops it and, with it, the LogManager state from that run.
        AppDomain.Unload(domain);
      }
    }

    private static string NewFolder()
    {
      var folder = Path.Combine(Path.GetTempPath(), "seldavik-log-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      return folder;
    }

    [Theory]
    [InlineData(LoggingFramework.NLog, "*.log")]
    [InlineData(LoggingFramework.Loupe, "*.glf")]
    public void WritesEachEnabledLevelWithItsContext(LoggingFramework framework, string pattern)
    {
      var folder = NewFolder();
      Assert.Equal("False True True True", InOwnDomain(r => r.Run(framework, folder)));
      // The folder must contain exactly one file with the framework's extension: .log for NLog,
      // .glf for Loupe.
      var text = File.ReadAllText(Directory.GetFiles(folder, pattern).Single());
      Assert.Contains("debug line", text);
      Assert.Contains("info 42", text);
      Assert.Contains("warn line", text);
      Assert.Contains("error line", text);
      Assert.Contains("Measuring", text);
      Assert.Contains("boom", text);
      Assert.DoesNotContain("trace is off", text);
    }

    [Fact]
    public void LoggersAreEmptyUntilLoggingStarts()
    {
      Assert.Equal("False LoggerEmpty  0", InOwnDomain(r => r.NotStarted()));
    }

    [Fact]
    public void AnUnusableFolderRefusesToStart()
    {
      var file = Path.GetTempFileName();
      // A path beneath an existing file cannot be created as a folder. Start throws
      // ArgumentException, which comes back across the domain boundary.
      Assert.Throws<ArgumentException>(() => InOwnDomain(r => r.Run(LoggingFramework.NLog, Path.Combine(file, "sub"))));
    }
  }
}
