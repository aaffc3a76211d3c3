namespace Core.Db.ElasticSearch
{
    public interface IElasticSearchConfig
    {
        /// <summary>
        /// The cluster's nodes; every one of them is used by the connection pool.
        /// </summary>
        string[] ElasticSearchUri { get; }
        string ItemsIndex { get; }
        string CasesIndex { get; }
        string PeopleIndex { get; }
    }
}
