// SHELL: parameters only; the wizard itself is still to be written.
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Velranex.Core.Views.Components.Wizard;

public class Wizard : ComponentBase
{
    [Parameter] public string Title { get; set; }
    [Parameter] public string Description { get; set; }
    [Parameter] public Color ActiveStepColor { get; set; }
    [Parameter] public bool HideDoneButton { get; set; }
    [Parameter] public WizardStep ActiveStep { get; set; }
    [Parameter] public EventCallback<WizardStep> ActiveStepChanged { get; set; }
    [Parameter] public RenderFragment WizardSteps { get; set; }

    public void Reset() { }
}
