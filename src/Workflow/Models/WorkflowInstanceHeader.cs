using Velranex.Core.Models.General.BaseClasses;
using Velranex.Core.Models.User;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Shared;

namespace Velranex.Workflow.Models;

/// <summary>
/// A workflow instance as a list shows it: Name and Description are its template's.
/// </summary>
public class WorkflowInstanceHeader : DescribedEntity
{
    public int TemplateId { get; set; }

    public WorkflowStatus Status { get; set; }

    public DateTimeOffset CreatedAt { get; set; }

    /// <summary>
    /// Role key -> the user in that role.
    /// </summary>
    public Dictionary<string, UserBaseData> Participants { get; set; } = new();

    public List<WorkflowElementInstance> CurrentElements { get; set; } = new();

    public int TotalStepWeight { get; set; }

    public int TotalExecutedStepWeight { get; set; }
}
