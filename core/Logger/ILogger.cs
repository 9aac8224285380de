/*
 * Receives a message with its type and level; ConsoleLogger writes it.
 */
namespace NorleVio.Core.Logger
{
    public interface ILogger
    {
        void LogMessage(LogTypes logType, LogLevels logLevel, string message);
    }
}
