/*
 * Tests render the templates page beside MudBlazor's popover, dialog and snackbar providers. They
 * check row order, a row's expanded steps, delete through OK and Cancel, a setting that hides
 * delete, and plugins registered in the static UIPluginContainer. DataGridTests renders the shared
 * DataGrid on its own BunitContext with a DataSource that records every QueryObject it gets. Those
 * tests check the sorts, pages, page size, filters and localStorage calls the grid produces. The
 * collection definition below turns off parallel runs for the UIPluginContainer collection, so the
 * plugin test's registrations cannot reach another class's renders.
 */
using System.Linq.Expressions;
using Bunit;
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.Technical.Query.Filter;
using Velranex.Core.Views.Components.DataGrid;
using Velranex.Core.Views.Plugin;
using Velranex.Core.Views.Plugin.DataGrid;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Velranex.Workflow.Views.Pages;
using Xunit;

namespace Velranex.Workflow.Views.Tests;

/// <summary>
/// The workflow templates page as the example joins it. Its plugin test fills the static
/// UIPluginContainer, so the class runs alone, never beside another class's page renders.
/// </summary>
[Collection(nameof(UIPluginContainer))]
public class WorkflowTemplatesTests
{
    /// <summary>
    /// The h6 in each row's second cell holds the template id; the array keeps display order.
    /// </summary>
    private static string[] Ids(IRenderedComponent<IComponent> page) =>
        page.FindAll("tbody tr td:nth-child(2) h6").Select(x => x.TextContent.Trim()).ToArray();

    /// <summary>
    /// Rows without that h6 give null and never match, and Single requires exactly one row with the
    /// id.
    /// </summary>
    private static IElement Row(IRenderedComponent<IComponent> page, string id) =>
        page.FindAll("tbody tr").Single(x => x.QuerySelector("td:nth-child(2) h6")?.TextContent.Trim() == id);

    /// <summary>
    /// The page beside MudBlazor's providers, all in one rendered root so the dialog and the
    /// toast can be found too.
    /// </summary>
    private static IRenderedComponent<IComponent> OpenPage(ExampleTestContext context)
    {
        // Sequence numbers 0 to 3 order the siblings. With the providers in the same root, the
        // dialog, popovers and snackbar appear in the markup that page.Find searches.
        var page = context.Render(b =>
        {
            b.OpenComponent<MudPopoverProvider>(0);
            b.CloseComponent();
            b.OpenComponent<MudDialogProvider>(1);
            b.CloseComponent();
            b.OpenComponent<MudSnackbarProvider>(2);
            b.CloseComponent();
            b.OpenComponent<WorkflowTemplates>(3);
            b.CloseComponent();
        });
        // The templates load asynchronously; a row means the grid has its first page.
        page.WaitForAssertion(() => Assert.NotEmpty(Ids(page)));
        return page;
    }

    /// <summary>
    /// Asks the service directly, so the result does not depend on what the grid shows.
    /// </summary>
    private static async Task<bool> Held(ExampleTestContext context, int id) =>
        (await context.Services.GetRequiredService<IWorkflowTemplateService>().Get(new QueryObject())).Any(x => x.EntryId == id);

