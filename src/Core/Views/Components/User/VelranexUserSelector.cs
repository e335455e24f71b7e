// SHELL: parameters only; the user picker itself is still to be written.
using Microsoft.AspNetCore.Components;
using Velranex.Core.Models.User;
using Velranex.Core.Shared.User;

namespace Velranex.Core.Views.Components.User;

public class VelranexUserSelector : ComponentBase
{
    [Parameter] public string Label { get; set; }
    [Parameter] public string Placeholder { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public bool Required { get; set; }
    [Parameter] public List<UserDisplayProperty> UserSearchDisplayProperties { get; set; }
    [Parameter] public int? SelectedUserId { get; set; }
    [Parameter] public EventCallback<int?> SelectedUserIdChanged { get; set; }
    [Parameter] public UserBaseData SelectedUser { get; set; }
    [Parameter] public EventCallback<UserBaseData> SelectedUserChanged { get; set; }
}
