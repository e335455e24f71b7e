namespace Velranex.Core.Models.User;

/// <summary>
/// A user's full record, as the signed-in user's own.
/// </summary>
public class User : UserBaseData
{
}
