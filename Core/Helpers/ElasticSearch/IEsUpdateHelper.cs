/*
 * Partially updates a document of T by its numeric id, asynchronously.
 */
using System.Threading.Tasks;

namespace Core.Helpers.ElasticSearch
{
    public interface IEsUpdateHelper<T> where T : class
    {
        Task UpdatePartialDocAsync(long id, object partialDoc);
    }
}
