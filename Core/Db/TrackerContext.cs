using Microsoft.EntityFrameworkCore;

namespace Core.Db
{
    /// <summary>
    /// The tracker database; SystemServices.sql beside this file creates its table.
    /// </summary>
    public class TrackerContext : DbContext
    {
        public TrackerContext(DbContextOptions<TrackerContext> options) : base(options)
        {
        }

        public DbSet<SystemService> SystemServices { get; set; }
    }
}
