// SHELL: parameters only; the wizard itself is still to be written.
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Velranex.Core.Views.Components.Wizard;

public class WizardStep : ComponentBase
{
    [Parameter] public string Description { get; set; }
    [Parameter] public bool CanGoForward { get; set; } = true;
    [Parameter] public RenderFragment ChildContent { get; set; }

    public void SetSeverity(Severity severity) { }

    public void Refresh() { }
}
