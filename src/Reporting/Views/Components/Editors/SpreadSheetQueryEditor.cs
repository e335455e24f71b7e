// SHELL: parameters only; the editor itself is still to be written.
using Microsoft.AspNetCore.Components;
using Velranex.Reporting.Models.Output;
using Velranex.Reporting.Models.Query;

namespace Velranex.Reporting.Views.Components.Editors;

public class SpreadSheetQueryEditor : ComponentBase
{
    [Parameter] public List<RequiredOutputTypeAndColumns> RequiredTypesAndColumns { get; set; }
    [Parameter] public EventCallback<SpreadsheetQuery> QueryChanged { get; set; }

    public bool ValidateQuery() => false;
}
