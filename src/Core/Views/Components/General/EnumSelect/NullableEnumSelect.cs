// SHELL: parameters only; the select itself is still to be written.
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Velranex.Core.Views.Components.General.EnumSelect;

public class NullableEnumSelect<TEnum, TTranslationsModelRoot> : ComponentBase where TEnum : struct, Enum
{
    [Parameter] public TEnum? SelectedValue { get; set; }
    [Parameter] public EventCallback<TEnum?> SelectedValueChanged { get; set; }
    [Parameter] public string Label { get; set; }
    [Parameter] public string Placeholder { get; set; }
    [Parameter] public Variant Variant { get; set; }
}