    [Fact]
    public async Task TheTemplatesShowNewestFirstWithTheirStepsAndOkDeletesOne()
    {
        using var context = new ExampleTestContext();
        var page = OpenPage(context);
        // Ten ids show on the first page, with 3, 2 and 1 ahead of 4 to 10.
        Assert.Equal(new[] { "3", "2", "1", "4", "5", "6", "7", "8", "9", "10" }, Ids(page));
        // The sixth cell counts template 2's steps; the four nested rows below match it.
        Assert.Equal("4", Row(page, "2").QuerySelector("td:nth-child(6)").TextContent.Trim());

        // No nested steps table exists before a row is expanded.
        Assert.Empty(page.FindAll("tbody table"));
        await Row(page, "2").QuerySelector("td:first-child button").ClickAsync(new());
        // Each nested row joins its cells with "|", giving the step number and its type.
        page.WaitForAssertion(() => Assert.Equal(new[] { "1|Notification from template", "2|Timing", "3|Remove user relationship", "4|Manual task" },
            page.FindAll("tbody table tbody tr").Select(x => string.Join("|", x.Children.Select(td => td.TextContent.Trim())))));

        // Not awaited: the click's handler waits for the dialog's answer.
        Row(page, "2").QuerySelector("button.mud-button-outlined-error").Click();
        // The dialog asks about the row's own id.
        page.WaitForAssertion(() => Assert.Contains("Delete the workflow template 2?", page.Find(".mud-dialog").TextContent));
        await page.FindAll(".mud-dialog button").Single(x => x.TextContent.Trim() == "OK").ClickAsync(new());

        // After OK the grid reloads without template 2, and 4 moves up into third place; only the
        // first three ids are checked.
        page.WaitForAssertion(() => Assert.Equal(new[] { "3", "1", "4" }, Ids(page)[..3]));
        page.WaitForAssertion(() => Assert.Contains("Done", page.Find(".mud-snackbar").TextContent));
        Assert.False(await Held(context, 2));
    }

    [Fact]
    public async Task CancelInTheDeleteDialogLeavesTheTemplate()
    {
        using var context = new ExampleTestContext();
        var page = OpenPage(context);

        // Not awaited, for the same reason as in the test above: the handler waits for the
        // dialog's answer.
        Row(page, "2").QuerySelector("button.mud-button-outlined-error").Click();
        page.WaitForAssertion(() => Assert.Single(page.FindAll(".mud-dialog button"), x => x.TextContent.Trim() == "Cancel"));
        await page.FindAll(".mud-dialog button").Single(x => x.TextContent.Trim() == "Cancel").ClickAsync(new());

        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".mud-dialog")));
        // Cancel leaves the order and the store unchanged and shows no toast.
        Assert.Equal(new[] { "3", "2", "1" }, Ids(page)[..3]);
        Assert.Empty(page.FindAll(".mud-snackbar"));
        Assert.True(await Held(context, 2));
    }

    [Fact]
    public void WithoutDeleteInTheOperationsNoRowHasTheDeleteButton()
    {
        using var context = new ExampleTestContext(settings =>
            settings["UiSettings"]!["Workflow"]!["WorkflowTemplates"]!["Operations"]!.AsArray().Clear());
        var page = OpenPage(context);

        Assert.Empty(page.FindAll("button.mud-button-outlined-error"));
    }

    /// <summary>
    /// Renders a bare button in the toolbar whose click only invokes AfterRun, so the test can
    /// trigger the page's after-run reload.
    /// </summary>
    private class ToolbarPlugin : UIDialogActionPluginBase<WorkflowTemplate>
    {
        public override RenderFragment ActionRenderer => b =>
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "class", "toolbar-plugin");
            // this is the callback's receiver.
            b.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AfterRun.InvokeAsync()));
            b.CloseElement();
        };
    }

    /// <summary>
    /// Renders each row's EntryId in a span, so comparing the spans with Ids checks one span per
    /// row in the same order.
    /// </summary>
    private class RowPlugin : UIDataGridActionPluginBase<WorkflowTemplate>
    {
        public override RenderFragment<WorkflowTemplate> GridActionRenderer => template => b =>
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "row-plugin");
            b.AddContent(2, template.EntryId);
            b.CloseElement();
        };
    }

    [Fact]
    public async Task RegisteredPluginsShowInTheToolbarAndEachRowAndTheirAfterRunReloadsTheGrid()
    {
        // The container is static, so it is emptied before registering and again in finally, and
        // no plugin stays for later renders.
        UIPluginContainer.Clear();
        UIPluginContainer.RegisterUIPlugin<WorkflowTemplate>(new ToolbarPlugin());
        UIPluginContainer.RegisterUIPlugin<WorkflowTemplate>(new RowPlugin());
        try
        {
            using var context = new ExampleTestContext();
            var page = OpenPage(context);
            Assert.Equal(Ids(page), page.FindAll(".row-plugin").Select(x => x.TextContent).ToArray());

            // Deleting through the service does not redraw the grid; template 3 stays on screen
            // until the toolbar plugin's AfterRun reloads it.
            await context.Services.GetRequiredService<IWorkflowTemplateService>().Delete(3, null);
            await page.Find(".mud-toolbar .toolbar-plugin").ClickAsync(new());
            page.WaitForAssertion(() => Assert.Equal(new[] { "2", "1" }, Ids(page)[..2]));
        }
        finally
        {
            UIPluginContainer.Clear();
        }
    }
}

