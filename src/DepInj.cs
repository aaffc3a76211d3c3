/*
 * Builds the service container for the item mass-update service: an AutoMapper mapper with the
 * Mongo and search-index profiles, a SQL Server context factory, a cache strategy chosen by the
 * configured cache type, and registrations for the helpers, converters, queue readers and entry
 * points the workers resolve. Configure only fills the collection. The host builds the provider
 * and must then pass it to SetServiceProvider, because the mapper looks services up through the
 * static ServiceProvider when it constructs them. Apart from the mapper, the context factory and
 * the cache registrations, every registration is transient, so each resolution gets a new
 * instance.
 */
using AutoMapper;
using Core.ESServices.Shared;
using Core.Helpers.AutoDispo;
using Core.Db.ElasticSearch;
using Core.Db.Models;
using Core.Db.Mongo;
using Core.Helpers.Automapper;
using Core.Helpers.Enums;
using Core.Helpers.Files;
using Core.Helpers.Formatting;
using Core.Helpers.General;
using Core.Helpers.Helpers;
using Core.Helpers.Locations;
using Core.Helpers.Media;
using Core.Helpers.Mongo;
using Core.Helpers.People;
using Core.Helpers.Permissions;
using Core.Helpers.QueueAccess;
using Core.Helpers.Querying.Mongo;
using Core.Helpers.Querying.ES;
using Core.Helpers.Reporting;
using Core.Helpers.Tasks;
using Core.Helpers.Translations;
using Core.Helpers.Users;
using Core.Helpers.FieldsSettings;
using Core.Helpers.SystemServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.StackExchangeRedis;
using Microsoft.Extensions.Caching.SqlServer;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Core.Db;
using Core.Helpers.ElasticSearch;
using Сore.Helpers.Tags;
using StackExchange.Redis;
using System;

namespace ItemMassUpdateToESService
{
    public class DepInj
    {
        /// <summary>
        /// Static so the AutoMapper lambda below can reach it; it stays null until
        /// SetServiceProvider runs, and a mapping that needs a constructed service before then
        /// throws a NullReferenceException.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// Replaces the provider outright, so every later AutoMapper service lookup goes to the
        /// provider passed last.
        /// </summary>
        public static void SetServiceProvider(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
        }

