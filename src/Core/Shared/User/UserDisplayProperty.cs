namespace Velranex.Core.Shared.User;

/// <summary>
/// A property of a user that a picker shows for each found user.
/// </summary>
public enum UserDisplayProperty
{
    PersonName,
    Username,
    Email,
    EntryId
}
