namespace Core.Helpers.SystemServices
{
    /// <summary>
    /// The background services; each value is its row's Id in the SystemServices table.
    /// </summary>
    public enum SystemServiceName
    {
        ItemMassUpdateService
    }
}
