// Stands in for the product's backend and sign-in registration: joins every stand-in to a host.
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Velranex.Communication.Interfaces.Services;
using Velranex.Core.Interfaces.Services;
using Velranex.Reporting.Interfaces;
using Velranex.Workflow.Interfaces;

namespace Velranex.StandIns;

public static class StandInServiceCollectionExtensions
{
    /// <summary>
    /// The setting that names the signed-in user by username.
    /// </summary>
    public const string SignedInUserSetting = "StandIn:SignedInUser";

    /// <summary>
    /// Registers the store, the backend stand-ins and the sign-in stand-in as the default
    /// authentication scheme.
    /// </summary>
    public static IServiceCollection AddVelranexStandIns(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddSingleton<StandInStore>();
        services.TryAddSingleton(configuration);
        services.AddSingleton<IWorkflowTemplateService, StandInWorkflowTemplateService>();
        services.AddSingleton<IWorkflowInstanceService, StandInWorkflowInstanceService>();
        services.AddSingleton<IUserService, StandInUserService>();
        services.AddSingleton<INotificationTemplateService, StandInNotificationTemplateService>();
        services.AddSingleton<IAdvancedQueryService, StandInAdvancedQueryService>();
        services.AddAuthentication(StandInAuthenticationHandler.SchemeName)
            .AddScheme<AuthenticationSchemeOptions, StandInAuthenticationHandler>(StandInAuthenticationHandler.SchemeName, null);
        return services;
    }
}
