/*
 * Renders a step that removes a relationship between users. A centred row of three avatars shows
 * the step's PreviousId, its own ElementId and its NextId. The middle avatar is large and uses the
 * info colour, while the outer two are medium and use the default colour. Below the row, three
 * fields show the relationship type id and the upper and lower roles, each with a label resolved
 * through the localization service. Only the Step parameter is read, and nothing is loaded or kept
 * between renders.
 */
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Views.Components.Base;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Velranex.Workflow.Views.Components.Steps;

public class RemoveUserRelationshipStepComponent : ClinSysComponentBase
{
    #region GeneralProperties

    [Parameter] public RemoveUserRelationshipStepInstance Step { get; set; } = default!;

    [Inject] private ILocalizationService localization { get; set; } = default!;

    #endregion

    #region Methods

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With Row set, MudStack lays the avatars out horizontally, Spacing 2 separates them, and
        // the mb-5 class leaves a bottom margin before the fields. Justify and AlignItems are
        // passed in their nullable enum forms.
        builder.OpenComponent<MudStack>(0);
        builder.AddAttribute(1, "Class", "mb-5");
        builder.AddAttribute(2, "Justify", (Justify?)Justify.Center);
        builder.AddAttribute(3, "AlignItems", (AlignItems?)AlignItems.Center);
        builder.AddAttribute(4, "Row", true);
        builder.AddAttribute(5, "Spacing", 2);
        // The avatars are built inside the stack's ChildContent fragment with that fragment's own
        // builder. Its numbering continues from 7, so no sequence number in this method repeats.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(stack =>
        {
            stack.OpenComponent<MudAvatar>(7);
            stack.AddAttribute(8, "Size", Size.Medium);
            stack.AddAttribute(9, "Color", Color.Default);
            stack.AddAttribute(10, "ChildContent", (RenderFragment)(avatar =>
            {
                // The order runs previous, current, next from left to right, and each id is
                // written as the avatar's text content.
                avatar.AddContent(11, Step.PreviousId);
            }));
            stack.CloseComponent();
            stack.AddMarkupContent(12, "\r\n    ");

            stack.OpenComponent<MudAvatar>(13);
            stack.AddAttribute(14, "Size", Size.Large);
            stack.AddAttribute(15, "Color", Color.Info);
            stack.AddAttribute(16, "ChildContent", (RenderFragment)(avatar =>
            {
                avatar.AddContent(17, Step.ElementId);
            }));
            stack.CloseComponent();
            stack.AddMarkupContent(18, "\r\n\r\n    ");

            stack.OpenComponent<MudAvatar>(19);
            stack.AddAttribute(20, "Size", Size.Medium);
            stack.AddAttribute(21, "Color", Color.Default);
            stack.AddAttribute(22, "ChildContent", (RenderFragment)(avatar =>
            {
                avatar.AddContent(23, Step.NextId);
            }));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
        // The outer builder resumes at 24, after the numbers used inside the stack fragment.
        builder.AddMarkupContent(24, "\r\n\r\n");

        builder.OpenComponent<MudField>(25);
        builder.AddAttribute(26, "Margin", Margin.Dense);
        builder.AddAttribute(27, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.RelationshipType));
        builder.AddAttribute(28, "Variant", Variant.Filled);
        builder.AddAttribute(29, "ChildContent", (RenderFragment)(content =>
        {
            // TypeId, UpperRole and LowerRole are shown as stored, without localization or case
            // change. Only their labels are localized.
            content.AddContent(30, Step.TypeId);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(31, "\r\n\r\n");

        builder.OpenComponent<MudField>(32);
        builder.AddAttribute(33, "Margin", Margin.Dense);
        builder.AddAttribute(34, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.UpperRole));
        builder.AddAttribute(35, "Variant", Variant.Filled);
        builder.AddAttribute(36, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(37, Step.UpperRole);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(38, "\r\n\r\n");

        builder.OpenComponent<MudField>(39);
        builder.AddAttribute(40, "Margin", Margin.Dense);
        builder.AddAttribute(41, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.LowerRole));
        builder.AddAttribute(42, "Variant", Variant.Filled);
        builder.AddAttribute(43, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(44, Step.LowerRole);
        }));
        builder.CloseComponent();
    }

    #endregion
}
