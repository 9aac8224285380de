// Stand-in for SQLite.Net-PCL, which no registry here serves: only the attribute that the entity
// marks its key with. sqlite-net-pcl does not read it; the cache keys tables on Id by CreateFlags.
using System;

namespace SQLite.Net.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }
}
