using Velranex.Reporting.Models.Query;

namespace Velranex.Reporting.Models.Bulk;

/// <summary>
/// Asks for the users a query finds; the user id is read from the output columns.
/// </summary>
public class UserBaseDataBulk
{
    public QueryTarget Query { get; set; }

    public List<QueryOutputColumn> UserIdColumnSelector { get; set; } = new();
}
