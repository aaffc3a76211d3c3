/*
 * Keeps a service's row in the SystemServices table current. A timer fires at once and then every
 * minute. Each tick opens a fresh context, finds or creates the row whose Id is the enum's integer
 * value, stamps it with the UTC time and saves. A failed tick is only logged, and the next tick
 * tries again.
 */
using Core.Db;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;

namespace Core.Helpers.SystemServices
{
    /// <summary>
    /// Reports that a service is alive by recording its last response time once a minute.
    /// </summary>
    public class SystemServicesHelper : ISystemServicesHelper
    {
        private readonly Func<TrackerContext> trackerContextFactory;
        private readonly ILogger<SystemServicesHelper> logger;
        /// <summary>
        /// Kept in a field so the timer stays reachable for as long as this helper is.
        /// </summary>
        private Timer lastResponseTimeUpdater;

        public SystemServicesHelper(Func<TrackerContext> trackerContextFactory, ILogger<SystemServicesHelper> logger)
        {
            this.trackerContextFactory = trackerContextFactory;
            this.logger = logger;
        }

        public void SetupLastResponseTimeUpdater(SystemServiceName systemServiceName)
        {
            lastResponseTimeUpdater = new Timer(state => UpdateLastResponseTime(systemServiceName), null, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        private void UpdateLastResponseTime(SystemServiceName systemServiceName)
        {
            try
            {
                // A new context on every tick, because ticks run on thread-pool threads and a
                // DbContext must not be shared between threads.
                using (var context = trackerContextFactory())
                {
                    var systemService = context.SystemServices.Find((int)systemServiceName);
                    if (systemService == null)
                    {
                        // A service that has no row yet gets one here, keyed by its enum value, on
                        // its first tick.
                        systemService = new SystemService { Id = (int)systemServiceName };
                        context.SystemServices.Add(systemService);
                    }
                    systemService.LastResponseTime = DateTime.UtcNow;
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // The service goes on without its heartbeat while the database is away.
                logger.LogError($"Updating the last response time of {systemServiceName} failed: {ex.Message}");
            }
        }
    }
}
