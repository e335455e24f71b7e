// SHELL: parameters only; the component itself is still to be written.
using Microsoft.AspNetCore.Components;
using Velranex.Core.Models.General;
using Velranex.Core.Shared.UI;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.UI;

namespace Velranex.Workflow.Views.WorkflowExtension;

public class WorkflowOperationDynamic : ComponentBase
{
    [Parameter] public WorkflowInstanceHeader WorkflowInstance { get; set; }
    [Parameter] public EventCallback<BackendResult> UpdateEntityCallback { get; set; }
    [Parameter] public Func<WorkflowUiSettingsModel, List<UiOperation>> UiSettingsSelector { get; set; }
}
