// Stands in for the product's sign-in: every request is signed in as the user a setting names.
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Velranex.Core.Models.User;

namespace Velranex.StandIns;

/// <summary>
/// Signs every request in as the user the "StandIn:SignedInUser" setting names (a username of the
/// stand-in data); fails when no such user exists.
/// </summary>
public class StandInAuthenticationHandler(
    IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder,
    StandInStore store, IConfiguration configuration)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    public const string SchemeName = "StandIn";

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        var username = configuration[StandInServiceCollectionExtensions.SignedInUserSetting];
        User user;
        lock (store.Gate)
        {
            user = store.Users.FirstOrDefault(x => x.Username == username);
        }
        if (user is null)
        {
            return Task.FromResult(AuthenticateResult.Fail($"The signed-in user '{username}' is not in the stand-in data."));
        }
        var identity = new ClaimsIdentity(
            [new Claim(ClaimTypes.NameIdentifier, user.EntryId.ToString()), new Claim(ClaimTypes.Name, user.Username), new Claim(ClaimTypes.Email, user.Email)],
            SchemeName);
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), SchemeName)));
    }
}
