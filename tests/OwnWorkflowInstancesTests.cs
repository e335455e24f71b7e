using Bunit;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Shared.General;
using Velranex.Core.Views.Components.General;
using Velranex.Core.Views.Components.General.EnumSelect;
using Velranex.Core.Views.Services;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Shared;
using Xunit;

namespace Velranex.Workflow.Views.Tests;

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
            return await cut.FindComponent<MudAutocomplete<string>>().Instance.SearchFunc("an", default);
        }

        Assert.Equal(["Anna", "Hanna"], await Offered(VelranexSelectionMode.Single));
        Assert.Equal(["Anna"], await Offered(VelranexSelectionMode.SingleFromStart));
    }

    [Fact]
    public void ClearingTheAutocompleteRaisesNull()
    {
        var picked = "none";
        var cut = Render<Autocomplete<string>>(p => p.Add(x => x.SelectedValue, "Anna").Add(x => x.Clearable, true)
            .Add(x => x.SelectedValueChanged, value => picked = value));

        cut.Find(".mud-input-clear-button").Click();

        Assert.Null(picked);
    }

    [Fact]
    public void EnumSelectOffersEachValueByItsTextAndItsEmptyChoiceMeansNull()
    {
        WorkflowStatus? picked = WorkflowStatus.Active;
        var cut = Render<NullableEnumSelect<WorkflowStatus, WorkflowLanguageModel>>(p => p.Add(x => x.SelectedValue, WorkflowStatus.Active)
            .Add(x => x.Placeholder, "All").Add(x => x.SelectedValueChanged, value => picked = value));

        cut.Find(".mud-select .mud-input-control").Click();
        var items = popovers.FindAll(".mud-list-item");

        Assert.Equal(["All", "Pending", "Active", "Completed", "Failed", "Stopped"], items.Select(x => x.TextContent.Trim()));
        items[0].Click();
        Assert.Null(picked);
    }
}
