namespace Velranex.Workflow.Shared;

public enum WorkflowStatus
{
    Pending,
    Active,
    Completed,
    Failed,
    Stopped
}

public enum WorkflowElementStatus
{
    Created,
    Queued,
    Running,
    Failed,
    Completed
}

/// <summary>
/// The step types of a template element's Type.
/// </summary>
public enum StepTypes
{
    ManualTask,
    BadgeTask,
    DiaryTask,
    FillFormTask,
    EvaluateFormTask,
    SubWorkflowTask,
    NotificationStep,
    NotificationTemplateStep,
    TimingStep,
    CreateUserRelationshipStep,
    RemoveUserRelationshipStep
}

/// <summary>
/// The step types of an instance element's Type: the name of its instance class.
/// </summary>
public enum StepInstanceTypes
{
    ManualTaskInstance,
    BadgeTaskInstance,
    DiaryTaskInstance,
    FillFormTaskInstance,
    EvaluateFormTaskInstance,
    SubWorkflowTaskInstance,
    NotificationStepInstance,
    NotificationTemplateStepInstance,
    TimingStepInstance,
    CreateUserRelationshipStepInstance,
    RemoveUserRelationshipStepInstance
}

public enum NotificationType
{
    Email,
    Sms,
    Push
}
