using System.Linq.Expressions;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Views.Components.DataGrid;
using Xunit;

namespace Velranex.Workflow.Views.Tests;

/// <summary>
/// The grid's rules: what it hands its DataSource for sorts, pages and page sizes.
/// </summary>
public class DataGridTests : BunitContext, IAsyncLifetime
{
    public record Item(int EntryId, DateTime CreatedAt);

    private readonly List<Item> items = Enumerable.Range(1, 25).Select(i => new Item(i, DateTime.Today.AddDays(-i))).ToList();
    private readonly List<QueryObject> queries = new();

    public DataGridTests()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
    }

    public Task InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => base.DisposeAsync().AsTask();

    private IRenderedComponent<MudPopoverProvider> popovers;

    private IRenderedComponent<DataGrid<Item, Item>> RenderGrid()
    {
        popovers = Render<MudPopoverProvider>();
        return Render<DataGrid<Item, Item>>(p => p
            .Add(x => x.DataSource, async (f, s, o, l) => Page(QueryObject.FromBasicParts(f, s, o, l)))
            .Add(x => x.FilteredItemsCount, async f => items.Count)
            .Add(x => x.PageSizeOptions, new[] { 10, 20 })
            .Add(x => x.UserPreferenceStorageKey, "grid")
            .Add(x => x.DefaultSorting, ((Expression<Func<Item, object>>)(x => x.CreatedAt), SortDirection.Descending))
            .Add(x => x.DataGridColumns, b =>
            {
                b.OpenComponent<DataGridColumn<Item>>(0);
                b.AddAttribute(1, "Property", (Expression<Func<Item, object>>)(x => x.EntryId));
                b.AddAttribute(2, "CellTemplate", (RenderFragment<Item>)(item => c => c.AddContent(0, $"#{item.EntryId}")));
                b.CloseComponent();
                b.OpenComponent<DataGridColumn<Item>>(3);
                b.AddAttribute(4, "Property", (Expression<Func<Item, object>>)(x => x.CreatedAt));
                b.AddAttribute(5, "Sortable", false);
                b.CloseComponent();
            }));
    }

    /// <summary>
    /// Records the query and answers it from the items, sorted by EntryId or CreatedAt.
    /// </summary>
    private IEnumerable<Item> Page(QueryObject query)
    {
        queries.Add(query);
        var sorting = query.Sorting.Single();
        Func<Item, object> key = sorting.PropertyName == nameof(Item.EntryId) ? x => x.EntryId : x => x.CreatedAt;
        var sorted = sorting.Descending ? items.OrderByDescending(key) : items.OrderBy(key);
        return sorted.Skip(query.Offset.OffsetValue).Take(query.Limit.LimitValue);
    }

    private static string Describe(QueryObject query) =>
        $"{string.Join(",", query.Sorting.Select(x => x.PropertyName + (x.Descending ? " desc" : "")))} {query.Offset.OffsetValue}+{query.Limit.LimitValue}";

    private string FirstRowId(IRenderedComponent<DataGrid<Item, Item>> grid) => grid.Find("tbody tr td").TextContent.Trim();

    [Fact]
    public void DefaultSortThenAClickedHeaderAndThePagesReachTheDataSource()
    {
        var grid = RenderGrid();
        grid.WaitForAssertion(() => Assert.Equal("CreatedAt desc 0+10", Describe(queries.Last())));
        Assert.Equal("#1", FirstRowId(grid));
        Assert.Single(grid.FindAll(".sortable-column-header"));

        grid.Find(".sortable-column-header").Click();
        grid.Find(".sortable-column-header").Click();
        Assert.Equal("EntryId desc 0+10", Describe(queries.Last()));
        Assert.Equal("#25", FirstRowId(grid));

        grid.FindAll(".mud-table-pagination-actions button")[2].Click();
        Assert.Equal("EntryId desc 10+10", Describe(queries.Last()));
        Assert.Equal("#15", FirstRowId(grid));

        grid.InvokeAsync(() => grid.Instance.RefreshPageData());
        Assert.Equal("EntryId desc 10+10", Describe(queries.Last()));
        grid.InvokeAsync(() => grid.Instance.RefreshData());
        Assert.Equal("EntryId desc 0+10", Describe(queries.Last()));
    }

    [Fact]
    public void ThePageSizeChosenIsStoredAndTheGridOpensWithIt()
    {
        JSInterop.Setup<string>("localStorage.getItem", "grid").SetResult("20");
        var grid = RenderGrid();
        grid.WaitForAssertion(() => Assert.Equal("CreatedAt desc 0+20", Describe(queries.Last())));

        grid.Find(".mud-table-pagination-select").Click();
        popovers.FindAll(".mud-list-item").Single(x => x.TextContent.Trim() == "10").Click();
        grid.WaitForAssertion(() => Assert.Equal("CreatedAt desc 0+10", Describe(queries.Last())));
        Assert.Equal(new object[] { "grid", "10" }, JSInterop.VerifyInvoke("localStorage.setItem").Arguments);
        Assert.Equal(10, grid.FindAll("tbody tr").Count);
    }
}
