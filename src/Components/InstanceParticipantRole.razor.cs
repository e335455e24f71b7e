/*
 * Renders one participant-role row as a centered MudBlazor grid with two cells: a read-only field
 * showing the selected role's key in upper case, and a user selector bound to that role's user.
 * Both cells are built by hand through RenderTreeBuilder. When MainParticipantRoleKey is null, the
 * role field is drawn filled and the selector is disabled. A user picked in the selector is
 * written onto SelectedTemplateParticipantRole and then passed to the parent through UserSelected.
 */
using Velranex.Core.Interfaces.Services;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.Language;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Velranex.Core.Shared.User;
using Velranex.Core.Views.Components.Base;
using Velranex.Core.Views.Components.User;
using Velranex.Core.Models.User;

namespace Velranex.Workflow.Views.Components
{
    public class InstanceParticipantRole:ClinSysComponentBase
    {
        #region Parameters

        [Parameter] public EventCallback<UserBaseData> UserSelected { get; set; }

        /// <summary>
        /// SelectedUserChanged assigns the picked user to this object in place, so the parent sees
        /// the change on its own instance.
        /// </summary>
        [Parameter] public SelectedTemplateParticipantRole SelectedTemplateParticipantRole { get; set; }


        /// <summary>
        /// Only checked for null: null disables the user selector and switches the role field from
        /// outlined to filled.
        /// </summary>
        [Parameter] public string MainParticipantRoleKey { get; set; }

        [Parameter] public List<UserDisplayProperty> UsersDisplayProperties { get; set; }

        #endregion

        #region Rendering

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "Justify", Justify.Center);
            // The sequence numbers here and in the two render helpers are fixed literals. Blazor
            // matches frames between renders by them, so they must not be computed.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<MudItem>(3);
                gridBuilder.AddAttribute(4, "xs", 12);
                gridBuilder.AddAttribute(5, "sm", 6);
                gridBuilder.AddAttribute(6, "md", 4);
                gridBuilder.AddAttribute(7, "ChildContent", (RenderFragment)RenderRoleField);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<MudItem>(15);
                gridBuilder.AddAttribute(16, "xs", 12);
                gridBuilder.AddAttribute(17, "sm", 6);
                gridBuilder.AddAttribute(18, "md", 4);
                gridBuilder.AddAttribute(19, "ChildContent", (RenderFragment)RenderUserSelector);
                gridBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderRoleField(RenderTreeBuilder builder)
        {
            var roleVariant = MainParticipantRoleKey == null ? Variant.Filled : Variant.Outlined;

            builder.OpenComponent<MudField>(8);
            builder.AddAttribute(9, "Label", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.RoleLabel));
            builder.AddAttribute(10, "Margin", Margin.Dense);
            builder.AddAttribute(11, "Variant", roleVariant);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                // A null role renders no content, leaving the field empty.
                fieldBuilder.AddContent(13, SelectedTemplateParticipantRole?.Key.ToUpper());
            }));
            builder.CloseComponent();
        }

        private void RenderUserSelector(RenderTreeBuilder builder)
        {
            builder.OpenComponent<VelranexUserSelector>(20);
            builder.AddAttribute(21, "Label", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.UserLabel));
            builder.AddAttribute(22, "SelectedUser", SelectedTemplateParticipantRole?.User);
            // The handler is created with this component as its receiver.
            builder.AddAttribute(23, "SelectedUserChanged", EventCallback.Factory.Create<UserBaseData>(this, SelectedUserChanged));
            builder.AddAttribute(24, "Disabled", MainParticipantRoleKey == null);
            builder.AddAttribute(25, "UserSearchDisplayProperties", UsersDisplayProperties);
            builder.AddAttribute(26, "Required", true);
            builder.CloseComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Updates the role before awaiting the callback, so a parent reading
        /// SelectedTemplateParticipantRole inside UserSelected already sees the new user.
        /// </summary>
        private async void SelectedUserChanged(UserBaseData userdata)
        {
            if (SelectedTemplateParticipantRole != null) 
            {
                SelectedTemplateParticipantRole.User = userdata;
            }
            await UserSelected.InvokeAsync(userdata);
        }


        #endregion

        #region Injects

        /// <summary>
        /// Supplies the localized role and user labels.
        /// </summary>
        [Inject] private ILocalizationService localization { get; set; } = default!;
        [Inject] private IUserService userService { get; set; } = default!;

        #endregion

    }
}
