using System.Reflection;
using System.Text.Json.Nodes;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Velranex.Core.Models.General;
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
    /// Makes the backend service T answer each call that gives a BackendResult only after the
    /// caller has gone on, as a remote backend does. Call it before the first render.
    /// </summary>
    public void AnswerLater<T>() where T : class
    {
        var standIn = Services.Last(x => x.ServiceType == typeof(T)).ImplementationType!;
        Services.AddSingleton(provider => LaterAnswers<T>.Around((T)ActivatorUtilities.CreateInstance(provider, standIn)));
    }

    /// <summary>
    /// The wrapper AnswerLater puts around a stand-in.
    /// </summary>
    public class LaterAnswers<T> : DispatchProxy where T : class
    {
        private T target;

        public static T Around(T target)
        {
            var proxy = Create<T, LaterAnswers<T>>();
            ((LaterAnswers<T>)(object)proxy).target = target;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args) => method.ReturnType == typeof(Task<BackendResult>)
            ? Later(() => (Task<BackendResult>)method.Invoke(target, args)) : method.Invoke(target, args);

        private static async Task<BackendResult> Later(Func<Task<BackendResult>> call)
        {
            await Task.Yield();
            return await call();
        }
    }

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
