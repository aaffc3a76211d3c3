namespace ItemMassUpdateToESService
{
    /// <summary>
    /// The settings this service reads for itself: the cache and database choices and the two
    /// subscriber pools.
    /// </summary>
    public interface IAppSettings
    {
        string TrackerContext { get; }
        string CacheType { get; }
        string ElasticEndpoint { get; }
        string SqlServerSessionStateDB { get; }
        int NumberOfMassUpdateSubscribers { get; }
        string RabbitMqItemMassUpdateQueue { get; }
        string RabbitMqItemMassUpdateFailExchange { get; }
        int NumberOfMassUpdateFormSubscribers { get; }
        string RabbitMqMassUpdateFormQueue { get; }
        string RabbitMqMassUpdateFormFailExchange { get; }
    }
}
