namespace NorleVio.Core.Entity
{
    /// <summary>
    /// Kinds of cache that a command's cache depends on; the base command keeps the list it is given.
    /// </summary>
    public enum DependentCacheType
    {
    }
}
