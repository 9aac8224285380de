/*
 * Status texts for command responses; ConnectorCommandBase pairs InvalidParameters with code -1
 * and ServiceUnavailable with -2.
 */
namespace NorleVio.Core
{
    /// <summary>
    /// Status texts of command responses.
    /// </summary>
    public static class Resources
    {
        public const string DataFromCache = "Data from cache";
        public const string ObsoleteDataFromCache = "Obsolete data from cache";
        public const string InvalidParameters = "Invalid command parameters";
        public const string ServiceUnavailable = "Service unavailable and nothing cached";
    }
}
