using Velranex.Core.Models.General;
using Velranex.Core.Models.Technical.Query;
using Velranex.Workflow.Models.WorkflowElements.Template;

namespace Velranex.Workflow.Interfaces;

public interface IWorkflowTemplateService
{
    /// <summary>
    /// The templates the query finds: filtered, sorted, then paged.
    /// </summary>
    Task<IEnumerable<WorkflowTemplate>> Get(QueryObject query);

    /// <summary>
    /// How many templates the query's filters find; paging is ignored.
    /// </summary>
    Task<long> GetCount(QueryObject query);

    /// <summary>
    /// Deletes the template and hands the outcome to the callback.
    /// </summary>
    Task Delete(int entryId, Func<BackendResult, Task> callback);
}
