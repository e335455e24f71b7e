/*
 * Three abstract levels hold what all steps share: the element, then the step with its chain links
 * and Delay, then the task with its assignee. System.Text.Json writes a "$type" property holding
 * the concrete class name and reads it back to pick the class; since the base is abstract, JSON
 * read as WorkflowElementInstance must carry a "$type" naming one of the eleven listed classes.
 * Each discriminator is the class name, the same text as its StepInstanceTypes value, so a new
 * step class needs both a JsonDerivedType line and an enum value. Serializing a subclass not
 * listed writes it as its nearest listed ancestor.
 */
using System.Text.Json.Serialization;
using Velranex.Workflow.Shared;

namespace Velranex.Workflow.Models.WorkflowElements.Instance;

/// <summary>
/// A step of a running workflow. Type names its StepInstanceTypes value, which is its class name.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "$type", UnknownDerivedTypeHandling = JsonUnknownDerivedTypeHandling.FallBackToNearestAncestor)]
[JsonDerivedType(typeof(ManualTaskInstance), nameof(ManualTaskInstance))]
[JsonDerivedType(typeof(BadgeTaskInstance), nameof(BadgeTaskInstance))]
[JsonDerivedType(typeof(DiaryTaskInstance), nameof(DiaryTaskInstance))]
[JsonDerivedType(typeof(FillFormTaskInstance), nameof(FillFormTaskInstance))]
[JsonDerivedType(typeof(EvaluateFormTaskInstance), nameof(EvaluateFormTaskInstance))]
[JsonDerivedType(typeof(SubWorkflowTaskInstance), nameof(SubWorkflowTaskInstance))]
[JsonDerivedType(typeof(NotificationStepInstance), nameof(NotificationStepInstance))]
[JsonDerivedType(typeof(NotificationTemplateStepInstance), nameof(NotificationTemplateStepInstance))]
[JsonDerivedType(typeof(TimingStepInstance), nameof(TimingStepInstance))]
[JsonDerivedType(typeof(CreateUserRelationshipStepInstance), nameof(CreateUserRelationshipStepInstance))]
[JsonDerivedType(typeof(RemoveUserRelationshipStepInstance), nameof(RemoveUserRelationshipStepInstance))]
public abstract class WorkflowElementInstance
{
    public int? ElementId { get; set; }

    public string Type { get; set; }

    public WorkflowElementStatus Status { get; set; }

    public DateTimeOffset? EndedAt { get; set; }

    /// <summary>
    /// How much the step counts towards the instance's progress.
    /// </summary>
    public int Weight { get; set; } = 1;
}

public abstract class WorkflowStepInstance : WorkflowElementInstance
{
    /// <summary>
    /// Nullable, so a step can have no step before or after it.
    /// </summary>
    public int? PreviousId { get; set; }

    public int? NextId { get; set; }

    public TimeSpan? Delay { get; set; }
}

public abstract class WorkflowTaskInstance : WorkflowStepInstance
{
    public string AssigneeRole { get; set; }

    public bool Skippable { get; set; }
}
