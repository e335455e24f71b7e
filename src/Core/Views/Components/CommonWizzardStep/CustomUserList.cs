// SHELL: parameters only; the user list itself is still to be written.
using Microsoft.AspNetCore.Components;
using Velranex.Core.Models.User;
using Velranex.Core.Shared.User;

namespace Velranex.Core.Views.Components.CommonWizzardStep;

public class CustomUserList : ComponentBase
{
    [Parameter] public List<UserDisplayProperty> UserSearchDisplayProperties { get; set; }
    [Parameter] public List<UserBaseData> SelectedUsers { get; set; }
    [Parameter] public EventCallback<List<UserBaseData>> SelectedUsersChanged { get; set; }
}
