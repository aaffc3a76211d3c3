using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace Core.Helpers.ElasticSearch
{
    public class EsHelper : IEsHelper
    {
        /// <summary>
        /// One dictionary per form filled on the item; an item without FormData has none.
        /// </summary>
        public List<Dictionary<string, object>> ConvertFormDataFromDoc(BsonDocument doc)
        {
            if (!doc.TryGetValue("FormData", out var formData))
            {
                return new List<Dictionary<string, object>>();
            }
            return formData.AsBsonArray.Select(form => form.AsBsonDocument.ToDictionary()).ToList();
        }
    }
}
