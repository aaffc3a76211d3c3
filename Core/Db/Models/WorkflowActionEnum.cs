/*
 * The workflow action kinds; the tests expect Edit on each queued request.
 */
namespace Core.Db.Models
{
    public enum WorkflowActionEnum
    {
        Edit
    }
}
