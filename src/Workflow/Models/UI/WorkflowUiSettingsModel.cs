/*
 * Per-page UI settings of the workflow module, kept as one UiSettingsModel among others.
 * WorkflowOperationDynamic finds this model and hands it to its UiSettingsSelector, which picks
 * one of the Operations lists below to decide which step operations are allowed.
 */
using Velranex.Core.Models.UI;
using Velranex.Core.Shared.UI;
using Velranex.Core.Shared.User;

namespace Velranex.Workflow.Models.UI;

/// <summary>
/// The workflow module's UI settings: one section per page. A page whose section is missing is
/// not shown.
/// </summary>
public class WorkflowUiSettingsModel : UiSettingsModel
{
    public WorkflowTemplatesUiSettings WorkflowTemplates { get; set; }

    public OwnWorkflowUiSettings OwnWorkflow { get; set; }

    public StartWorkflowUiSettings StartWorkflow { get; set; }

    public StartWorkflowBulkUiSettings StartWorkflowBulk { get; set; }
}

public class WorkflowTemplatesUiSettings
{
    /// <summary>
    /// IsAllowed answers false for an operation not in this list, so the empty list it starts with
    /// allows none.
    /// </summary>
    public List<UiOperation> Operations { get; set; } = new();
}

public class OwnWorkflowUiSettings
{
    public List<UiOperation> Operations { get; set; } = new();

    public List<UserDisplayProperty> ParticipantSearchUserProperties { get; set; } = new();
}

public class StartWorkflowUiSettings
{
    public List<UserDisplayProperty> AddUserSearchProperties { get; set; } = new();

    public List<UserDisplayProperty> ParticipantDisplay { get; set; } = new();
}

public class StartWorkflowBulkUiSettings
{
    public List<UserDisplayProperty> StaticParticipantDisplay { get; set; } = new();
}
