/*
 * Tests drive the start wizard rendered as a page: they click buttons by their text and call the
 * autocompletes' and user selectors' change callbacks directly. They then check the Next button,
 * the active step header and the instances the instance service holds afterwards. xUnit builds a
 * new class instance for each test, so each test gets its own context and page from the
 * constructor, and Dispose ends the context. The helpers fetch templates and users from the
 * context's services, so every pick hands the page the same objects those services return.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.User;
using Velranex.Core.Views.Components.CommonWizzardStep;
using Velranex.Core.Views.Components.General;
using Velranex.Core.Views.Components.User;
using Velranex.StandIns;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Velranex.Workflow.Shared;
using Velranex.Workflow.Views.Pages;
using Xunit;

namespace Velranex.Workflow.Views.Tests;

/// <summary>
/// The start wizard as the example joins it: template, users, roles, summary.
/// </summary>
public class StartWorkflowTests : IDisposable
{
    private readonly ExampleTestContext context = new();
    private readonly IRenderedComponent<StartWorkflow> page;

    public StartWorkflowTests()
    {
        // Runs before RenderPage, so whatever it sets up for the instance service is already in
        // place when the page first renders.
        context.AnswerLater<IWorkflowInstanceService>();
        page = context.RenderPage<StartWorkflow>();
    }

    public void Dispose() => context.Dispose();

    [Fact]
    public async Task StartsOneActiveInstancePerChosenUserAndReturnsToTheFirstStep()
    {
        // Snapshot of the instances that exist before the wizard runs; the filter at the end keeps
        // only the entries whose EntryId is new.
        var before = await Instances();
        await PickTemplate(1);
        await Click("Next");
        await AddUser("ben.carter");
        await AddUser("clara.diaz");
        await Click("Next");
        // Template 1 has the roles employee, mentor and hr, as the last assertions show. Picking
        // employee as the main role leaves two other rows, and rows 0 and 1 take mentor and hr.
        await Pick(page.FindComponent<Autocomplete<string>>(), "employee");
        await AssignRole(0, "david.evans");
        await AssignRole(1, "emma.fischer");
        await Click("Next");

        // Two listed users give two processes, one for each user.
        Assert.Contains("2 processes will be started", page.Markup);
        Assert.Contains("David Evans", page.Markup);
        Assert.Contains("Emma Fischer", page.Markup);
        await Click("Start");

        Assert.Empty(page.FindAll(".mud-overlay"));
        var started = (await Instances()).Where(x => !before.Any(b => b.EntryId == x.EntryId)).ToList();
        Assert.Equal(2, started.Count);
        Assert.All(started, x => Assert.Equal((1, WorkflowStatus.Active), (x.TemplateId, x.Status)));
        // Order() makes the check independent of the order in which the instances were started.
        Assert.Equal(new[] { "ben.carter", "clara.diaz" }, started.Select(x => x.Participants["employee"].Username).Order());
        Assert.All(started, x => Assert.Equal(("david.evans", "emma.fischer"), (x.Participants["mentor"].Username, x.Participants["hr"].Username)));
        // The snackbar can show after the click has returned, so this waits. Single also requires
        // that exactly one snackbar was shown.
        page.WaitForAssertion(() => Assert.Contains("Done", context.Services.GetRequiredService<MudBlazor.ISnackbar>().ShownSnackbars.Single().Message));
        // After a start the wizard is back on step 1 with Next disabled, so the template choice no
        // longer counts as made.
        Assert.StartsWith("1.", ActiveStepHeader());
        Assert.True(Button("Next").HasAttribute("disabled"));
    }

    [Fact]
    public async Task NextWaitsForTheTemplateThenAUserThenEveryOtherRole()
    {
        Assert.True(Button("Next").HasAttribute("disabled"));
        await PickTemplate(1);
        Assert.False(Button("Next").HasAttribute("disabled"));
        await Click("Next");

        // Find returns the first chip in the header, which belongs to step 1; it turns
        // success-coloured once that step has been passed.
        Assert.Contains("mud-chip-color-success", page.Find(".velranex-wizard-header .mud-chip").ClassName);
        Assert.StartsWith("2.", ActiveStepHeader());
        Assert.True(Button("Next").HasAttribute("disabled"));
        await AddUser("ben.carter");
        Assert.False(Button("Next").HasAttribute("disabled"));
        // Removing the only listed user through its chip's close button makes step 2 incomplete
        // again.
        await page.Find(".velranex-user-list .mud-chip-close-button").ClickAsync(new());
        Assert.Empty(page.FindAll(".velranex-user-list .mud-chip"));
        Assert.True(Button("Next").HasAttribute("disabled"));
        await Click("Back");
        Assert.StartsWith("1.", ActiveStepHeader());
        await Click("Next");
        // The list was emptied above, so a user is added again before moving on.
        await AddUser("ben.carter");
        await Click("Next");

        Assert.True(Button("Next").HasAttribute("disabled"));
        await Pick(page.FindComponent<Autocomplete<string>>(), "mentor");
        // With mentor as the main role, template 1's other roles are employee and hr, so exactly
        // two role selectors render.
        Assert.Equal(2, page.FindComponents<VelranexUserSelector>().Count);
        await AssignRole(0, "david.evans");
        // One of the two other roles is filled; Next stays disabled until every other role has a
        // user.
        Assert.True(Button("Next").HasAttribute("disabled"));
        await AssignRole(1, "emma.fischer");
        Assert.False(Button("Next").HasAttribute("disabled"));

        // Another template's roles are not filled yet.
        await Click("Back");
        await Click("Back");
        await PickTemplate(2);
        // Next on step 2 passes without a new AddUser, so the listed user outlives the template
        // change.
        await Click("Next");
        await Click("Next");
        Assert.StartsWith("3.", ActiveStepHeader());
        Assert.True(Button("Next").HasAttribute("disabled"));
    }

    [Fact]
    public async Task ATemplateWithOneRoleIsCompleteOnceItIsTheMainRole()
    {
        var store = context.Services.GetRequiredService<StandInStore>();
        // The template goes straight into the store, and PickTemplate finds it because it reads
        // through the template service at call time.
        store.Templates.Add(new WorkflowTemplate { EntryId = 99, Name = "Solo", ParticipantRoles = { ["self"] = "Everyone alone" } });
        await PickTemplate(99);
        await Click("Next");
        await AddUser("ben.carter");
        await Click("Next");

        Assert.True(Button("Next").HasAttribute("disabled"));
        await Pick(page.FindComponent<Autocomplete<string>>(), "self");
        // The only role, once it is the main role, leaves no row to assign, so no AssignRole is
        // needed.
        Assert.False(Button("Next").HasAttribute("disabled"));
    }

    [Fact]
    public async Task EachListedUserGetsTheMainRoleAndEveryMapTheAssignedOthers()
    {
        var before = await Instances();
        await PickTemplate(2);
        await Click("Next");
        await AddUser("anna.berger");
        await AddUser("ben.carter");
        // anna.berger is added twice, yet the expected maps hold her once, so a duplicate entry
        // yields no second instance.
        await AddUser("anna.berger");
        await AddUser("greta.hansen");
        await Click("Next");
        // Template 2 has the roles manager and employee. Each listed user becomes manager, and row
        // 0, the only other role, gets felix.gruber as employee.
        await Pick(page.FindComponent<Autocomplete<string>>(), "manager");
        await AssignRole(0, "felix.gruber");
        await Click("Next");
        await Click("Start");

        var maps = (await Instances()).Where(x => !before.Any(b => b.EntryId == x.EntryId))
            .Select(x => $"{x.Participants["manager"].Username}/{x.Participants["employee"].Username}").Order();
        Assert.Equal(new[] { "anna.berger/felix.gruber", "ben.carter/felix.gruber", "greta.hansen/felix.gruber" }, maps);
    }

    /// <summary>
    /// The instance headers as the service returns them for a default QueryObject.
    /// </summary>
    private Task<IEnumerable<WorkflowInstanceHeader>> Instances()
        => context.Services.GetRequiredService<IWorkflowInstanceService>().GetWorkflowInstanceHeader(new QueryObject());

    /// <summary>
    /// Single throws unless exactly one template has that EntryId, so a wrong id fails here and not
    /// later in the page.
    /// </summary>
    private async Task PickTemplate(int entryId)
    {
        var templates = await context.Services.GetRequiredService<IWorkflowTemplateService>().Get(new QueryObject());
        await Pick(page.FindComponent<Autocomplete<WorkflowTemplate>>(), templates.Single(x => x.EntryId == entryId));
    }

    /// <summary>
    /// The selector inside CustomUserList adds users on step 2, unlike the role rows that
    /// AssignRole reaches.
    /// </summary>
    private Task AddUser(string username)
        => PickUser(page.FindComponent<CustomUserList>().FindComponent<VelranexUserSelector>(), username);

    /// <summary>
    /// Row indexes all user selectors on the page in document order; on step 3 only the role rows
    /// render, as the count check in the second test shows.
    /// </summary>
    private Task AssignRole(int row, string username) => PickUser(page.FindComponents<VelranexUserSelector>()[row], username);

    /// <summary>
    /// Single requires the search, limited to 1, to return exactly that user. The callback runs
    /// through InvokeAsync because component callbacks have to run on the renderer's dispatcher.
    /// </summary>
    private async Task PickUser(IRenderedComponent<VelranexUserSelector> selector, string username)
    {
        var user = (await context.Services.GetRequiredService<IUserService>().SearchUsers(username, 1)).Single();
        await selector.InvokeAsync(() => selector.Instance.SelectedUserChanged.InvokeAsync(user));
    }

    /// <summary>
    /// Sets the value through the component's own change callback, so no typing or popover list is
    /// involved.
    /// </summary>
    private static Task Pick<T>(IRenderedComponent<Autocomplete<T>> autocomplete, T value)
        => autocomplete.InvokeAsync(() => autocomplete.Instance.SelectedValueChanged.InvokeAsync(value));

    /// <summary>
    /// Tests check only the leading "N." of this text, which is the active step's number.
    /// </summary>
    private string ActiveStepHeader() => page.Find(".velranex-wizard-active").TextContent.Trim();

    /// <summary>
    /// Single throws if no button or more than one button has this text, so each label must be
    /// unique in the current render.
    /// </summary>
    private IElement Button(string text) => page.FindAll("button").Single(x => x.TextContent.Trim() == text);

    /// <summary>
    /// new() is an empty MouseEventArgs.
    /// </summary>
    private Task Click(string text) => Button(text).ClickAsync(new());
}
