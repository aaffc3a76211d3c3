/*
 * Starts and stops the service's two queue consumers, one for item mass-update messages and one
 * for custom-form mass updates. After a one-second delay, DoStart resolves a separate worker for
 * each and passes it a subscriber count, a factory that resolves a reader, a queue name and a fail
 * exchange. It then sets up the last-response-time updater for this service. Stop halts whichever
 * workers were created.
 */
using Core.ESServices.Shared;
using Core.Helpers.General;
 using Core.Helpers.SystemServices;
using Core.Db.Models;
using System.Threading.Tasks;

namespace ItemMassUpdateToESService
{
    public class ItemMassUpdateMainEntry
    {
        private readonly IAppSettings appSettings;
        private readonly IDependencyInjectionFactory dependencyInjectionFactory;
        private readonly ISystemServicesHelper systemServicesHelper;
        /// <summary>
        /// These stay null until DoStart assigns them.
        /// </summary>
        private IServiceMainEntry itemMassUpdateWorker;
        private IServiceMainEntry itemMassUpdateCustomFieldsWorker;

        public ItemMassUpdateMainEntry(IAppSettings appSettings, 
                                       IDependencyInjectionFactory dependencyInjectionFactory,
                                       ISystemServicesHelper systemServicesHelper)
        {
            this.appSettings = appSettings;
            this.dependencyInjectionFactory = dependencyInjectionFactory;
            this.systemServicesHelper = systemServicesHelper;
        }

        public void Start()
        {
            // Start waits for the delayed DoStart, so that an exception in it reaches Start and the
            // host reports the failed start.
            Task.Delay(1000).ContinueWith(task => DoStart()).GetAwaiter().GetResult();
        }

        public void DoStart()
        {
            itemMassUpdateWorker = dependencyInjectionFactory.GetService<IServiceMainEntry>();
            // Each call of the lambda resolves a new transient reader, and no reader is created
            // here.
            itemMassUpdateWorker.Start(appSettings.NumberOfMassUpdateSubscribers, () => dependencyInjectionFactory.GetService<IItemMassUpdateQueueReader>(),
                                appSettings.RabbitMqItemMassUpdateQueue, appSettings.RabbitMqItemMassUpdateFailExchange);

            // A second GetService returns a different worker, because IServiceMainEntry is
            // registered as transient, so the two consumers do not share a worker.
            itemMassUpdateCustomFieldsWorker = dependencyInjectionFactory.GetService<IServiceMainEntry>();
            itemMassUpdateCustomFieldsWorker.Start(appSettings.NumberOfMassUpdateFormSubscribers, () => dependencyInjectionFactory.GetService<IItemMassUpdateCustomFormQueueReader>(),
                                appSettings.RabbitMqMassUpdateFormQueue, appSettings.RabbitMqMassUpdateFormFailExchange);

            systemServicesHelper.SetupLastResponseTimeUpdater(SystemServiceName.ItemMassUpdateService);
        }

        public void Stop()
        {
            // The null checks cover Stop being called when DoStart has not run or has failed part-way.
            itemMassUpdateWorker?.Stop();
            itemMassUpdateCustomFieldsWorker?.Stop();
        }
    }
}
