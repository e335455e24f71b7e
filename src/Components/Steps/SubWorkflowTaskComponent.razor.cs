/*
 * Shows a step that starts a sub-workflow as the shared task view, the localized name of the
 * workflow template the step points to, and one field per participant. OnParametersSetAsync
 * queries the template service with the step's WorkflowId and keeps the first match.
 * BuildRenderTree reads that template and shows an empty name when none is loaded, including while
 * the query is still pending.
 */
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Views.Components.Base;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Velranex.Core.Interfaces.Services;
using System.Linq;
using System.Threading.Tasks;

namespace Velranex.Workflow.Views.Components.Steps;

public class SubWorkflowTaskComponent : ClinSysComponentBase
{
    #region GeneralProperties

    [Parameter] public SubWorkflowTaskInstance Step { get; set; } = default!;
    [Inject] private IWorkflowTemplateService workFlowTemplateService { get; set; } = default!;
    [Inject] private ILocalizationService localization { get; set; } = default!;
    private WorkflowTemplate workFlowTemplate;

    #endregion

    #region Methods

    protected override async Task OnParametersSetAsync()
    {
        QueryObject queryObject = new();
        // The return value of AddFilter is assigned back to queryObject. The filter is on the
        // field named EntryId with the step's WorkflowId as its value.
        queryObject = queryObject.AddFilter("EntryId", Step.WorkflowId);

        // FirstOrDefault leaves the field null when no template matches, and the render code
        // handles that case.
        workFlowTemplate = (await workFlowTemplateService.Get(queryObject)).FirstOrDefault();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<WorkflowTaskComponent>(0);
        builder.AddAttribute(1, "Step", (WorkflowTaskInstance)Step);
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\r\n\r\n");

        builder.OpenComponent<MudField>(3);
        builder.AddAttribute(4, "Margin", Margin.Dense);
        builder.AddAttribute(5, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.Task));
        builder.AddAttribute(6, "Variant", Variant.Filled);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
        {
            // A null template gives an empty string. Otherwise the template's Name goes through
            // the localization service with an empty-string default.
            content.AddContent(8, workFlowTemplate == null ? string.Empty : localization.GetStringOrDefault(workFlowTemplate.Name, ""));
        }));
        builder.CloseComponent();

        // Step.Participants is enumerated without a null check, so it must be set, and an empty
        // collection adds no fields. Each entry gets the same Participant label and shows its Key
        // upper-cased, so a key "reviewer" renders as REVIEWER. Sequence numbers 9 to 14 repeat
        // for each entry.
        foreach (var item in Step.Participants)
        {
            builder.OpenComponent<MudField>(9);
            builder.AddAttribute(10, "Margin", Margin.Dense);
            builder.AddAttribute(11, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.Participant));
            builder.AddAttribute(12, "Variant", Variant.Filled);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(14, item.Key.ToUpper());
            }));
            builder.CloseComponent();
        }
    }

    #endregion
}
