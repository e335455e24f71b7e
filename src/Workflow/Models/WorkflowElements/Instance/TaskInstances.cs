/*
 * Task instance classes: each derives from WorkflowTaskInstance, so every one has an AssigneeRole
 * and a Skippable flag, and adds the settings of its own step type.
 */
namespace Velranex.Workflow.Models.WorkflowElements.Instance;

public class ManualTaskInstance : WorkflowTaskInstance
{
    public string Task { get; set; }

    public string Description { get; set; }
}

public class BadgeTaskInstance : WorkflowTaskInstance
{
    public int BadgeId { get; set; }
}

public class DiaryTaskInstance : WorkflowTaskInstance
{
    public string DiaryName { get; set; }

    public string Condition { get; set; }
}

public class FillFormTaskInstance : WorkflowTaskInstance
{
    public int FormSchemaId { get; set; }

    public string AssignerRole { get; set; }

    public string TargetRole { get; set; }

    public string EvaluatorRole { get; set; }
}

public class EvaluateFormTaskInstance : WorkflowTaskInstance
{
    public int FillFormTaskId { get; set; }

    public string EvaluatorRole { get; set; }
}

/// <summary>
/// With Participants set to { "reviewer": "manager" }, the sub-workflow's reviewer role is filled
/// by whoever holds the manager role in this workflow.
/// </summary>
public class SubWorkflowTaskInstance : WorkflowTaskInstance
{
    /// <summary>
    /// The sub-workflow's template id.
    /// </summary>
    public int WorkflowId { get; set; }

    /// <summary>
    /// Sub-workflow role key -> role key of this workflow that fills it.
    /// </summary>
    public Dictionary<string, string> Participants { get; set; } = new();
}
