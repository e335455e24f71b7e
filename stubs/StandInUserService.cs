// Stands in for the product backend's user service (IUserService).
using Microsoft.Extensions.Configuration;
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.User;

namespace Velranex.StandIns;

/// <summary>
/// The users of the store; the own user is the one the "StandIn:SignedInUser" setting names (a
/// username), as the sign-in stand-in signs every request in as that user.
/// </summary>
public class StandInUserService(StandInStore store, IConfiguration configuration) : IUserService
{
    public Task<User> GetOwnUser()
    {
        lock (store.Gate)
        {
            return Task.FromResult(StandInStore.Copy(store.Users.FirstOrDefault(x => x.Username == configuration[StandInServiceCollectionExtensions.SignedInUserSetting])));
        }
    }

    public Task<IEnumerable<UserBaseData>> SearchUsers(string searchText, int limit)
    {
        var text = searchText ?? "";
        lock (store.Gate)
        {
            return Task.FromResult<IEnumerable<UserBaseData>>(store.Users
                .Where(x => new[] { x.PersonName, x.Username, x.Email }.Any(value => value?.Contains(text, StringComparison.OrdinalIgnoreCase) == true))
                .Take(limit)
                .Select(x => StandInStore.Copy<UserBaseData>(x))
                .ToList());
        }
    }
}
