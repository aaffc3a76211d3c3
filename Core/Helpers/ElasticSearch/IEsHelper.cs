/*
 * Turns a BSON item document's FormData array into one dictionary per form.
 */
using MongoDB.Bson;
using System.Collections.Generic;

namespace Core.Helpers.ElasticSearch
{
    public interface IEsHelper
    {
        List<Dictionary<string, object>> ConvertFormDataFromDoc(BsonDocument doc);
    }
}
