using Microsoft.AspNetCore.Components;
using Velranex.Core.Models.General;
using Velranex.Core.Models.UI;
using Velranex.Core.Shared.UI;
using Velranex.Core.Views.Components.Base;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.UI;
using Velranex.Workflow.Models.WorkflowElements.Instance;

namespace Velranex.Workflow.Views.WorkflowExtension;

/// <summary>
/// An instance's steps with the step operations the UI settings allow, run through the instance service.
/// </summary>
public partial class WorkflowOperationDynamic
{
    [Inject] private IWorkflowInstanceService workflowInstanceService { get; set; }

    [Inject] private IReadOnlyDictionary<string, UiSettingsModel> uiSettings { get; set; }

    [Parameter] public WorkflowInstanceHeader WorkflowInstance { get; set; }

    /// <summary>
    /// Gets the service's result after each operation.
    /// </summary>
    [Parameter] public EventCallback<BackendResult> UpdateEntityCallback { get; set; }

    /// <summary>
    /// Picks the allowed operations out of the workflow UI settings.
    /// </summary>
    [Parameter] public Func<WorkflowUiSettingsModel, List<UiOperation>> UiSettingsSelector { get; set; }

    private bool IsAllowed(UiOperation operation)
    {
        var settings = UiElement.FindModel<WorkflowUiSettingsModel>(uiSettings);
        return settings is not null && (UiSettingsSelector?.Invoke(settings)?.Contains(operation) ?? false);
    }

    private async Task Run(Func<WorkflowInstanceElementId, Task<BackendResult>> operation, WorkflowInstanceElementId id)
        => await UpdateEntityCallback.InvokeAsync(await operation(id));
}
