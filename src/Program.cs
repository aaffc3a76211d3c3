/*
 * Runs the program as a Topshelf-hosted service: it loads settings, builds the dependency
 * container, then lets Topshelf build ItemMassUpdateMainEntry from that container and call its
 * Start and Stop. Settings are loaded before the container, and the container before any
 * resolution.
 */
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using System;

using System.Runtime.InteropServices;
using Topshelf;

namespace ItemMassUpdateToESService
{
    class Program
    {
        static void Main(string[] args)
        {
            var appSettings = new AppSettings();
            appSettings.SetupConfig();
            HostBuilderSetup.CreateHostBuilderAndDI(args, appSettings);
            var logger = DepInj.ServiceProvider.GetService<ILogger>();
            logger.Information(@"Tracker ItemMassUpdateToEs Service Starting...");
            var exitCode = HostFactory.Run(x =>
            {
                // On macOS and Linux, Topshelf's .NET Core environment builder replaces its
                // default one.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX) || RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    x.UseEnvironmentBuilder(target => new Topshelf.Runtime.DotNetCore.DotNetCoreEnvironmentBuilder(target));
                }
                x.Service<ItemMassUpdateMainEntry>(s =>
                {
                    s.ConstructUsing(name => DepInj.ServiceProvider.GetService<ItemMassUpdateMainEntry>());
                    s.WhenStarted(tc => tc.Start());
                    s.WhenStopped(tc => tc.Stop());
                });
                x.RunAsLocalSystem();
                x.SetDescription(@"Tracker ItemMassUpdateToEs System");
                x.SetDisplayName(appSettings.ServiceName);
                x.SetServiceName(appSettings.ServiceName);
                x.StartAutomaticallyDelayed();
            });
            logger.Information(@"Tracker ItemMassUpdateToEs Service Halted...");
            // HostFactory.Run returns an enum; ChangeType with its own type code yields the boxed
            // underlying integer, then cast to int.
            Environment.ExitCode = (int) Convert.ChangeType(exitCode, exitCode.GetTypeCode());
        }
    }
}
