// SHELL: parameters only; the step itself is still to be written.
using Microsoft.AspNetCore.Components;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.User;

namespace Velranex.Core.Views.Components.CommonWizzardStep;

public class SelectUsersStep : ComponentBase
{
    [Parameter] public string SummaryText { get; set; }
    [Parameter] public Func<QueryObject, Task<IEnumerable<UserBaseData>>> DatasourceMethod { get; set; }
    [Parameter] public EventCallback<bool> UsersSelected { get; set; }
    [Parameter] public List<UserBaseData> SelectedUsers { get; set; }
    [Parameter] public EventCallback<List<UserBaseData>> SelectedUsersChanged { get; set; }
}
