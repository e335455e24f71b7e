using Microsoft.Extensions.Configuration;
using MudBlazor.Services;
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.UI;
using Velranex.Core.Views.Services;
using Velranex.Core.Views.ViewLogic;
using Velranex.StandIns;
using Velranex.Workflow.Models.UI;

namespace Velranex.Example;

/// <summary>
/// The host's part of joining the module: MudBlazor, the module's services, its UI settings and
/// the stand-ins.
/// </summary>
public static class ExampleServices
{
    /// <summary>
    /// The settings section of the workflow module's UI settings.
    /// </summary>
    public const string WorkflowUiSettingsSection = "UiSettings:Workflow";

    public static IServiceCollection AddExampleServices(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddMudServices();
        services.AddVelranexStandIns(configuration);
        services.AddSingleton<ILocalizationService>(provider =>
        {
            var localization = new LocalizationService();
            localization.AddTexts(provider.GetRequiredService<StandInStore>().Texts);
            return localization;
        });
        services.AddScoped<PopupService>();
        services.AddSingleton<IReadOnlyDictionary<string, UiSettingsModel>>(new Dictionary<string, UiSettingsModel>
        {
            ["Workflow"] = configuration.GetSection(WorkflowUiSettingsSection).Get<WorkflowUiSettingsModel>()
        });
        services.AddAuthorization();
        services.AddCascadingAuthenticationState();
        return services;
    }
}
