using Velranex.Workflow.Shared;

namespace Velranex.Workflow.Models.WorkflowElements.Instance;

public class WorkflowInstance
{
    public int EntryId { get; set; }

    public int TemplateId { get; set; }

    public WorkflowStatus Status { get; set; }

    public DateTimeOffset CreatedAt { get; set; }

    /// <summary>
    /// Role key -> user id.
    /// </summary>
    public Dictionary<string, int> Participants { get; set; } = new();

    /// <summary>
    /// Step number -> step.
    /// </summary>
    public Dictionary<int, WorkflowElementInstance> Elements { get; set; } = new();
}
