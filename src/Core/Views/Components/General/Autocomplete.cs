// SHELL: parameters only; the autocomplete itself is still to be written.
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Velranex.Core.Shared.General;

namespace Velranex.Core.Views.Components.General;

public class Autocomplete<T> : ComponentBase
{
    [Parameter] public Variant Variant { get; set; }
    [Parameter] public Margin Margin { get; set; }
    [Parameter] public T SelectedValue { get; set; }
    [Parameter] public EventCallback<T> SelectedValueChanged { get; set; }
    [Parameter] public VelranexSelectionMode SelectionMode { get; set; }
    [Parameter] public bool Required { get; set; }
    [Parameter] public string Label { get; set; }
    [Parameter] public string RequiredError { get; set; }
    [Parameter] public string ErrorText { get; set; }
    [Parameter] public string Placeholder { get; set; }
    [Parameter] public bool Clearable { get; set; }
    [Parameter] public Func<string, Task<IEnumerable<T>>> SearchFunc { get; set; }
    [Parameter] public Func<T, string> ToStringFunc { get; set; }
}
