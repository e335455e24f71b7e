/*
 * A user's identifying fields, matching UserDisplayProperty's four values.
 */
namespace Velranex.Core.Models.User;

public class UserBaseData
{
    public int EntryId { get; set; }

    public string Username { get; set; }

    public string PersonName { get; set; }

    public string Email { get; set; }
}
