/*
 * Step instance classes that run with no user task: they derive from WorkflowStepInstance, so
 * unlike the task classes they have no AssigneeRole or Skippable. Each adds the settings of its
 * own step type.
 */
using Velranex.Workflow.Shared;

namespace Velranex.Workflow.Models.WorkflowElements.Instance;

public class NotificationStepInstance : WorkflowStepInstance
{
    public string TargetRole { get; set; }

    public List<NotificationType> NotificationTypes { get; set; }

    public string Subject { get; set; }

    public string Message { get; set; }
}

public class NotificationTemplateStepInstance : WorkflowStepInstance
{
    public string TargetRole { get; set; }

    public int TemplateId { get; set; }
}

/// <summary>
/// Adds nothing of its own; the Delay it inherits is the only setting it carries.
/// </summary>
public class TimingStepInstance : WorkflowStepInstance
{
}

public class CreateUserRelationshipStepInstance : WorkflowStepInstance
{
    public int TypeId { get; set; }

    public string UpperRole { get; set; }

    public string LowerRole { get; set; }

    public List<int> TagIds { get; set; }
}

public class RemoveUserRelationshipStepInstance : WorkflowStepInstance
{
    public int TypeId { get; set; }

    public string UpperRole { get; set; }

    public string LowerRole { get; set; }
}
