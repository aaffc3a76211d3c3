// Stand-in for the Topshelf service host, which NuGet does not serve here. It keeps only the
// members Program.cs calls: Run builds the service, starts it, waits for Ctrl+C or SIGTERM and
// stops it. The Windows install settings are only kept, since nothing installs a service here.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Topshelf
{
    public enum TopshelfExitCode
    {
        Ok = 0
    }

    public static class HostFactory
    {
        public static TopshelfExitCode Run(Action<HostConfigurator> configure)
        {
            var host = new HostConfigurator();
            configure(host);
            var stopRequested = new ManualResetEventSlim();
            Action<PosixSignalContext> requestStop = context =>
            {
                context.Cancel = true;
                stopRequested.Set();
            };
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, requestStop))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, requestStop))
            {
                host.Start();
                stopRequested.Wait();
                host.Stop();
            }
            // This stub always returns Ok, while Topshelf's Run gives other exit codes when the
            // service fails to start or stop.
            return TopshelfExitCode.Ok;
        }
    }

    public class HostConfigurator
    {
        private Action start = () => { };
        private Action stop = () => { };

        public string ServiceName { get; private set; }
        public string DisplayName { get; private set; }
        public string Description { get; private set; }
        public object EnvironmentBuilder { get; private set; }

        public void Service<T>(Action<ServiceConfigurator<T>> configure) where T : class
        {
            var service = new ServiceConfigurator<T>();
            configure(service);
            start = () => service.Start(ServiceName);
            stop = service.Stop;
        }

        public void UseEnvironmentBuilder(Func<HostConfigurator, object> environmentBuilderFactory) => EnvironmentBuilder = environmentBuilderFactory(this);
        /// <summary>
        /// These bodies are empty here, while Topshelf records the service account and delayed
        /// automatic start as install options.
        /// </summary>
        public void RunAsLocalSystem() { }
        public void StartAutomaticallyDelayed() { }
        public void SetDescription(string description) => Description = description;
        public void SetDisplayName(string displayName) => DisplayName = displayName;
        public void SetServiceName(string serviceName) => ServiceName = serviceName;

        internal void Start() => start();
        internal void Stop() => stop();
    }

    public class ServiceConfigurator<T> where T : class
    {
        private Func<string, T> factory;
        private Action<T> whenStarted = service => { };
        private Action<T> whenStopped = service => { };
        private T service;

        public void ConstructUsing(Func<string, T> serviceFactory) => factory = serviceFactory;
        public void WhenStarted(Action<T> action) => whenStarted = action;
        public void WhenStopped(Action<T> action) => whenStopped = action;

        internal void Start(string serviceName)
        {
            service = factory(serviceName);
            whenStarted(service);
        }

        internal void Stop() => whenStopped(service);
    }
}

namespace Topshelf.Runtime.DotNetCore
{
    public class DotNetCoreEnvironmentBuilder
    {
        public DotNetCoreEnvironmentBuilder(HostConfigurator configurator) { }
    }
}
