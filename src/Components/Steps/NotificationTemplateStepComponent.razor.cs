/*
 * Displays a notification-template step as the shared step view, the upper-cased target role and
 * the name of the template the step refers to. Each time parameters are set, OnParametersSetAsync
 * loads the template by the step's TemplateId into a private field, and BuildRenderTree reads that
 * field. Blazor can render while the lookup is still pending, so the template-name field appears
 * only once a model is present.
 */
using Velranex.Communication.Interfaces.Services;
using Velranex.Communication.Models;
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Views.Components.Base;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Threading.Tasks;

namespace Velranex.Workflow.Views.Components.Steps;

public class NotificationTemplateStepComponent : ClinSysComponentBase
{
    #region GeneralProperties

    [Parameter] public NotificationTemplateStepInstance Step { get; set; } = default!;
    /// <summary>
    /// Holds the template loaded for the current Step. It is null until the first lookup completes,
    /// or when the lookup yields null.
    /// </summary>
    private NotificationTemplateModel notificationTemplateModel;

    #endregion

    #region ServicesInjection

    [Inject] private INotificationTemplateService notificationTemplateService { get; set; } = default!;
    [Inject] private ILocalizationService localization { get; set; } = default!;

    #endregion

    #region Methods

    protected override async Task OnParametersSetAsync()
    {
        // Runs again whenever the parent passes parameters, so a changed TemplateId is reloaded.
        // The previous model stays in the field until the new result is assigned.
        notificationTemplateModel = await notificationTemplateService.GetNotificationTemplateById(Step.TemplateId);
    }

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
            // TargetRole must be non-null here, because ToUpper is called on it directly.
            content.AddContent(8, Step.TargetRole.ToUpper());
        }));
        builder.CloseComponent();

        if (notificationTemplateModel != null)
        {
            builder.OpenComponent<MudField>(9);
            builder.AddAttribute(10, "Margin", Margin.Dense);
            builder.AddAttribute(11, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.NameOfTemplate));
            builder.AddAttribute(12, "Variant", Variant.Filled);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
            {
                // The stored Name is looked up through the localization service with an
                // empty-string default instead of being shown raw.
                content.AddContent(14, localization.GetStringOrDefault(notificationTemplateModel.Name, ""));
            }));
            builder.CloseComponent();
        }
    }

    #endregion
}
