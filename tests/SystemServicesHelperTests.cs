/*
 * Checks that the helper records a current last-response time for the mass-update service, whether
 * or not a row for it already exists. Each case reads from fresh contexts in a loop, so the write
 * may land after the setup call returns.
 */
using Core.Db;
using Core.Helpers.SystemServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace ItemMassUpdateToESService.Tests
{
    public class SystemServicesHelperTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SetupLastResponseTimeUpdater_RecordsTheServiceAsAliveNow(bool rowExists)
        {
            // A new GUID-named in-memory database keeps the two theory cases from sharing rows.
            var options = new DbContextOptionsBuilder<TrackerContext>().UseInMemoryDatabase(Guid.NewGuid().ToString()).Options;
            var serviceId = (int)SystemServiceName.ItemMassUpdateService;
            if (rowExists)
            {
                using var context = new TrackerContext(options);
                // A day-old time makes the check fail unless the updater overwrites it.
                context.SystemServices.Add(new SystemService { Id = serviceId, LastResponseTime = DateTime.UtcNow.AddDays(-1) });
                context.SaveChanges();
            }
            var helper = new SystemServicesHelper(() => new TrackerContext(options), NullLogger<SystemServicesHelper>.Instance);

            helper.SetupLastResponseTimeUpdater(SystemServiceName.ItemMassUpdateService);

            // Up to 50 tries of 100 ms each gives about five seconds.
            for (var tries = 0; tries < 50; tries++)
            {
                using var context = new TrackerContext(options);
                var row = context.SystemServices.Find(serviceId);
                if (row != null && row.LastResponseTime > DateTime.UtcNow.AddMinutes(-1))
                {
                    // One row proves the existing row was updated rather than a duplicate added.
                    Assert.Equal(1, context.SystemServices.Count());
                    return;
                }
                Thread.Sleep(100);
            }
            Assert.Fail("The last response time was not recorded");
        }
    }
}
