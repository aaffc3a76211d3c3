/*
 * Reads the service's settings from appsettings.json beside the entry assembly and exposes them
 * through the queue, search, database and storage configuration interfaces the rest of the program
 * consumes. SetupConfig must run before any reading property is used, because those properties
 * look their keys up in one static configuration root that stays null until then. Values are
 * looked up on each access rather than cached, so numeric and boolean keys are converted, and the
 * search URI list is split, every time a caller asks.
 */
using System;
using Microsoft.Extensions.Configuration;
using Core.Db.ElasticSearch;
using Core.Helpers.QueueAccess;
using Core.Db.Mongo;
using Core.Helpers.General;
using System.IO;
using System.Reflection;
using Core.ESServices.Shared;
using Core.Helpers.Files;

namespace ItemMassUpdateToESService
{
    public class AppSettings : ItemMassUpdateToESService.IAppSettings, IServiceAppSettings, IElasticSearchConfig, IMongoConfig, IRabbitMqConfig, IRabbitMqESConfig, IAWSConfig
    {
        /// <summary>
        /// Static, so every AppSettings instance shares the root built by the most recent
        /// SetupConfig call.
        /// </summary>
        static IConfigurationRoot _configurationRoot;
        /// <summary>
        /// Builds the configuration root; Program.Main calls this before handing the object to the
        /// dependency setup.
        /// </summary>
        public void SetupConfig()
        {
            var builder = new ConfigurationBuilder()
                   .SetBasePath(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location))
                   .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true);
            _configurationRoot = builder.Build();
        }

        /// <summary>
        /// Indexer lookups return null for an absent key rather than throwing, so a missing string
        /// setting only surfaces where its value is used.
        /// </summary>
        public string RabbitMqHostName => _configurationRoot["RabbitMqHostName"];

        public string RabbitMqUsername => _configurationRoot["RabbitMqUsername"];

        public string RabbitMqPassword => _configurationRoot["RabbitMqPassword"];

        public string ServiceName => _configurationRoot["ServiceName"];

        /// <summary>
        /// GetConnectionString reads the ConnectionStrings:TrackerContext key, not a top-level
        /// TrackerContext key.
        /// </summary>
        public string TrackerContext => _configurationRoot.GetConnectionString("TrackerContext");

        /// <summary>
        /// A missing key gives null, which Convert.ToInt32 turns into 0; a non-numeric value throws
        /// FormatException on every read.
        /// </summary>
        public int NumberOfMassUpdateSubscribers => Convert.ToInt32(_configurationRoot["NumberOfMassUpdateSubscribers"]);

        public string RabbitMqItemMassUpdateQueue => _configurationRoot["RabbitMqItemMassUpdateQueue"];

        public string RabbitMqItemMassUpdateFailExchange => _configurationRoot["RabbitMqItemMassUpdateFailExchange"];

        /// <summary>
        /// Converted the same way as NumberOfMassUpdateSubscribers, so an absent key yields zero
        /// form subscribers.
        /// </summary>
        public int NumberOfMassUpdateFormSubscribers => Convert.ToInt32(_configurationRoot["NumberOfMassUpdateFormSubscribers"]);

        public string RabbitMqMassUpdateFormQueue => _configurationRoot["RabbitMqMassUpdateFormQueue"];

        public string RabbitMqMassUpdateFormFailExchange => _configurationRoot["RabbitMqMassUpdateFormFailExchange"];

        /// <summary>
        /// A missing key becomes false; any other text must be True or False in any letter case, or
        /// Convert.ToBoolean throws FormatException.
        /// </summary>
        public bool UseElasticSearch => Convert.ToBoolean(_configurationRoot["UseElasticSearch"]);

        public string[] ElasticSearchUri => _configurationRoot["ElasticSearchUri"].Split(';');

        public string ItemsIndex => _configurationRoot["ItemsIndex"];

        public string CasesIndex => _configurationRoot["CasesIndex"];

        public string PeopleIndex => _configurationRoot["PeopleIndex"];

        public string NotesIndex => _configurationRoot["NotesIndex"];

        public string MongoUri => _configurationRoot["MongoUri"];

        public string MongoDatabase => _configurationRoot["MongoDatabase"];
        public string MongoLogDatabase => _configurationRoot["MongoLogDatabase"];

        /// <summary>
        /// Same conversion as the subscriber counts, so an absent port reads as 0.
        /// </summary>
        public int RabbitMqPort => Convert.ToInt32(_configurationRoot["RabbitMqPort"]);
        public string RabbitMqWorkflowQueue => _configurationRoot["RabbitMqWorkflowQueue"];
        public string RabbitMqExportQueue => throw new NotImplementedException();
        public string RabbitMqErrorQueue => throw new NotImplementedException();

        public string RabbitMqPeopleMergeQueue => throw new NotImplementedException();

        public string RabbitMqReportQueue => throw new NotImplementedException();

        public string RabbitMqAutoDispoQueue => throw new NotImplementedException();

        public string RabbitMqImportQueue => throw new NotImplementedException();

        public string RabbitMqDataDeleteQueue => throw new NotImplementedException();

        public string RabbitMqItemAddQueue => throw new NotImplementedException();

        public string RabbitMqItemAddFailExchange => throw new NotImplementedException();

        public string RabbitMqItemUpdateQueue => throw new NotImplementedException();

        public string RabbitMqItemUpdateFailExchange => throw new NotImplementedException();

        public string RabbitMqCaseAddQueue => throw new NotImplementedException();

        public string RabbitMqCaseAddFailExchange => throw new NotImplementedException();

        public string RabbitMqCaseUpdateQueue => throw new NotImplementedException();

        public string RabbitMqCaseUpdateFailExchange => throw new NotImplementedException();

        public string RabbitMqPersonUpdateQueue => throw new NotImplementedException();

        public string RabbitMqPersonUpdatFailExchange => throw new NotImplementedException();

        public string RabbitMqPersonAddQueue => throw new NotImplementedException();

        public string RabbitMqPersonAddFailExchange => throw new NotImplementedException();

        public string RabbitMqChangePrimaryCaseQueue => throw new NotImplementedException();

        public string RabbitMqChangePrimaryCaseFailExchange => throw new NotImplementedException();

        public string RabbitMqVerificationQueue => throw new NotImplementedException();

        public string RabbitMqCheckinByQueryQueue => throw new NotImplementedException();

        public string RabbitMqCheckinByQueryFailExchange => throw new NotImplementedException();

        public string RabbitMqMoveByQueryQueue => throw new NotImplementedException();

        public string RabbitMqMoveByQueryFailExchange => throw new NotImplementedException();

        public string RabbitMqDisposalByQueryQueue => throw new NotImplementedException();

        public string RabbitMqDisposalByQueryFailExchange => throw new NotImplementedException();

        public string RabbitMqTransferByQueryQueue => throw new NotImplementedException();

        public string RabbitMqTransferByQueryFailExchange => throw new NotImplementedException();

        public string RabbitMqNewUsersQueue => throw new NotImplementedException();

        public string CacheType => _configurationRoot["CacheType"];

        public string ElasticEndpoint => _configurationRoot["ElasticEndpoint"];

        /// <summary>
        /// Also read from the ConnectionStrings section rather than a top-level key.
        /// </summary>
        public string SqlServerSessionStateDB => _configurationRoot.GetConnectionString("SqlServerSessionStateDB");

        public string RabbitMqNoteAddQueue => throw new NotImplementedException();

        public string RabbitMqNoteAddFailExchange => throw new NotImplementedException();

        public string RabbitMqNoteUpdateQueue => throw new NotImplementedException();

        public string RabbitMqNoteUpdateFailExchange => throw new NotImplementedException();

        public string RabbitMqCheckoutByQueryQueue => throw new NotImplementedException();

        public string RabbitMqCheckoutByQueryFailExchange => throw new NotImplementedException();

        public int MediaStorageType => throw new NotImplementedException();

        public string AwsS3AccessKey => throw new NotImplementedException();

        public string AwsS3SecretKey => throw new NotImplementedException();

        public string AwsS3Region => throw new NotImplementedException();

        public string S3Bucket => throw new NotImplementedException();

        public string UploadDestination => throw new NotImplementedException();

        public string RootFilePath => throw new NotImplementedException();

        public string AzureConnectionString => throw new NotImplementedException();

        public string AzureContainerName => throw new NotImplementedException();

        public string RabbitMqItemMassUpdateByQueryQueue => throw new NotImplementedException();

        public string RabbitMqItemMassUpdateByQueryFailExchange => throw new NotImplementedException();

        public string RabbitMqItemMassUpdateFormsByQueryQueue => throw new NotImplementedException();

        public string RabbitMqItemMassUpdateFormsByQueryFailExchange => throw new NotImplementedException();

        public string RabbitMqShareViewQueue => throw new NotImplementedException();

        public string RabbitMqMassDownloadQueue => throw new NotImplementedException();

        public string RabbitMqLocationMoveQueue => throw new NotImplementedException();

        public string RabbitMqContainerAutoDeactivateQueue => throw new NotImplementedException();
    }
}
