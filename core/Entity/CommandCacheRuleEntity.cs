using System;
using SQLite;

namespace NorleVio.Core.Entity
{
    /// <summary>
    /// SQLite row that ties a command, business and query string to its cached entity row and the time it was stored.
    /// </summary>
    public class CommandCacheRuleEntity
    {
        [Indexed]
        public string Command { get; set; }
        [Indexed]
        public string Business { get; set; }
        public string QueryString { get; set; }
        public int EntityId { get; set; }
        public DateTime Stored { get; set; }
    }
}
