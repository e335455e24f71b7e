using System.Text.Json.Nodes;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using MudBlazor;
using Velranex.Example;
using Velranex.StandIns;

namespace Velranex.Workflow.Views.Tests;

/// <summary>
/// A bUnit context joined as the example joins the module: AddExampleServices with the example's
/// appsettings.json (which a test may alter first, e.g. remove a section), signed in as the user
/// it names, MudBlazor's JS interop loose.
/// </summary>
public class ExampleTestContext : BunitContext
{
    public ExampleTestContext(Action<JsonObject> alterSettings = null)
    {
        var settings = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "appsettings.json")))!.AsObject();
        alterSettings?.Invoke(settings);
        using var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(settings.ToJsonString()));
        Configuration = new ConfigurationBuilder().AddJsonStream(stream).Build();
        Services.AddExampleServices(Configuration);
        AddAuthorization().SetAuthorized(Configuration[StandInServiceCollectionExtensions.SignedInUserSetting]);
        JSInterop.Mode = JSRuntimeMode.Loose;
    }

    /// <summary>
    /// The settings the services were joined with.
    /// </summary>
    public IConfiguration Configuration { get; }

    /// <summary>
    /// Disposes asynchronously even from using: MudBlazor's services are only async-disposable.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            DisposeAsyncCore().AsTask().GetAwaiter().GetResult();
        }
        base.Dispose(false);
    }

    /// <summary>
    /// Renders the page after MudBlazor's popover, dialog and snackbar providers.
    /// </summary>
    public IRenderedComponent<TPage> RenderPage<TPage>() where TPage : IComponent
        => Render<TPage>(builder =>
        {
            builder.OpenComponent<MudPopoverProvider>(0);
            builder.CloseComponent();
            builder.OpenComponent<MudDialogProvider>(1);
            builder.CloseComponent();
            builder.OpenComponent<MudSnackbarProvider>(2);
            builder.CloseComponent();
            builder.OpenComponent<TPage>(3);
            builder.CloseComponent();
        });
}
