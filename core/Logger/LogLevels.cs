/*
 * Levels a logged message can carry; Verbose is the only one.
 */
namespace NorleVio.Core.Logger
{
    public enum LogLevels
    {
        Verbose
    }
}
