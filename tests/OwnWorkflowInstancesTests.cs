/*
 * Renders the OwnWorkflowInstances page over the example's services and checks which instance rows
 * it shows, in which order, and how its template, participant and status fields narrow them and
 * give the rows back when cleared. A second class renders the shared Autocomplete and
 * NullableEnumSelect components alone, over MudBlazor's services and a bare LocalizationService,
 * to check what they offer and that clearing them raises null. Rows are read by the instance id in
 * the grid's second column, and fields are set by raising their ValueChanged, as a user's choice
 * in them does.
 */
using System.Text.RegularExpressions;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.User;
using Velranex.Core.Shared.General;
using Velranex.Core.Views.Components.General;
using Velranex.Core.Views.Components.General.EnumSelect;
using Velranex.Core.Views.Services;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Velranex.Workflow.Shared;
using Velranex.Workflow.Views.Pages;
using Xunit;

namespace Velranex.Workflow.Views.Tests;

/// <summary>
/// The page as the example joins it, signed in as Anna Berger (user 1) of the stand-in data.
/// </summary>
public class OwnWorkflowInstancesTests : IDisposable
{
    private readonly ExampleTestContext context = new();

    public void Dispose() => context.Dispose();

    private IRenderedComponent<OwnWorkflowInstances> RenderPage()
    {
        var page = context.RenderPage<OwnWorkflowInstances>();
        // The first render can come before the instances have loaded, so this waits until the grid
        // has rows; the tests then assert on a filled page.
        page.WaitForAssertion(() => Assert.NotEmpty(Ids(page)));
        return page;
    }

    /// <summary>
    /// The instance ids of the grid's rows, in order (the first column is the details toggle).
    /// </summary>
    private static List<string> Ids(IRenderedComponent<OwnWorkflowInstances> page)
        => page.FindAll("tbody td:nth-child(2) h6 b").Select(x => x.TextContent.Trim()).ToList();

    /// <summary>
    /// Picks the value in the page's MudBlazor field of that type, as choosing it in the field does.
    /// </summary>
    private static Task Pick<TField, TValue>(IRenderedComponent<OwnWorkflowInstances> page, TValue value) where TField : MudBaseInput<TValue>
        => page.InvokeAsync(() => page.FindComponent<TField>().Instance.ValueChanged.InvokeAsync(value));

    [Fact]
    public void OnlyTheSignedInUsersActiveInstancesShowNewestFirstWithParticipantsAndStatusAsTexts()
    {
        var page = RenderPage();

        // Clearing the status in the next test shows eight rows, so the page starts with a status
        // chosen and shows only four of them here, highest id first.
        Assert.Equal(["9", "3", "2", "1"], Ids(page));
        var firstRow = page.Find("tbody tr");
        // Runs of whitespace become one space, so the role and the user's name compare as one
        // phrase whatever spacing the markup puts between them.
        Assert.Contains("COACH: Anna Berger", Regex.Replace(firstRow.TextContent, @"\s+", " "));
        // The participant links to the users page, searched by that user's username.
        Assert.Contains(firstRow.QuerySelectorAll("a"), x => x.GetAttribute("href") == "./users?search=anna.berger");
        Assert.Equal("Active", firstRow.QuerySelector(".mud-info-text")!.TextContent.Trim());
    }

    [Fact]
    public async Task TemplateParticipantAndStatusNarrowTheListAndClearingBringsTheRowsBack()
    {
        var page = RenderPage();
        var templates = page.FindComponent<MudAutocomplete<WorkflowTemplate>>().Instance;
        var users = page.FindComponent<MudAutocomplete<UserBaseData>>().Instance;

        List<string> allOfAnnas = ["9", "5", "3", "2", "1", "6", "4", "7"];
        // The page starts narrowed by status, so the status is cleared first to get every row the
        // later steps come back to.
        await Pick<MudSelect<WorkflowStatus?>, WorkflowStatus?>(page, null);
        Assert.Equal(allOfAnnas, Ids(page));

        // The template comes from the autocomplete's own search, so it is an object the page
        // offers; Single requires that the text finds exactly one.
        var onboarding = (await templates.SearchFunc("Employee on", default)).Single();
        await Pick<MudAutocomplete<WorkflowTemplate>, WorkflowTemplate>(page, onboarding);
        Assert.Equal(["1", "4", "7"], Ids(page));
        await Pick<MudAutocomplete<WorkflowTemplate>, WorkflowTemplate>(page, null);
        Assert.Equal(allOfAnnas, Ids(page));

        var ben = (await users.SearchFunc("ben", default)).Single();
        // Users are shown as person name, then username in brackets.
        Assert.Equal("Ben Carter (ben.carter)", users.ToStringFunc(ben));
        await Pick<MudAutocomplete<UserBaseData>, UserBaseData>(page, ben);
        Assert.Equal(["9", "5", "1"], Ids(page));
        // The filters combine: participant Ben and status Pending leave only instance 5 of Ben's
        // 9, 5 and 1.
        await Pick<MudSelect<WorkflowStatus?>, WorkflowStatus?>(page, WorkflowStatus.Pending);
        Assert.Equal(["5"], Ids(page));
        await Pick<MudSelect<WorkflowStatus?>, WorkflowStatus?>(page, null);
        // Both filters must be cleared before the full list returns.
        await Pick<MudAutocomplete<UserBaseData>, UserBaseData>(page, null);
        Assert.Equal(allOfAnnas, Ids(page));
    }
}

