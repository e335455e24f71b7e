// SHELL: parameters only; the grid itself is still to be written.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;

namespace Velranex.Core.Views.Components.DataGrid;

public class DataGridColumn<TUiResult> : ComponentBase
{
    [Parameter] public Expression<Func<TUiResult, object>> Property { get; set; }
    [Parameter] public string Title { get; set; }
    [Parameter] public RenderFragment<TUiResult> CellTemplate { get; set; }
    [Parameter] public bool Sticky { get; set; }
    [Parameter] public bool Filterable { get; set; }
    [Parameter] public bool Sortable { get; set; }
}