/// <summary>
/// xUnit runs collections with DisableParallelization on their own, after the parallel ones.
/// </summary>
[CollectionDefinition(nameof(UIPluginContainer), DisableParallelization = true)]
public class UIPluginContainerCollection;

/// <summary>
/// The grid's rules: what it hands its DataSource for sorts, pages and page sizes.
/// </summary>
public class DataGridTests : BunitContext, IAsyncLifetime
{
    public record Item(int EntryId, DateTime CreatedAt);

    /// <summary>
    /// Item i was created i days ago, so item 1 is the newest. CreatedAt descending puts #1 first,
    /// and EntryId descending puts #25 first.
    /// </summary>
    private readonly List<Item> items = Enumerable.Range(1, 25).Select(i => new Item(i, DateTime.Today.AddDays(-i))).ToList();
    /// <summary>
    /// Every DataSource call in order; the tests read the last one.
    /// </summary>
    private readonly List<QueryObject> queries = new();
    /// <summary>
    /// The filters most recently passed to FilteredItemsCount.
    /// </summary>
    private List<QueryFilter> countedFilters;
    private IRenderedComponent<MudPopoverProvider> popovers;

    public DataGridTests()
    {
        // Loose mode answers JS calls that were not set up with defaults. Tests set up or verify
        // the localStorage calls they need.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
    }

    public Task InitializeAsync() => Task.CompletedTask;

    /// <summary>
    /// Lets xUnit dispose the bUnit context, with its renderer and services, after each test.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => base.DisposeAsync().AsTask();