/// <summary>
/// The popover provider is rendered in the constructor, so popups opened by the selects have a
/// place to render; IAsyncLifetime lets xUnit dispose the context asynchronously.
/// </summary>
public class OwnWorkflowInstancesComponentTests : BunitContext, IAsyncLifetime
{
    public OwnWorkflowInstancesComponentTests()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddSingleton<ILocalizationService>(new LocalizationService());
        popovers = Render<MudPopoverProvider>();
    }

    private readonly IRenderedComponent<MudPopoverProvider> popovers;

    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    [Fact]
    public async Task AutocompleteSingleOffersWhatSearchFindsSingleFromStartOnlyWhatStartsWithTheText()
    {
        Func<string, Task<IEnumerable<string>>> contains = text =>
            Task.FromResult(new[] { "Anna", "Hanna", "Bob" }.Where(x => x.Contains(text, StringComparison.OrdinalIgnoreCase)));
        async Task<IEnumerable<string>> Offered(VelranexSelectionMode mode)
        {
            var cut = Render<Autocomplete<string>>(p => p.Add(x => x.SearchFunc, contains).Add(x => x.SelectionMode, mode)
                .Add(x => x.ToStringFunc, x => x.ToUpper()));
            // Calls the search the wrapper hands to MudAutocomplete, so the mode's filtering is
            // what gets measured.
            return await cut.FindComponent<MudAutocomplete<string>>().Instance.SearchFunc("an", default);
        }

        Assert.Equal(["Anna", "Hanna"], await Offered(VelranexSelectionMode.Single));
        // "an" is in both Anna and Hanna, but only Anna starts with it, so SingleFromStart drops
        // Hanna.
        Assert.Equal(["Anna"], await Offered(VelranexSelectionMode.SingleFromStart));
    }

    [Fact]
    public async Task ClearingTheAutocompleteRaisesNull()
    {
        // Starts as "none" so that a null afterwards shows the callback ran and raised null.
        var picked = "none";
        var cut = Render<Autocomplete<string>>(p => p.Add(x => x.SelectedValue, "Anna").Add(x => x.Clearable, true)
            .Add(x => x.SelectedValueChanged, value => picked = value));

        await cut.Find(".mud-input-clear-button").ClickAsync(new());

        Assert.Null(picked);
    }

    [Fact]
    public async Task EnumSelectOffersEachValueByItsTextAndItsEmptyChoiceMeansNull()
    {
        // Starts as Active so that a null afterwards shows the empty choice raised null.
        WorkflowStatus? picked = WorkflowStatus.Active;
        var cut = Render<NullableEnumSelect<WorkflowStatus, WorkflowLanguageModel>>(p => p.Add(x => x.SelectedValue, WorkflowStatus.Active)
            .Add(x => x.Placeholder, "All").Add(x => x.SelectedValueChanged, value => picked = value));

        await cut.Find(".mud-select .mud-input-control").ClickAsync(new());

        // The placeholder comes first as the empty choice, then the statuses by their texts.
        popovers.WaitForAssertion(() => Assert.Equal(["All", "Pending", "Active", "Completed", "Failed", "Stopped"],
            popovers.FindAll(".mud-list-item").Select(x => x.TextContent.Trim())));
        await popovers.FindAll(".mud-list-item")[0].ClickAsync(new());
        Assert.Null(picked);
    }
}
