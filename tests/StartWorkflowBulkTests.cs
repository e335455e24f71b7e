/*
 * Drives the bulk start wizard over the example's services: pick a template, build a user query,
 * tick users to leave out, fill the roles, start, and check that one instance was started for each
 * user not ticked. Two narrower tests render the spreadsheet query editor and the users step on
 * their own, checking the query's validity rule and how ticking gives the users to leave out.
 * Fields are set by raising their change callbacks directly, and instance headers are read before
 * and after starting so the new instances can be told apart by id.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.User;
using Velranex.Core.Views.Components.CommonWizzardStep;
using Velranex.Core.Views.Components.General;
using Velranex.Core.Views.Components.User;
using Velranex.Reporting.Interfaces;
using Velranex.Reporting.Models.Bulk;
using Velranex.Reporting.Models.Output;
using Velranex.Reporting.Models.Query;
using Velranex.Reporting.Views.Components.Editors;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Velranex.Workflow.Shared;
using Velranex.Workflow.Views.Pages;
using Xunit;

namespace Velranex.Workflow.Views.Tests;

/// <summary>
/// The bulk start wizard as the example joins it: template and user query, users to leave out,
/// roles, summary.
/// </summary>
public class StartWorkflowBulkTests : IDisposable
{
    private readonly ExampleTestContext context = new();

    public void Dispose() => context.Dispose();

    [Fact]
    public async Task StartsOneInstancePerFoundUserButTheTickedOne()
    {
        // Each call of the query service that gives a BackendResult now answers only after the
        // page has gone on; it is set before the first render, since the wrapper is registered
        // only then.
        context.AnswerLater<IAdvancedQueryService>();
        // The instances that already exist, so the new ones can be picked out afterwards.
        var before = await Instances();
        var page = context.RenderPage<StartWorkflowBulk>();
        var templates = await context.Services.GetRequiredService<IWorkflowTemplateService>().Get(new QueryObject());
        await Pick(page.FindComponent<Autocomplete<WorkflowTemplate>>(), templates.Single(x => x.EntryId == 1));
        // With only PersonName as output Next stays disabled; adding EntryId in the next step is
        // what lets the wizard go on.
        var columns = await Query(page, "PersonName");
        Assert.True(Button(page, "Next").HasAttribute("disabled"));
        await columns.InvokeAsync(() => columns.Instance.SelectedValuesChanged.InvokeAsync(new[] { "PersonName", "EntryId" }));
        await Button(page, "Next").ClickAsync(new());

        var rows = page.FindAll("tbody tr");
        // Users whose person name contains "i"; the name is in the second cell, after the tick
        // box.
        Assert.Equal(new[] { "Clara Diaz", "David Evans", "Emma Fischer", "Felix Gruber" }, rows.Select(x => x.Children[1].TextContent));
        // Ticking David Evans leaves him out, so three instances are started.
        await rows[1].QuerySelector("input")!.ChangeAsync(new() { Value = true });
        Assert.Contains("No workflow is started for the 1 selected users", page.Markup);
        await Button(page, "Next").ClickAsync(new());
        // Names the role each found user fills in the instances started.
        await Pick(page.FindComponent<Autocomplete<string>>(), "employee");
        // The other roles are filled in row order; the instances show them as mentor and hr.
        await AssignRole(page, 0, "anna.berger");
        await AssignRole(page, 1, "greta.hansen");
        await Button(page, "Next").ClickAsync(new());
        await Button(page, "Start").ClickAsync(new());

        Assert.Empty(page.FindAll(".mud-overlay"));
        // New instances are those whose id was not there before; StartInstance gives each one the
        // highest id plus one.
        var started = (await Instances()).Where(x => !before.Any(b => b.EntryId == x.EntryId)).ToList();
        // Sorted before comparing, since the order of start is not what is being checked.
        Assert.Equal(new[] { "clara.diaz", "emma.fischer", "felix.gruber" }, started.Select(x => x.Participants["employee"].Username).Order());
        // Every new instance uses template 1, is Active as StartInstance makes it, and has the
        // same mentor and hr.
        Assert.All(started, x => Assert.Equal((1, WorkflowStatus.Active, "anna.berger", "greta.hansen"),
            (x.TemplateId, x.Status, x.Participants["mentor"].Username, x.Participants["hr"].Username)));
        // After starting, the wizard is back at its first step.
        Assert.StartsWith("1.", page.Find(".velranex-wizard-active").TextContent.Trim());

        // The next start's roles are not filled yet.
        await Pick(page.FindComponent<Autocomplete<WorkflowTemplate>>(), templates.Single(x => x.EntryId == 1));
        // Both output columns at once, so Next is enabled straight away this time.
        await Query(page, "PersonName", "EntryId");
        await Button(page, "Next").ClickAsync(new());
        await Button(page, "Next").ClickAsync(new());
        // Third step, the roles; Next is disabled because no role has been filled for this start.
        Assert.StartsWith("3.", page.Find(".velranex-wizard-active").TextContent.Trim());
        Assert.True(Button(page, "Next").HasAttribute("disabled"));
    }

    [Theory]
    [InlineData(true, "FpUser.EntryId", "FpUser.Email")]
    [InlineData(false, "FpUser.EntryId", "FpUser.Username")]
    [InlineData(false, "FpUser.EntryId", "Other.EntryId")]
    public async Task TheQueryIsValidOnlyWhenItOutputsEveryRequiredTypeWithEveryRequiredColumn(bool valid, params string[] required)
    {
        // Splits each "Type.Column" and groups by type, so "FpUser.EntryId" and "FpUser.Email"
        // become one FpUser requirement with columns EntryId and Email.
        var requirements = required.Select(x => x.Split('.')).GroupBy(x => x[0])
            .Select(x => new RequiredOutputTypeAndColumns { RequiredTypeName = x.Key, RequiredColumnNames = x.Select(c => c[1]).ToList() }).ToList();
        context.Render<MudPopoverProvider>();
        var editor = context.Render<SpreadSheetQueryEditor>(p => p.Add(x => x.RequiredTypesAndColumns, requirements));
        await Pick(editor.FindComponents<MudSelect<string>>()[0], "FpUser");
        var columns = editor.FindComponents<MudSelect<string>>()[1];
        await columns.InvokeAsync(() => columns.Instance.SelectedValuesChanged.InvokeAsync(new[] { "PersonName", "EntryId", "Email" }));

        Assert.Equal(valid, editor.Instance.ValidateQuery());
    }

    [Fact]
    public async Task TheTickedUsersAreTheOmittedOnes()
    {
        var service = context.Services.GetRequiredService<IAdvancedQueryService>();
        // Users whose username starts with "E"; the first row is emma.fischer, as asserted below.
        var query = new QueryTarget { TypeName = "FpUser", Conditions = { new() { Column = "Username", Comparison = QueryComparison.StartsWith, Value = "E" } } };
        List<UserBaseData> omitted = null;
        var anyOmitted = false;
        var step = context.Render<SelectUsersStep>(p => p
            .Add(x => x.DatasourceMethod, paging => service.GetUserBaseDataBulk(new UserBaseDataBulk { Query = query }, paging))
            .Add(x => x.SelectedUsersChanged, value => omitted = value)
            .Add(x => x.UsersSelected, value => anyOmitted = value));

        await step.FindAll("tbody input")[0].ChangeAsync(new() { Value = true });
        Assert.Equal(("emma.fischer", true), (omitted.Single().Username, anyOmitted));
        // Feeds the ticked list back as SelectedUsers, as a parent binding it would, so that
        // unticking starts from the ticked state.
        step.Render(p => p.Add(x => x.SelectedUsers, omitted));
        await step.FindAll("tbody input")[0].ChangeAsync(new() { Value = false });
        // Unticking the only ticked user empties the list and reports that no user is ticked.
        Assert.Equal((0, false), (omitted.Count, anyOmitted));
    }

    /// <summary>
    /// Fills the query editor: the users whose name contains "i", with the given output columns.
    /// Gives the columns select.
    /// </summary>
    private static async Task<IRenderedComponent<MudSelect<string>>> Query(IRenderedComponent<StartWorkflowBulk> page, params string[] columns)
    {
        // The editor's string selects are, in order, the type, the output columns and, once a
        // condition is added, the condition's column.
        var editor = page.FindComponent<SpreadSheetQueryEditor>();
        await Pick(editor.FindComponents<MudSelect<string>>()[0], "FpUser");
        await Button(page, "Add condition").ClickAsync(new());
        await Pick(editor.FindComponents<MudSelect<string>>()[2], "PersonName");
        await Pick(editor.FindComponent<MudSelect<QueryComparison>>(), QueryComparison.Contains);
        await Pick(editor.FindComponent<MudTextField<string>>(), "i");
        var select = editor.FindComponents<MudSelect<string>>()[1];
        await select.InvokeAsync(() => select.Instance.SelectedValuesChanged.InvokeAsync(columns));
        return select;
    }

    /// <summary>
    /// An empty QueryObject gives every instance header, unfiltered.
    /// </summary>
    private Task<IEnumerable<WorkflowInstanceHeader>> Instances()
        => context.Services.GetRequiredService<IWorkflowInstanceService>().GetWorkflowInstanceHeader(new QueryObject());

    private async Task AssignRole(IRenderedComponent<StartWorkflowBulk> page, int row, string username)
    {
        var selector = page.FindComponents<VelranexUserSelector>()[row];
        // SearchUsers matches the text within name, username or email and takes at most one user;
        // Single requires that a user is found.
        var user = (await context.Services.GetRequiredService<IUserService>().SearchUsers(username, 1)).Single();
        await selector.InvokeAsync(() => selector.Instance.SelectedUserChanged.InvokeAsync(user));
    }

    private static Task Pick<T>(IRenderedComponent<Autocomplete<T>> autocomplete, T value)
        => autocomplete.InvokeAsync(() => autocomplete.Instance.SelectedValueChanged.InvokeAsync(value));

    private static Task Pick<TInput, T>(IRenderedComponent<TInput> input, T value) where TInput : MudBaseInput<T>
        => input.InvokeAsync(() => input.Instance.ValueChanged.InvokeAsync(value));

    /// <summary>
    /// Single requires exactly one button with that text, so a missing or repeated button fails the
    /// test here.
    /// </summary>
    private static IElement Button(IRenderedComponent<StartWorkflowBulk> page, string text)
        => page.FindAll("button").Single(x => x.TextContent.Trim() == text);
}
