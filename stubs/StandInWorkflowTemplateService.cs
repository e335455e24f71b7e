// Stands in for the product backend's workflow template service (IWorkflowTemplateService).
using Velranex.Core.Models.General;
using Velranex.Core.Models.Technical.Query;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models.WorkflowElements.Template;

namespace Velranex.StandIns;

/// <summary>
/// The templates of the store. Name and Description are filtered and sorted by their texts, as
/// the user reads and types them.
/// </summary>
public class StandInWorkflowTemplateService(StandInStore store) : IWorkflowTemplateService
{
    public Task<IEnumerable<WorkflowTemplate>> Get(QueryObject query)
    {
        lock (store.Gate)
        {
            return Task.FromResult<IEnumerable<WorkflowTemplate>>(QueryApplier.Apply(store.Templates, query, ValueOf).Select(StandInStore.Copy).ToList());
        }
    }

    public Task<long> GetCount(QueryObject query)
    {
        lock (store.Gate)
        {
            return Task.FromResult((long)QueryApplier.Filter(store.Templates, query, ValueOf).Count());
        }
    }

    public async Task Delete(int entryId, Func<BackendResult, Task> callback)
    {
        bool removed;
        lock (store.Gate)
        {
            removed = store.Templates.RemoveAll(x => x.EntryId == entryId) > 0;
        }
        var result = removed ? BackendResult.Success() : BackendResult.Failure($"There is no workflow template {entryId}.");
        if (callback is not null)
        {
            await callback(result);
        }
    }

    private object ValueOf(WorkflowTemplate template, string name) => name switch
    {
        nameof(WorkflowTemplate.Name) => store.Text(template.Name),
        nameof(WorkflowTemplate.Description) => store.Text(template.Description),
        _ => null
    };
}
