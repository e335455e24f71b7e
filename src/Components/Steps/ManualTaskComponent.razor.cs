/*
 * Renders a read-only view of a manual task step. The step is first handed to
 * WorkflowTaskComponent, and then two dense, filled MudField boxes show the step's Task and
 * Description under localized labels. BuildRenderTree builds all of the output on every render
 * from the Step parameter and the injected localization service, and no state is kept between
 * renders.
 */
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Views.Components.Base;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Threading.Tasks;

namespace Velranex.Workflow.Views.Components.Steps;

public class ManualTaskComponent : ClinSysComponentBase
{
    #region GeneralProperties

    [Parameter] public ManualTaskInstance Step { get; set; } = default!;
    [Inject] private ILocalizationService localization { get; set; } = default!;

    #endregion

    #region Methods

    protected override Task OnParametersSetAsync()
    {
        return base.OnParametersSetAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed constants tied to each source position so Blazor's diff can
        // match frames across renders. Any element added here needs its own unused number.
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
            content.AddContent(8, Step.Task);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\r\n\r\n");

        builder.OpenComponent<MudField>(10);
        builder.AddAttribute(11, "Margin", Margin.Dense);
        builder.AddAttribute(12, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.Description));
        builder.AddAttribute(13, "Variant", Variant.Filled);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
        {
            // A null, empty or whitespace-only Description renders as an empty string, so "  "
            // shows an empty field. Task in the field above is passed through unchanged.
            content.AddContent(15, string.IsNullOrWhiteSpace(Step.Description) ? string.Empty : Step.Description);
        }));
        builder.CloseComponent();
    }

    #endregion
}
