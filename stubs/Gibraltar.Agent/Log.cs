// Stand-in for the Loupe logging agent (Gibraltar.Agent), which no registry serves. It holds only
// the members Seldavik.Api.Logging calls and writes each message as one text line to a local
// session file (*.glf) in the configured session folder.
using System;
using System.IO;

namespace Gibraltar.Agent
{
    /// <summary>Where a message comes from.</summary>
    public interface IMessageSourceProvider
    {
        string ClassName { get; }
        string FileName { get; }
        int LineNumber { get; }
        string MethodName { get; }
    }

    public enum LogMessageSeverity { Verbose, Information, Warning, Error }

    public enum LogWriteMode { Queued, WaitForCommit }

    public enum SessionStatus { Normal }

    public enum ApplicationType { Unknown }

    public class ListenerConfiguration
    {
        public bool AutoTraceRegistration, CatchApplicationExceptions, CatchUnhandledExceptions, EnableAssemblyEvents,
            EnableConsole, EnableAssemblyLoadFailureEvents, EnableDiskPerformance, EnableMemoryPerformance,
            EnableNetworkPerformance, EnableNetworkEvents, EnablePowerEvents, EnableProcessPerformance,
            EnableSystemPerformance, EnableUserEvents, EndSessionOnTraceClose, ReportErrorsToUser;
    }

    public class PublisherConfiguration
    {
        public bool ForceSynchronous, EnableDebugMode, EnableAnonymousMode;
        public ApplicationType ApplicationType;
        public int MaxQueueLength;
        public string ProductName, ApplicationName, ApplicationDescription, EnvironmentName, PromotionLevelName;
    }

    public class SessionFileConfiguration
    {
        public bool Enabled, EnableFilePruning, ForceSynchronous;
        public string Folder;
        public int AutoFlushInterval, IndexUpdateInterval, MaxFileSize, MaxFileDuration, MaxLocalDiskUsage,
            MaxLocalFileAge, MinimumFreeDisk, MaxQueueLength;
    }

    public class AgentConfiguration
    {
        public ListenerConfiguration Listener { get; } = new ListenerConfiguration();
        public PublisherConfiguration Publisher { get; } = new PublisherConfiguration();
        public SessionFileConfiguration SessionFile { get; } = new SessionFileConfiguration();
    }

    public class LogInitializingEventArgs : EventArgs
    {
        public AgentConfiguration Configuration { get; } = new AgentConfiguration();
    }

    /// <summary>The agent: a session is one file; every message is a line in it.</summary>
    public static class Log
    {
        private static readonly object _sync = new object();
        private static string _sessionFile;

        public static event EventHandler<LogInitializingEventArgs> Initializing;

        public static void StartSession(IMessageSourceProvider source, string message)
        {
            var args = new LogInitializingEventArgs();
            Initializing?.Invoke(null, args);
            lock (_sync)
            {
                _sessionFile = null;
                if (!args.Configuration.SessionFile.Enabled)
                {
                    return;
                }
                var folder = string.IsNullOrEmpty(args.Configuration.SessionFile.Folder) ? "." : args.Configuration.SessionFile.Folder;
                Directory.CreateDirectory(folder);
                _sessionFile = Path.Combine(folder, $"{args.Configuration.Publisher.ProductName}_{DateTime.Now:yyyyMMdd_HHmmss_fff}.glf");
                File.AppendAllText(_sessionFile, $"{DateTime.Now:O}\tSession started\t{source?.ClassName}\t{message}{Environment.NewLine}");
            }
        }

        public static void EndSession(SessionStatus status, IMessageSourceProvider source, string message)
        {
            lock (_sync)
            {
                if (_sessionFile != null)
                {
                    File.AppendAllText(_sessionFile, $"{DateTime.Now:O}\tSession ended ({status})\t{source?.ClassName}\t{message}{Environment.NewLine}");
                }
                _sessionFile = null;
            }
        }

        /// <summary>
        /// The mode and user arguments are ignored here: every message is appended to the file
        /// before Write returns. Loupe, by contrast, may return before a Queued message is
        /// committed and waits only for WaitForCommit.
        /// </summary>
        public static void Write(LogMessageSeverity severity, string logSystem, IMessageSourceProvider source, string user,
            Exception exception, LogWriteMode mode, string detailsXml, string category, string caption, string description,
            params object[] args)
        {
            lock (_sync)
            {
                if (_sessionFile == null)
                {
                    return;
                }
                var text = args != null && args.Length > 0 ? string.Format(description ?? string.Empty, args) : description;
                File.AppendAllText(_sessionFile, $"{DateTime.Now:O}\t{severity}\t{logSystem}\t{source?.ClassName}\t{category}\t{caption}\t{text}\t{detailsXml}\t{exception}{Environment.NewLine}");
            }
        }
    }
}
