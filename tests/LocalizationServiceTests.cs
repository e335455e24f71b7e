/*
 * Checks that a fresh LocalizationService gives English texts for language-model paths, formatted
 * messages and enum values, gives texts added with AddTexts by their key, and gives the caller's
 * default for a key it has no text for.
 */
using Velranex.Core.Models.Language;
using Velranex.Core.Views.Services;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Shared;
using Xunit;

namespace Velranex.Workflow.Views.Tests;

public class LocalizationServiceTests
{
    /// <summary>
    /// xUnit builds the class anew for each test, so texts added here never reach another test.
    /// </summary>
    private readonly LocalizationService localization = new();

    [Fact]
    public void ModelPathsEnumValuesAndFreeKeysGiveTheirTexts()
    {
        localization.AddTexts(new Dictionary<string, string> { ["template.onboarding.name"] = "Onboarding" });

        Assert.Equal("Workflow templates", localization.GetString<WorkflowLanguageModel>(x => x.Menu.SubMenu.WorkflowTemplates));
        Assert.Equal("This field must be filled", localization.GetString<CoreLanguageModel>(x => x.General.MustBeFilled));
        Assert.Equal("Delete the workflow template 7?", localization.GetString<WorkflowLanguageModel>(x => x.Pages.OperationMessages.DeleteWorkflowMessage, 7));
        Assert.Equal("Active", localization.GetEnumAsString<WorkflowLanguageModel>(typeof(WorkflowStatus), WorkflowStatus.Active));
        Assert.Equal("Onboarding", localization.GetStringOrDefault("template.onboarding.name", ""));
        Assert.Equal("fallback", localization.GetStringOrDefault("no.such.key", "fallback"));
    }
}
