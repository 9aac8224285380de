/*
 * Kinds of logged message; Controller is the only one.
 */
namespace NorleVio.Core.Logger
{
    public enum LogTypes
    {
        Controller
    }
}
