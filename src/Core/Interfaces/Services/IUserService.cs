using Velranex.Core.Models.User;

namespace Velranex.Core.Interfaces.Services;

public interface IUserService
{
    /// <summary>
    /// The signed-in user's record, or null when nobody is signed in.
    /// </summary>
    Task<User> GetOwnUser();

    /// <summary>
    /// Users whose name, username or e-mail contains the text; at most limit of them.
    /// </summary>
    Task<IEnumerable<UserBaseData>> SearchUsers(string searchText, int limit);
}