        /// <summary>
        /// Values read from appSettings here, such as connection strings and the cache type, are
        /// fixed into options and lambdas at registration time.
        /// </summary>
        public static void Configure(IAppSettings appSettings, IServiceCollection services)
        {
            var mapperConfig = new MapperConfiguration(mc =>
            {
                mc.AddProfile(new AutomapperProfileMongo());
                mc.AddProfile(new AutoMapperProfileEs());

                // AutoMapper calls this when a profile needs a resolver or converter constructed;
                // the lambda reads the static property at that moment, which is why Configure can
                // run before the provider exists.
                mc.ConstructServicesUsing(t => ServiceProvider.GetService(t));                
            });

            // Throws during startup if either profile leaves a destination member unmapped, so a
            // bad profile stops the service before any message is read.
            mapperConfig.AssertConfigurationIsValid();

            var mapper = mapperConfig.CreateMapper();

            // The options are built once and captured by the factory lambda below, so every
            // context uses the connection string read here.
            var dbOptions = new DbContextOptionsBuilder<TrackerContext>()
                .UseSqlServer(appSettings.TrackerContext)
                .Options;

            //caching logic - use the configured cache type to determine which caching strategy to use
            switch (appSettings.CacheType)
            {
                // "elastic" selects the StackExchange Redis distributed cache, pointed at the
                // ElasticEndpoint setting.
                case "elastic":
                    services.AddStackExchangeRedisCache(options =>
                    {
                        options.Configuration = appSettings.ElasticEndpoint;
                        // InstanceName is prefixed to every cache key.
                        options.InstanceName = "elastic";
                        // AbortOnConnectFail false keeps the client retrying instead of failing
                        // when the endpoint is unreachable at connect time; SSL is on and sync and
                        // async calls time out after 15000 ms.
                        options.ConfigurationOptions = new StackExchange.Redis.ConfigurationOptions
                        {
                            AbortOnConnectFail = false,
                            Ssl = true,
                            SyncTimeout = 15000,
                            AsyncTimeout = 15000,
                            EndPoints = { appSettings.ElasticEndpoint }
                        };
                    });
                    // Both distributed cases register the same strategy; only the
                    // IDistributedCache behind it differs.
                    services.AddSingleton<ICacheStrategy, DistributedDataCacheStrategy>();
                    break;
                case "sql":
                    services.AddDistributedSqlServerCache(options =>
                    {
                        // Entries live in the dbo.Sessions table, which the SQL Server cache
                        // expects to exist already.
                        options.ConnectionString = appSettings.SqlServerSessionStateDB;
                        options.SchemaName = "dbo";
                        options.TableName = "Sessions";
                    });
                    services.AddSingleton<ICacheStrategy, DistributedDataCacheStrategy>();
                    break;
                // Any other value, including null, falls back to a per-process in-memory cache, so
                // cached data is not shared between running instances.
                default:
                    services.AddSingleton<ICacheStrategy, SingleServerMemoryCacheStrategy>();
                    break;
            }

            // The Func singleton returns a new TrackerContext on each call, and the caller owns
            // that context. AppSettings is registered as transient behind several interfaces, so
            // each resolution constructs a new AppSettings instead of reusing the appSettings
            // argument. Generic helpers are registered per model type, so asking for
            // IEsUpdateHelper<ItemViewModelES> yields EsUpdateHelper<ItemViewModelES>.
            // IServiceMainEntry and both queue readers are transient, so every GetService call in
            // ItemMassUpdateMainEntry returns a separate instance.
            services
                .AddTransient<IDependencyInjectionFactory, DependencyInjectionFactory>()

                .AddSingleton<Func<TrackerContext>>(ctx => () => new TrackerContext(dbOptions))
                
                //caching
                .AddSingleton<IMapper>(mapper)
	            .AddTransient<IPropUtils, PropUtils>()
	            .AddTransient<IDataCache, DataCache>()
                .AddTransient<IElasticSearchConfig, AppSettings>()
                .AddTransient<IEsHelper, EsHelper>()
                .AddTransient<IMongoItemHandler, MongoItemHandler>()
                .AddTransient<IMongoFactory, MongoFactory>()
                .AddTransient<IMongoConfig, AppSettings>()

                .AddTransient<IMongoPersonHandler, MongoPersonHandler>()
                .AddTransient<IMediaHelper, MediaHelper>()
                .AddTransient<ISharedMediaHelper, SharedMediaHelper>()
                .AddTransient<IMediaStorageFileHelper, MediaStorageFileHelper>()
                .AddTransient<IFormHelper, FormHelper>()
                .AddTransient<IDataVisibilityHelper, DataVisibilityHelper>()
                .AddTransient<IUserHelper, UserHelper>()
                .AddTransient<MongoPersonToESConverter>()
                .AddTransient<ITranslationsHelperBase, TranslationsHelperBase>()
                .AddTransient<IRabbitMqConfig, AppSettings>()
                .AddTransient<IRabbitMqESConfig, AppSettings>()
                .AddTransient<IAutoDispoQueueWriter, AutoDispoQueueWriter>()
                .AddTransient<IDateTimeHelper, DateTimeHelper>()
                .AddTransient<IAutoDispoHelper, AutoDispoHelper>()
                .AddTransient<IDateFormattingHelper, DateFormattingHelper>()
                .AddTransient<IUserFormattingHelper, UserFormattingHelper>()
                .AddTransient<IPersonFormattingHelper, PersonFormattingHelper>()
                .AddTransient<IMongoCaseHandler, MongoCaseHandler>()
                .AddTransient<ICaseHelper, CaseHelper>()
                .AddTransient<ITagHelper, TagHelper>()
                .AddTransient<IEntityExtendedFormattingHelper<ItemHistoryMongo>, ItemHistoryFormattingHelper>()
                .AddTransient<IEntityExtendedFormattingHelper<ItemViewModel>, ItemFormattingHelper>()
                .AddTransient<TagViewModelConverter>()
                .AddTransient<IMongoSearchHelpers, MongoSearchHelpers>()                
                .AddTransient<IItemHistoryHelper, ItemHistoryHelper>()
                .AddTransient<IItemStatusList, ItemStatusList>()
                .AddTransient<ILocationHelper, LocationHelper>()
                .AddTransient<IFormListConverter, FormListConverter>()
                .AddTransient<IWorkflowQueueWriter, WorkflowQueueWriter>()
                .AddTransient<IPermissionsHelper, PermissionsHelper>()
                .AddTransient<ICaseLevelPermissionsHelper, CaseLevelPermissionsHelper>()
                .AddTransient<IPersonHelper, PersonHelper>()
                .AddTransient<IItemHelper, ItemHelper>()
                .AddTransient<ITasksHelper, TasksHelper>()
                .AddTransient<INoteTaskHelper, NoteTaskHelper>()
                .AddTransient<IFormatNoteTask, FormatNoteTask>()
                .AddTransient<IAddressHelper, AddressHelper>()
                .AddTransient<IReportCustomFormFieldHelper, ReportCustomFormFieldHelper>()
                .AddTransient<IEsUpdateHelper<CaseViewModelES>, EsUpdateHelper<CaseViewModelES>>()
                .AddTransient<IEsUpdateHelper<PersonViewModelES>, EsUpdateHelper<PersonViewModelES>>()
                .AddTransient<IEsUpdateHelper<ItemViewModelES>, EsUpdateHelper<ItemViewModelES>>()
                .AddTransient<PeopleViewModelMongoConverter>()
                .AddTransient<MongoPersonToESConverter>()
                .AddTransient<IJsonConverter, JsonConverter>()
                .AddTransient<IDataCachItemEs, DataCachItemEs>()
                .AddTransient<IAutoReportItemReturnHelper, AutoReportItemReturnHelper>()
                .AddTransient<IMongoSearchOrderByCustomField, MongoSearchOrderByCustomField>()
                .AddTransient<IMongoSequenceHandler, MongoSequenceHandler>()
                .AddTransient<IItemDispositionHistoryHelper, ItemDispositionHistoryHelper>()
                .AddTransient<IAWSConfig, AppSettings>()
                .AddTransient<IOrganizationFieldsSettingsHelper, OrganizationFieldsSettingsHelper >()

                .AddTransient<IMongoFieldRulesSettingsManager, MongoFieldRulesSettingsManager>()

                .AddTransient<IGetSortFieldHandler<NoteViewModelES>, NoteGetSortFieldHandler>()
                .AddTransient<IGetSortFieldHandler<ItemViewModelES>, ItemGetSortFieldHandler>()
                .AddTransient<IGetSortFieldHandler<CaseViewModelES>, CaseGetSortFieldHandler>()
                .AddTransient<IGetSortFieldHandler<PersonViewModelES>, PersonGetSortFieldHandler>()

                .AddTransient<ISystemServicesHelper, SystemServicesHelper>()
                .AddTransient<IServiceMainEntry, ServiceMainEntry>()
                .AddTransient<ItemMassUpdateMainEntry>()
                .AddTransient<IServiceAppSettings, AppSettings>()
                .AddTransient<IAppSettings, AppSettings>()

		        .AddTransient<IItemMassUpdateQueueReader, ItemMassUpdateQueueReader>()
                .AddTransient<IItemMassUpdateCustomFormQueueReader, ItemMassUpdateCustomFormQueueReader>()

        ;
        }
    }
}
