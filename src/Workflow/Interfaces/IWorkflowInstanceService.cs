using Velranex.Core.Models.General;
using Velranex.Core.Models.Technical.Query;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.WorkflowElements.Instance;

namespace Velranex.Workflow.Interfaces;

public interface IWorkflowInstanceService
{
    /// <summary>
    /// The headers of the instances the query finds: filtered, sorted, then paged.
    /// </summary>
    Task<IEnumerable<WorkflowInstanceHeader>> GetWorkflowInstanceHeader(QueryObject query);

    /// <summary>
    /// How many instances the query's filters find; paging is ignored.
    /// </summary>
    Task<long> GetCount(QueryObject query);

    /// <summary>
    /// The instance with its steps, or null when there is none with that id.
    /// </summary>
    Task<WorkflowInstance> GetById(int entryId, bool withElements);

    /// <summary>
    /// Starts one instance per participant map and hands the outcome to the callback.
    /// </summary>
    Task<BackendResult> StartMultiWorkflow(InstantiateStartMultiWorkflow workflow, Func<BackendResult, Task> callback);

    /// <summary>
    /// Completes the step and makes the next one current.
    /// </summary>
    Task<BackendResult> ForceAdvance(WorkflowInstanceElementId id);

    /// <summary>
    /// Puts a failed step back to be run again.
    /// </summary>
    Task<BackendResult> ReExecuteStep(WorkflowInstanceElementId id);

    /// <summary>
    /// Runs a queued step at once.
    /// </summary>
    Task<BackendResult> ExecuteStepNow(WorkflowInstanceElementId id);
}
