using AngleSharp.Dom;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models.WorkflowElements.Instance;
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
    private const string ForceAdvance = "Force advance", ReExecute = "Re-execute step", ExecuteNow = "Execute now";

    private static IWorkflowInstanceService Instances(ExampleTestContext context) => context.Services.GetRequiredService<IWorkflowInstanceService>();

    private static WorkflowElementInstance Step(ExampleTestContext context, int instance, int step) => Instances(context).GetById(instance, true).Result.Elements[step];

    private static IRenderedComponent<WorkflowOperationDynamic> RenderSteps(ExampleTestContext context, int instanceId, WorkflowStatus? status = null)
    {
        var header = Instances(context).GetWorkflowInstanceHeader(new()).Result.Single(x => x.EntryId == instanceId);
        header.Status = status ?? header.Status;
        var steps = context.Render<WorkflowOperationDynamic>(p => p
            .Add(x => x.WorkflowInstance, header)
            .Add(x => x.UiSettingsSelector, x => x.OwnWorkflow?.Operations));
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
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("tbody tr")));

        // Health program 3: diary (weight 2) and sub-workflow done, of 5.
        await page.FindAll("tbody tr").First(x => x.QuerySelector("h6")?.TextContent.Trim() == "3").QuerySelector("button")!.ClickAsync(new());
        page.WaitForAssertion(() => Assert.Contains("60%", page.Markup));
        var steps = page.FindComponent<WorkflowOperationDynamic>();
        steps.WaitForAssertion(() => Assert.Equal(4, steps.FindAll("tbody tr").Count));
        var failed = steps.FindAll("tbody tr")[2];
        Assert.Contains("Notification from template", failed.TextContent);
        Assert.Contains("Anna Berger", steps.FindAll("tbody tr")[0].TextContent);

        await failed.QuerySelector($"button[title='{ForceAdvance}']")!.ClickAsync(new());

        var snackbar = context.Services.GetRequiredService<ISnackbar>();
        page.WaitForAssertion(() => Assert.Equal("Done", snackbar.ShownSnackbars.Single().Message));
        Assert.Equal(WorkflowElementStatus.Completed, Step(context, 3, 3).Status);
    }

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
    public void TheActionsAreDisabledOnAnInstanceThatIsNotActive()
    {
        using var context = new ExampleTestContext();
        Assert.Equal($"{ForceAdvance} (disabled), {ReExecute} (disabled)", Actions(RenderSteps(context, 3, WorkflowStatus.Completed), 3));
    }

    [Fact]
    public void AnActionMissingFromTheSettingsIsNotOffered()
    {
        using var context = new ExampleTestContext(settings =>
            settings["UiSettings"]!["Workflow"]!["OwnWorkflow"]!["Operations"]!.AsArray().RemoveAt(1));
        Assert.Equal(ForceAdvance, Actions(RenderSteps(context, 3), 3));
    }

    [Fact]
    public async Task EveryStepTypeOpensItsViewWithItsTypeAsHeaderAndCancelClosesIt()
    {
        using var context = new ExampleTestContext();
        var dialogs = context.Render<MudDialogProvider>();
        var types = new HashSet<string>();
        foreach (var instance in new[] { 1, 2, 3 })
        {
            var steps = RenderSteps(context, instance);
            foreach (var row in steps.FindAll("tbody tr").ToList())
            {
                var type = row.QuerySelectorAll("td")[2].TextContent.Trim();
                // Not awaited: the click's handler waits for the dialog to close.
                row.QuerySelector("button[title='View step']")!.Click();
                dialogs.WaitForAssertion(() => Assert.Contains(type, dialogs.Find(".mud-dialog-title").TextContent));
                if (type == "Notification from template")
                {
                    dialogs.WaitForAssertion(() => Assert.Contains(instance == 2 ? "Employee leaving notice" : "Program reminder", dialogs.Markup));
                }
                if (type == "Sub-workflow task")
                {
                    dialogs.WaitForAssertion(() => Assert.Contains("Employee onboarding", dialogs.Markup));
                }
                await dialogs.FindAll(".mud-dialog-actions button").Single().ClickAsync(new());
                dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")));
                types.Add(type);
            }
        }
        Assert.Equal(11, types.Count);
    }

    [Fact]
    public async Task ForceAdvanceCompletesTheStepNowAndTheLastCompletesTheInstance()
    {
        using var context = new ExampleTestContext();
        var service = Instances(context);

        Assert.True((await service.ForceAdvance(new() { InstanceId = 3, ElementId = 3 })).IsSuccessful);
        Assert.True(Step(context, 3, 3).EndedAt > DateTimeOffset.Now.AddMinutes(-1));
        Assert.Equal(WorkflowElementStatus.Running, Step(context, 3, 4).Status);
        Assert.Equal(WorkflowStatus.Active, (await service.GetById(3, true)).Status);

        await service.ForceAdvance(new() { InstanceId = 3, ElementId = 4 });
        var header = (await service.GetWorkflowInstanceHeader(new())).Single(x => x.EntryId == 3);
        Assert.Equal((WorkflowStatus.Completed, 5, 5), (header.Status, header.TotalStepWeight, header.TotalExecutedStepWeight));
    }

    [Fact]
    public async Task ReExecutePutsAFailedStepBackToRun()
    {
        using var context = new ExampleTestContext();
        Assert.True((await Instances(context).ReExecuteStep(new() { InstanceId = 3, ElementId = 3 })).IsSuccessful);
        Assert.Equal((WorkflowElementStatus.Running, (DateTimeOffset?)null), (Step(context, 3, 3).Status, Step(context, 3, 3).EndedAt));
    }

    [Fact]
    public async Task ExecuteNowRunsAQueuedStepAndMakesTheNextCurrent()
    {
        using var context = new ExampleTestContext();
        Assert.True((await Instances(context).ExecuteStepNow(new() { InstanceId = 2, ElementId = 2 })).IsSuccessful);
        Assert.Equal(WorkflowElementStatus.Completed, Step(context, 2, 2).Status);
        Assert.Equal(WorkflowElementStatus.Running, Step(context, 2, 3).Status);
    }

    [Theory]
    [InlineData(6, 2)] // a Failed step of a Failed instance
    [InlineData(3, 2)] // a Completed step
    public async Task AnOperationOutsideItsStateFailsAndChangesNothing(int instance, int step)
    {
        using var context = new ExampleTestContext();
        var service = Instances(context);
        var before = Step(context, instance, step).Status;
        var id = new WorkflowInstanceElementId { InstanceId = instance, ElementId = step };
        Assert.All(new[] { await service.ForceAdvance(id), await service.ReExecuteStep(id), await service.ExecuteStepNow(id) }, x => Assert.False(x.IsSuccessful));
        Assert.Equal(before, Step(context, instance, step).Status);
    }
}
