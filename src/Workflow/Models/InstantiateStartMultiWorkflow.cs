namespace Velranex.Workflow.Models;

/// <summary>
/// Starts one instance of a template per participant map (role key -> user id).
/// </summary>
public class InstantiateStartMultiWorkflow
{
    public int WorkflowId { get; set; }

    public List<Dictionary<string, int>> Participants { get; set; } = new();
}
