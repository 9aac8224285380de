using System;

namespace NorleVio.Core.Connector.ConfigVOs
{
    /// <summary>
    /// The connector's settings: the service's base URL, the SQLite cache file and how long a cached
    /// record stays current.
    /// </summary>
    public class ConnectorConfigVO
    {
        public string BaseUrl { get; set; }
        public string DatabasePath { get; set; }
        public TimeSpan CacheLifetime { get; set; }
    }
}
