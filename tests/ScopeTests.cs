/*
 * Checks that the StartWorkflow page sends the user to index when the example settings lack the
 * UiSettings:Workflow:StartWorkflow section, and leaves them at the root when it is there.
 */
using Bunit.TestDoubles;
using Microsoft.Extensions.DependencyInjection;
using Velranex.Workflow.Views.Pages;
using Xunit;

namespace Velranex.Workflow.Views.Tests;

public class ScopeTests
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void StartWorkflowSendsTheUserToIndexOnlyWithoutItsSettingsSection(bool sectionPresent)
    {
        using var context = new ExampleTestContext(settings =>
        {
            if (!sectionPresent)
            {
                // Removes only that one section; the rest of the example's settings stay as read.
                settings["UiSettings"]!["Workflow"]!.AsObject().Remove("StartWorkflow");
            }
        });

        context.RenderPage<StartWorkflow>();

        var navigation = context.Services.GetRequiredService<BunitNavigationManager>();
        Assert.Equal(sectionPresent ? "http://localhost/" : "http://localhost/index", navigation.Uri);
    }
}
