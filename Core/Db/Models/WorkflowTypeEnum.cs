/*
 * Kinds of entity a workflow request can name; Item is the only one.
 */
namespace Core.Db.Models
{
    public enum WorkflowTypeEnum
    {
        Item
    }
}
