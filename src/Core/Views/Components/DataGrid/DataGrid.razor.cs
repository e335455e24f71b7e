/*
 * Runs a MudDataGrid in server mode: LoadPage turns the grid's filter and sort state into
 * QueryFilter and QuerySorting lists and computes offset and limit from the page. It then calls
 * DataSource for the rows and FilteredItemsCount for the total. Each row DataSource returns must
 * be a TUiResult, or the Cast in LoadPage throws. The page size starts at the first
 * PageSizeOptions entry, can be replaced after the first render by a size kept in localStorage,
 * and is written back when the user changes it.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.Technical.Query.Filter;
using Velranex.Core.Models.Technical.Query.Sorting;

namespace Velranex.Core.Views.Components.DataGrid;

/// <summary>
/// A server-paged grid: each page, sort and filter change asks DataSource for the rows and
/// FilteredItemsCount for the total.
/// </summary>
[CascadingTypeParameter(nameof(TUiResult))]
public partial class DataGrid<TBackendResult, TUiResult>
{
    [Inject] private IJSRuntime js { get; set; }

    [Parameter] public string Header { get; set; }
    [Parameter] public Func<IEnumerable<QueryFilter>, IEnumerable<QuerySorting>, int, int, Task<IEnumerable<TBackendResult>>> DataSource { get; set; }
    [Parameter] public Func<IEnumerable<QueryFilter>, Task<int>> FilteredItemsCount { get; set; }
    [Parameter] public int[] PageSizeOptions { get; set; }
    [Parameter] public bool VerticalAlginTop { get; set; }
    [Parameter] public (Expression<Func<TUiResult, object>> Property, SortDirection Direction)? DefaultSorting { get; set; }
    [Parameter] public string Class { get; set; }

    /// <summary>
    /// The browser's localStorage key under which the page size the user chose is kept.
    /// </summary>
    [Parameter] public string UserPreferenceStorageKey { get; set; }
    [Parameter] public bool Striped { get; set; }
    [Parameter] public RenderFragment DataGridToolBarContent { get; set; }
    [Parameter] public RenderFragment DataGridColumns { get; set; }
    [Parameter] public RenderFragment<TUiResult> RowDetailsTemplate { get; set; }
    [Parameter] public RenderFragment<TUiResult> DataGridRowActions { get; set; }

    private MudDataGrid<TUiResult> grid;

    /// <summary>
    /// Null without RowDetailsTemplate, since MudDataGrid adds a child row to every row otherwise.
    /// </summary>
    private RenderFragment<CellContext<TUiResult>> RowDetails =>
        RowDetailsTemplate is null ? null : cell => RowDetailsTemplate(cell.Item);
    private int rowsPerPage;
    private bool pageSizeRead;

    protected override void OnInitialized()
    {
        // With no options the size is 10; an empty array gives FirstOrDefault's 0, since 0 is not
        // null.
        rowsPerPage = PageSizeOptions?.FirstOrDefault() ?? 10;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // localStorage is reached through JS interop, which works only once the component has
        // rendered, so the stored size is read a single time after the first render.
        if (!firstRender)
            return;
        if (UserPreferenceStorageKey is not null
            && int.TryParse(await js.InvokeAsync<string>("localStorage.getItem", UserPreferenceStorageKey), out var stored)
            && PageSizeOptions?.Contains(stored) != false)
        {
            rowsPerPage = stored;
        }
        // pageSizeRead marks the stored size as settled, and StateHasChanged re-renders because
        // OnAfterRenderAsync does not cause a render by itself.
        pageSizeRead = true;
        StateHasChanged();
    }

    private async Task PageSizeChanged(int size)
    {
        rowsPerPage = size;
        // Without a key, the choice lasts only for this component instance.
        if (UserPreferenceStorageKey is not null)
            await js.InvokeVoidAsync("localStorage.setItem", UserPreferenceStorageKey, size.ToString());
    }

    private async Task<GridData<TUiResult>> LoadPage(GridState<TUiResult> state)
    {
        var filters = state.FilterDefinitions.Select(ToQueryFilter).Where(x => x is not null).ToList();
        var sorting = state.SortDefinitions
            .Select(x => new QuerySorting { PropertyName = x.SortBy, Descending = x.Descending }).ToList();
        // Page is zero-based, so the third page at 25 rows asks for offset 50 and limit 25.
        var items = await DataSource(filters, sorting, state.Page * state.PageSize, state.PageSize);
        // The count gets the same filters but no sorting or paging, so it is the total across all
        // pages.
        return new GridData<TUiResult>
        {
            Items = items.Cast<TUiResult>().ToList(),
            TotalItems = await FilteredItemsCount(filters)
        };
    }

    /// <summary>
    /// A column filter as the backend takes it; operators it has no counterpart for and filters
    /// without a value are left out.
    /// </summary>
    private static QueryFilter ToQueryFilter(IFilterDefinition<TUiResult> filter)
    {
        // Only the string Contains operator maps to Contains, and the equality operators of
        // string, number, enum, boolean and date map to Equal; every other operator yields null.
        FilterType? type = filter.Operator switch
        {
            FilterOperator.String.Contains => FilterType.Contains,
            FilterOperator.String.Equal or FilterOperator.Number.Equal or FilterOperator.Enum.Is
                or FilterOperator.Boolean.Is or FilterOperator.DateTime.Is => FilterType.Equal,
            _ => null
        };
        // A null here is removed in LoadPage, so such a column filter never reaches the backend.
        return type is null || filter.Value is null ? null
            : new QueryFilter { Name = filter.Column?.PropertyName, Value = filter.Value, FilterType = type.Value, CaseSensitive = false };
    }

    /// <summary>
    /// Reloads with the current page, sorting and filters.
    /// </summary>
    public Task RefreshPageData() => grid.ReloadServerData();

    public async Task RefreshData()
    {
        // On the first page the grid is reloaded directly; on any other page, moving to the first
        // page triggers the server load itself.
        if (grid.CurrentPage == 0)
            await grid.ReloadServerData();
        else
            grid.NavigateTo(Page.First);
    }
}
