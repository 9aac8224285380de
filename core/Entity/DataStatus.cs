/*
 * Marks a response's data as fresh from the service, cached or obsolete.
 */
namespace NorleVio.Core.Entity
{
    public enum DataStatus
    {
        Fresh,
        Cached,
        Obsolete
    }
}
