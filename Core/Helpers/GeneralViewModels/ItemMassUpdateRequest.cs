using System.Collections.Generic;

namespace Core.Helpers.GeneralViewModels
{
    /// <summary>
    /// A mass-update message: each UpdatedItems entry is an updated item's Mongo document as JSON.
    /// </summary>
    public class ItemMassUpdateRequest
    {
        public int UserId { get; set; }
        public int OrganizationId { get; set; }
        public int OfficeId { get; set; }
        public List<string> UpdatedItems { get; set; }
    }
}
