/*
 * Shows a notification step read-only. The output is the shared step view from
 * WorkflowStepComponent, the target role in upper case, one disabled chip per notification type,
 * and then the subject and message fields. BuildRenderTree produces everything from the Step
 * parameter, and labels are resolved through the localization service on each render.
 */
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Views.Components.Base;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Velranex.Workflow.Views.Components.Steps;

public class NotificationStepComponent : ClinSysComponentBase
{
    #region GeneralProperties

    [Parameter] public NotificationStepInstance Step { get; set; } = default!;

    [Inject] private ILocalizationService localization { get; set; } = default!;

    #endregion

    #region Methods

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<WorkflowStepComponent>(0);
        builder.AddAttribute(1, "Step", (WorkflowStepInstance)Step);
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\r\n\r\n");

        builder.OpenComponent<MudField>(3);
        builder.AddAttribute(4, "Margin", Margin.Dense);
        builder.AddAttribute(5, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.TargetRole));
        builder.AddAttribute(6, "Variant", Variant.Filled);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
        {
            // TargetRole must be non-null when the step renders, because ToUpper is called on it
            // directly. ToUpper follows the current culture.
            content.AddContent(8, Step.TargetRole.ToUpper());
        }));
        builder.CloseComponent();

        // A null NotificationTypes list and an empty one both render no chips, and then the
        // subject field follows the role field directly.
        if (Step.NotificationTypes != null)
        {
            foreach (NotificationType type in Step.NotificationTypes)
            {
                // Every loop pass reuses sequence numbers 9 to 12, which Blazor allows, so the
                // chips are matched by position between renders. Disabled makes each chip
                // display-only, and each chip shows the enum member's name in upper case.
                builder.OpenComponent<MudChip<string>>(9);
                builder.AddAttribute(10, "Disabled", true);
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(content =>
                {
                    content.AddContent(12, type.ToString().ToUpper());
                }));
                builder.CloseComponent();
            }
        }

        builder.OpenComponent<MudField>(13);
        builder.AddAttribute(14, "Margin", Margin.Dense);
        builder.AddAttribute(15, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.Subject));
        builder.AddAttribute(16, "Variant", Variant.Filled);
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(content =>
        {
            // Subject and Message are shown as stored, with no case change, unlike the role and
            // type values above.
            content.AddContent(18, Step.Subject);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(19, "\r\n\r\n");

        builder.OpenComponent<MudField>(20);
        builder.AddAttribute(21, "Margin", Margin.Dense);
        builder.AddAttribute(22, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.Message));
        builder.AddAttribute(23, "Variant", Variant.Filled);
        builder.AddAttribute(24, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(25, Step.Message);
        }));
        builder.CloseComponent();
    }

    #endregion
}
