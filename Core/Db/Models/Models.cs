/*
 * Two empty model classes that the formatting helpers take as type arguments.
 */
namespace Core.Db.Models
{
    public class ItemViewModel { }
    public class ItemHistoryMongo { }
}
