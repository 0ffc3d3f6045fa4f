// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: the log service the
// UI writes its messages to (here: System.Diagnostics.Trace).
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    using System;
    using System.Diagnostics;

    [Flags]
    public enum LogLevel
    {
        None = 0,
        Trace = 1,
        Information = 2,
        Warning = 4,
        Error = 8,
        Fatal = 16
    }

    public interface ILogService
    {
        LogLevel LogLevels { get; }

        void Initialize(LogLevel logLevels, string name);

        void LogMessage(LogLevel logLevel, string source, string message);
    }

    /// <summary>
    /// Writes the messages whose level is in the mask given to Initialize to the trace output,
    /// under the service's name as category. Before Initialize, Error and Fatal are written.
    /// </summary>
    public class LogService : ILogService
    {
        public LogService()
        {
            this.LogLevels = LogLevel.Error | LogLevel.Fatal;
            this.Name = "DtmUi";
        }

        public LogLevel LogLevels { get; private set; }

        public string Name { get; private set; }

        public void Initialize(LogLevel logLevels, string name)
        {
            this.LogLevels = logLevels;
            this.Name = name;
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return (this.LogLevels & logLevel) != 0;
        }

        public void LogMessage(LogLevel logLevel, string source, string message)
        {
            if (!this.IsEnabled(logLevel))
            {
                return;
            }

            Trace.WriteLine(string.Format("{0} [{1}] {2}: {3}", DateTime.Now.ToString("HH:mm:ss.fff"), logLevel, source, message), this.Name);
        }
    }
}
