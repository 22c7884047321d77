// Stand-in for Torritix.Asimov.Logger, the maker's logging library: writes through System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace Torritix.Asimov.Logger
{
    /// <summary>
    /// Writes log entries for one type.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Writes an entry of the given level.
        /// </summary>
        void Write(string level, string message, Exception exception);
    }

    /// <summary>
    /// Gives the loggers.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Gets the logger of a type.
        /// </summary>
        public static ILog GetLogger(Type type)
        {
            return new TraceLog(type);
        }

        private sealed class TraceLog : ILog
        {
            private readonly Type _type;

            public TraceLog(Type type)
            {
                _type = type;
            }

            public void Write(string level, string message, Exception exception)
            {
                Trace.WriteLine(DateTime.Now.ToString("O") + " " + level + " " + _type.FullName + " - " + message + (exception == null ? "" : " " + exception));
            }
        }
    }
}

namespace Torritix.Asimov.Logger.Classic.Extensions
{
    /// <summary>
    /// The classic logging calls.
    /// </summary>
    public static class LogExtensions
    {
        /// <summary>
        /// Writes an information entry.
        /// </summary>
        public static void Info(this ILog log, string message)
        {
            log.Write("INFO", message, null);
        }

        /// <summary>
        /// Writes an error entry, with its exception where there is one.
        /// </summary>
        public static void Error(this ILog log, string message, Exception exception = null)
        {
            log.Write("ERROR", message, exception);
        }
    }
}
