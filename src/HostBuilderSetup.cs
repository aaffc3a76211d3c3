/*
 * Builds the generic host from appsettings.json, DepInj's registrations and Serilog, then hands
 * the built provider to DepInj; the host is built here but not started.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.IO;
using System.Reflection;

namespace ItemMassUpdateToESService
{
    class HostBuilderSetup
    {
        private static IHost host;

        public static void CreateHostBuilderAndDI(string[] args, AppSettings appSettings)
        {
            var builder = Host
                .CreateDefaultBuilder(args)
                .ConfigureAppConfiguration((hostingContext, config) =>
                {
                    // Drops the default sources such as environment variables and command-line
                    // arguments, so only the required JSON file beside the assembly is read.
                    config.Sources.Clear();

                    // Build configurations
                    config.SetBasePath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))
                        .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true);

                })
                .ConfigureServices((hostContext, services) =>
                {
                    DepInj.Configure(appSettings, services);
                })
                .UseSerilog((context, config) =>
                {
                    config.ReadFrom.Configuration(context.Configuration);
                });

            host = builder.Build();
            // Must come after Build, because AutoMapper's service lookups need this provider.
            DepInj.SetServiceProvider(host.Services);
        }
    }
}
