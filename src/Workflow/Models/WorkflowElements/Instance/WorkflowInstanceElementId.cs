/*
 * Addresses one step of one instance for the step operations of IWorkflowInstanceService.
 */
namespace Velranex.Workflow.Models.WorkflowElements.Instance;

public class WorkflowInstanceElementId
{
    public int InstanceId { get; set; }

    public int ElementId { get; set; }
}
