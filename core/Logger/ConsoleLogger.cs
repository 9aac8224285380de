using System;

namespace NorleVio.Core.Logger
{
    /// <summary>
    /// Writes each message, with its type and level, to standard error.
    /// </summary>
    public class ConsoleLogger : ILogger
    {
        public void LogMessage(LogTypes logType, LogLevels logLevel, string message)
        {
            Console.Error.WriteLine("{0} {1}: {2}", logType, logLevel, message);
        }
    }
}
