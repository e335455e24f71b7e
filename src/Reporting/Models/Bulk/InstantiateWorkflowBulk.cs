using Velranex.Reporting.Models.Query;

namespace Velranex.Reporting.Models.Bulk;

/// <summary>
/// Starts one instance of a template per user the query finds, but for the omitted ones. Each
/// found user fills DynamicRole; the static participants fill the other roles.
/// </summary>
public class InstantiateWorkflowBulk
{
    public int WorkflowId { get; set; }

    public QueryTarget DynamicParticipantQuery { get; set; }

    public List<QueryOutputColumn> UserIdColumnSelector { get; set; } = new();

    public string DynamicRole { get; set; }

    public List<int> OmitUsers { get; set; } = new();

    /// <summary>
    /// Role key -> user id.
    /// </summary>
    public Dictionary<string, int> StaticParticipants { get; set; } = new();
}
