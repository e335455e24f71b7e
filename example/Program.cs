using Velranex.Example;
using Velranex.Example.Components;

var builder = WebApplication.CreateBuilder(args);
// Serves the referenced libraries' static files (MudBlazor's) in every environment, not only in Development.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddExampleServices(builder.Configuration);

var app = builder.Build();
app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(Velranex.Workflow.Views.Pages.WorkflowTemplates).Assembly);
app.Run();