    private IRenderedComponent<DataGrid<Item, Item>> RenderGrid()
    {
        // The page-size list opens in this provider, so a test finds the size options here.
        popovers = Render<MudPopoverProvider>();
        // The grid's query parts are combined through FromBasicParts and answered by Page.
        return Render<DataGrid<Item, Item>>(p => p
            .Add(x => x.DataSource, async (f, s, o, l) => Page(QueryObject.FromBasicParts(f, s, o, l)))
            .Add(x => x.FilteredItemsCount, async f => { countedFilters = f.ToList(); return items.Count; })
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
                // Only the EntryId column can be sorted, so the page has a single sortable header.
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
        // Single throws if the grid sends no sort or more than one. Any property other than
        // EntryId sorts by CreatedAt.
        var sorting = query.Sorting.Single();
        Func<Item, object> key = sorting.PropertyName == nameof(Item.EntryId) ? x => x.EntryId : x => x.CreatedAt;
        var sorted = sorting.Descending ? items.OrderByDescending(key) : items.OrderBy(key);
        // For example, "EntryId desc 10+10" skips #25 to #16 and returns #15 to #6.
        return sorted.Skip(query.Offset.OffsetValue).Take(query.Limit.LimitValue);
    }

    /// <summary>
    /// For example "EntryId desc 10+10": the sorts, then the offset and the limit.
    /// </summary>
    private static string Describe(QueryObject query) =>
        $"{string.Join(",", query.Sorting.Select(x => x.PropertyName + (x.Descending ? " desc" : "")))} {query.Offset.OffsetValue}+{query.Limit.LimitValue}";

    /// <summary>
    /// The first cell is the EntryId column's "#n".
    /// </summary>
    private string FirstRowId(IRenderedComponent<DataGrid<Item, Item>> grid) => grid.Find("tbody tr td").TextContent.Trim();

    [Fact]
    public async Task DefaultSortThenAClickedHeaderAndThePagesReachTheDataSource()
    {
        var grid = RenderGrid();
        grid.WaitForAssertion(() => Assert.Equal("CreatedAt desc 0+10", Describe(queries.Last())));
        Assert.Equal("#1", FirstRowId(grid));
        Assert.Single(grid.FindAll(".sortable-column-header"));

        await grid.Find(".sortable-column-header").ClickAsync(new());
        // The first click sorts by EntryId ascending and the second by EntryId descending; only
        // the final query is checked.
        await grid.Find(".sortable-column-header").ClickAsync(new());
        grid.WaitForAssertion(() => Assert.Equal("EntryId desc 0+10", Describe(queries.Last())));
        grid.WaitForAssertion(() => Assert.Equal("#25", FirstRowId(grid)));

        // The third pagination button moves the offset from 0 to 10, so #15 heads the page.
        await grid.FindAll(".mud-table-pagination-actions button")[2].ClickAsync(new());
        grid.WaitForAssertion(() => Assert.Equal("EntryId desc 10+10", Describe(queries.Last())));
        grid.WaitForAssertion(() => Assert.Equal("#15", FirstRowId(grid)));

        await grid.InvokeAsync(() => grid.Instance.RefreshPageData());
        // Checked without waiting: RefreshPageData has recorded the query by the time it returns.
        Assert.Equal("EntryId desc 10+10", Describe(queries.Last()));
        // When not on the first page RefreshData goes there, and MudDataGrid loads it after the call returns.
        await grid.InvokeAsync(() => grid.Instance.RefreshData());
        grid.WaitForAssertion(() => Assert.Equal("EntryId desc 0+10", Describe(queries.Last())));
    }

    [Fact]
    public async Task ThePageSizeChosenIsStoredAndTheGridOpensWithIt()
    {
        // The stored size "20" is read under the key "grid", so the first query's limit is 20.
        JSInterop.Setup<string>("localStorage.getItem", "grid").SetResult("20");
        var grid = RenderGrid();
        grid.WaitForAssertion(() => Assert.Equal("CreatedAt desc 0+20", Describe(queries.Last())));

        await grid.Find(".mud-table-pagination-select").ClickAsync(new());
        popovers.WaitForAssertion(() => Assert.Single(popovers.FindAll(".mud-list-item"), x => x.TextContent.Trim() == "10"));
        // The size list renders in the popover provider, not inside the grid.
        await popovers.FindAll(".mud-list-item").Single(x => x.TextContent.Trim() == "10").ClickAsync(new());
        grid.WaitForAssertion(() => Assert.Equal("CreatedAt desc 0+10", Describe(queries.Last())));
        // The new size is written back under the same key.
        Assert.Equal(new object[] { "grid", "10" }, JSInterop.VerifyInvoke("localStorage.setItem").Arguments);
        Assert.Equal(10, grid.FindAll("tbody tr").Count);
    }

    [Fact]
    public async Task AColumnFilterReachesDataSourceAndCountUnderTheMemberName()
    {
        var grid = RenderGrid();
        var mudGrid = grid.FindComponent<MudDataGrid<Item>>().Instance;
        // EntryId is an int, so this finds the grid's only PropertyColumn<Item, int>.
        var column = grid.FindComponent<PropertyColumn<Item, int>>().Instance;

        await grid.InvokeAsync(() => mudGrid.AddFilterAsync(new FilterDefinition<Item> { Column = column, Operator = FilterOperator.Number.Equal, Value = 7 }));

        // The filter reaches DataSource under the property's member name.
        var filter = Assert.Single(queries.Last().Filters);
        Assert.Equal(("EntryId", FilterType.Equal, (object)7), (filter.Name, filter.FilterType, filter.Value));
        // Assert.Same shows that the count received the same value object as the data source.
        Assert.Same(filter.Value, Assert.Single(countedFilters).Value);
    }
}
