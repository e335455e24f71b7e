using Velranex.Core.Models.General.BaseClasses;

namespace Velranex.Workflow.Models.WorkflowElements.Template;

public class WorkflowTemplate : DescribedEntity
{
    public DateTimeOffset CreatedAt { get; set; }

    /// <summary>
    /// Role key -> a hint on who fills the role.
    /// </summary>
    public Dictionary<string, string> ParticipantRoles { get; set; } = new();

    /// <summary>
    /// Step number -> step.
    /// </summary>
    public Dictionary<int, WorkflowTemplateElement> Elements { get; set; } = new();
}
