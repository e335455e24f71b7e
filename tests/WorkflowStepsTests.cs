/*
 * Tests check an instance's step list, either opened from a row's details on the own instances
 * page or rendered alone with a header taken from the instance service. They read the step status
 * column, the rows' action buttons, the step view dialogs, and the snackbar and new states that
 * follow an operation. Each test builds and disposes its own ExampleTestContext, so store edits
 * and executed operations do not carry over into other tests. After an operation the details are
 * opened again, because the grid reload closes them.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Velranex.StandIns;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Shared;
using Velranex.Workflow.Views.Pages;
using Velranex.Workflow.Views.WorkflowExtension;
using Xunit;

namespace Velranex.Workflow.Views.Tests;

/// <summary>
/// An instance's steps in the own instances' row details: progress, step views and the step
/// operations, and the engine rules the operations rest on.
/// </summary>
public class WorkflowStepsTests
{
    /// <summary>
    /// The buttons' title attributes. They are used to find the buttons and as the text Actions
    /// returns, and being const lets InlineData combine them.
    /// </summary>
    private const string ForceAdvance = "Force advance", ReExecute = "Re-execute step", ExecuteNow = "Execute now";

    private static IWorkflowInstanceService Instances(ExampleTestContext context) => context.Services.GetRequiredService<IWorkflowInstanceService>();

    /// <summary>
    /// Opens the row details of the instance on the own instances' page, as a user does.
    /// </summary>
    private static async Task<IRenderedComponent<WorkflowOperationDynamic>> OpenSteps(IRenderedComponent<OwnWorkflowInstances> page, int instance)
    {
        // The instances grid loads asynchronously, so this waits for its rows first.
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("tbody tr")));
        // Rows with no h6, such as opened detail rows, give null and are skipped. The row's first
        // button opens its details.
        await page.FindAll("tbody tr").First(x => x.QuerySelector("h6")?.TextContent.Trim() == $"{instance}").QuerySelector("button")!.ClickAsync(new());
        var steps = page.FindComponent<WorkflowOperationDynamic>();
        steps.WaitForAssertion(() => Assert.NotEmpty(steps.FindAll("tbody tr")));
        return steps;
    }

    /// <summary>
    /// The title of the status icon of each step's row, from the given step on; a row shows it as its text.
    /// </summary>
    private static string States(IRenderedComponent<WorkflowOperationDynamic> steps, int step) =>
        string.Join(", ", steps.FindAll("tbody tr").Skip(step - 1).Select(x => x.QuerySelectorAll("td")[5].TextContent.Trim()));

    private static IRenderedComponent<WorkflowOperationDynamic> RenderSteps(ExampleTestContext context, int instanceId, WorkflowStatus? status = null)
    {
        // Result waits on the task synchronously, so the non-async tests can use this helper too.
        var header = Instances(context).GetWorkflowInstanceHeader(new()).Result.Single(x => x.EntryId == instanceId);
        // When a status is given it replaces the header's status before rendering; null keeps the
        // current one.
        header.Status = status ?? header.Status;
        var steps = context.Render<WorkflowOperationDynamic>(p => p
            .Add(x => x.WorkflowInstance, header)
            .Add(x => x.UiSettingsSelector, x => x.OwnWorkflow?.Operations));
        // Step rows also load asynchronously.
        steps.WaitForAssertion(() => Assert.NotEmpty(steps.FindAll("tbody tr")));
        return steps;
    }

    /// <summary>
    /// The action buttons (all but the view button) of a step's row: title, and "(disabled)".
    /// </summary>
    private static string Actions(IRenderedComponent<WorkflowOperationDynamic> steps, int step) =>
        string.Join(", ", steps.FindAll("tbody tr")[step - 1].QuerySelectorAll("button[title]")
            .Where(x => x.GetAttribute("title") != "View step")
            .Select(x => x.GetAttribute("title") + (x.HasAttribute("disabled") ? " (disabled)" : "")));

    [Fact]
    public async Task RowDetailsShowProgressAndStepsAndForceAdvanceShowsTheToast()
    {
        using var context = new ExampleTestContext();
        var page = context.RenderPage<OwnWorkflowInstances>();

        // Health program 3: diary (weight 2) and sub-workflow done, of 5.
        var steps = await OpenSteps(page, 3);
        // 2 + 1 = 3 of 5 gives 60%.
        page.WaitForAssertion(() => Assert.Contains("60%", page.Markup));
        Assert.Equal(4, steps.FindAll("tbody tr").Count);
        // The third of the four rows is the failed step.
        var failed = steps.FindAll("tbody tr")[2];
        Assert.Contains("Notification from template", failed.TextContent);
        Assert.Contains("Anna Berger", steps.FindAll("tbody tr")[0].TextContent);

        // Force advance acts on the failed step, which is why the state check below starts at step
        // 3.
        await failed.QuerySelector($"button[title='{ForceAdvance}']")!.ClickAsync(new());

        var snackbar = context.Services.GetRequiredService<ISnackbar>();
        page.WaitForAssertion(() => Assert.Equal("Done", snackbar.ShownSnackbars.Single().Message));
        // The grid reloads and closes the details; opened again, they show the new state.
        Assert.Equal("Completed, Running", States(await OpenSteps(page, 3), 3));
    }

    /// <summary>
    /// Step 1 of instance 3 offers nothing, its failed step 3 offers two actions, and queued step 2
    /// of instance 2 offers Execute now.
    /// </summary>
    [Theory]
    [InlineData(3, 1, "")]
    [InlineData(3, 3, ForceAdvance + ", " + ReExecute)]
    [InlineData(2, 2, ExecuteNow)]
    public void AStepOffersTheActionsOfItsStatus(int instance, int step, string actions)
    {
        using var context = new ExampleTestContext();
        Assert.Equal(actions, Actions(RenderSteps(context, instance), step));
    }

    [Fact]
    public void AFailedStepWithoutAnElementIdOffersNoAction()
    {
        using var context = new ExampleTestContext();
        // Changes the store before rendering. Single also requires exactly one failed element in
        // instance 3.
        context.Services.GetRequiredService<StandInStore>().Instances.Single(x => x.EntryId == 3).Elements.Values
            .Single(x => x.Status == WorkflowElementStatus.Failed).ElementId = null;
        Assert.Equal("", Actions(RenderSteps(context, 3), 3));
    }

    [Fact]
    public void TheActionsAreDisabledOnAnInstanceThatIsNotActive()
    {
        using var context = new ExampleTestContext();
        // The store's status is left alone; only the rendered header says Completed, and the
        // buttons remain but are disabled.
        Assert.Equal($"{ForceAdvance} (disabled), {ReExecute} (disabled)", Actions(RenderSteps(context, 3, WorkflowStatus.Completed), 3));
    }

    [Fact]
    public void AnActionMissingFromTheSettingsIsNotOffered()
    {
        // Edits the settings before the context is built. Removing the second operation leaves
        // Force advance alone, so that entry enables Re-execute step.
        using var context = new ExampleTestContext(settings =>
            settings["UiSettings"]!["Workflow"]!["OwnWorkflow"]!["Operations"]!.AsArray().RemoveAt(1));
        Assert.Equal(ForceAdvance, Actions(RenderSteps(context, 3), 3));
    }

    [Fact]
    public async Task EveryStepTypeOpensItsViewWithItsTypeAsHeaderAndCancelClosesIt()
    {
        using var context = new ExampleTestContext();
        // The step views open as dialogs, which render into this provider and not into the step
        // list.
        var dialogs = context.Render<MudDialogProvider>();
        var types = new HashSet<string>();
        foreach (var instance in new[] { 1, 2, 3 })
        {
            var steps = RenderSteps(context, instance);
            foreach (var row in steps.FindAll("tbody tr").ToList())
            {
                // The third cell holds the step type, which the dialog title must contain.
                var type = row.QuerySelectorAll("td")[2].TextContent.Trim();
                // Not awaited: the click's handler waits for the dialog to close.
                row.QuerySelector("button[title='View step']")!.Click();
                dialogs.WaitForAssertion(() => Assert.Contains(type, dialogs.Find(".mud-dialog-title").TextContent));
                if (type == "Notification from template")
                {
                    // Instance 2's notification step uses a different template than the others.
                    dialogs.WaitForAssertion(() => Assert.Contains(instance == 2 ? "Employee leaving notice" : "Program reminder", dialogs.Markup));
                }
                if (type == "Sub-workflow task")
                {
                    dialogs.WaitForAssertion(() => Assert.Contains("Employee onboarding", dialogs.Markup));
                }
                // The view's only action button closes it, and the wait makes sure the dialog is
                // gone before the next row opens one.
                await dialogs.FindAll(".mud-dialog-actions button").Single().ClickAsync(new());
                dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")));
                types.Add(type);
            }
        }
        // Eleven distinct step types across instances 1 to 3 show that every type's view was
        // opened.
        Assert.Equal(11, types.Count);
    }

    [Theory]
    [InlineData(3, 3, ReExecute, "Running, Created")] // a Failed step
    [InlineData(1, 6, ReExecute, "Running")] // a Created step
    [InlineData(2, 2, ExecuteNow, "Completed, Running, Created")] // a Queued step, and the next one
    public async Task AStepOperationShowsTheToastAndTheStepsNewState(int instance, int step, string action, string states)
    {
        using var context = new ExampleTestContext();
        var page = context.RenderPage<OwnWorkflowInstances>();
        // Clicks the action in the given row of freshly opened details; the states are read again
        // from that step onwards.
        await (await OpenSteps(page, instance)).FindAll("tbody tr")[step - 1].QuerySelector($"button[title='{action}']")!.ClickAsync(new());
        page.WaitForAssertion(() => Assert.Equal("Done", context.Services.GetRequiredService<ISnackbar>().ShownSnackbars.Single().Message));
        Assert.Equal(states, States(await OpenSteps(page, instance), step));
    }
}
