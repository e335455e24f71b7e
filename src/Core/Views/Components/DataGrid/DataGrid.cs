// SHELL: parameters only; the grid itself is still to be written.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Velranex.Core.Models.Technical.Query.Filter;
using Velranex.Core.Models.Technical.Query.Sorting;

namespace Velranex.Core.Views.Components.DataGrid;

[CascadingTypeParameter(nameof(TUiResult))]
public class DataGrid<TBackendResult, TUiResult> : ComponentBase, IDataGrid<TUiResult>
{
    [Parameter] public string Header { get; set; }
    [Parameter] public Func<IEnumerable<QueryFilter>, IEnumerable<QuerySorting>, int, int, Task<IEnumerable<TBackendResult>>> DataSource { get; set; }
    [Parameter] public Func<IEnumerable<QueryFilter>, Task<int>> FilteredItemsCount { get; set; }
    [Parameter] public int[] PageSizeOptions { get; set; }
    [Parameter] public bool VerticalAlginTop { get; set; }
    [Parameter] public (Expression<Func<TUiResult, object>> Property, SortDirection Direction)? DefaultSorting { get; set; }
    [Parameter] public string Class { get; set; }
    [Parameter] public string UserPreferenceStorageKey { get; set; }
    [Parameter] public bool Striped { get; set; }
    [Parameter] public RenderFragment DataGridToolBarContent { get; set; }
    [Parameter] public RenderFragment DataGridColumns { get; set; }
    [Parameter] public RenderFragment<TUiResult> RowDetailsTemplate { get; set; }
    [Parameter] public RenderFragment<TUiResult> DataGridRowActions { get; set; }

    public Task RefreshPageData() => Task.CompletedTask;

    public Task RefreshData() => Task.CompletedTask;
}
