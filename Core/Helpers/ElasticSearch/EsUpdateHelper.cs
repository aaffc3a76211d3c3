using Core.Db.ElasticSearch;
using Elasticsearch.Net;
using Nest;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Core.Helpers.ElasticSearch
{
    /// <summary>
    /// Updates documents of T in the index that the settings name for T.
    /// </summary>
    public class EsUpdateHelper<T> : IEsUpdateHelper<T> where T : class
    {
        private readonly ElasticClient client;

        public EsUpdateHelper(IElasticSearchConfig config)
        {
            var settings = new ConnectionSettings(new StaticConnectionPool(config.ElasticSearchUri.Select(uri => new Uri(uri))))
                .DefaultMappingFor<ItemViewModelES>(map => map.IndexName(config.ItemsIndex))
                .DefaultMappingFor<CaseViewModelES>(map => map.IndexName(config.CasesIndex))
                .DefaultMappingFor<PersonViewModelES>(map => map.IndexName(config.PeopleIndex));
            client = new ElasticClient(settings);
        }

        /// <summary>
        /// Sets the given fields on the document; throws when the update fails, a missing document
        /// among other causes.
        /// </summary>
        public async Task UpdatePartialDocAsync(long id, object partialDoc)
        {
            var response = await client.UpdateAsync<T, object>(id, update => update.Doc(partialDoc));
            if (!response.IsValid)
            {
                throw new InvalidOperationException($"Update of {typeof(T).Name} {id} failed: {response.DebugInformation}");
            }
        }
    }
}
