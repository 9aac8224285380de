using NorleVio.Core.Connector.ConfigVOs;
using NorleVio.Core.Logger;

namespace NorleVio.Core.Common.CoreContext
{
    /// <summary>
    /// The logger and connector settings in force for the whole process.
    /// </summary>
    public static class CoreContextManager
    {
        public static ILogger Logger { get; set; } = new ConsoleLogger();
        public static ConnectorConfigVO ConnectorConfig { get; set; }
    }
}
