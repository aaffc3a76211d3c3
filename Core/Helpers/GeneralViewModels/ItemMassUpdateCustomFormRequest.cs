namespace Core.Helpers.GeneralViewModels
{
    /// <summary>
    /// A custom-form mass-update message; its items carry their FormData.
    /// </summary>
    public class ItemMassUpdateCustomFormRequest : ItemMassUpdateRequest
    {
    }
}
