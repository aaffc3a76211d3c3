namespace Core.Db.Models
{
    /// <summary>
    /// A workflow event for the entities that a message changed, queued on the workflow queue.
    /// </summary>
    public class WorkflowRequest
    {
        public int UserId { get; set; }
        public int OrganizationId { get; set; }
        public int OfficeId { get; set; }
        public WorkflowActionEnum Action { get; set; }
        public WorkflowTypeEnum ModelType { get; set; }
        public long[] EntityIds { get; set; }
    }
}
