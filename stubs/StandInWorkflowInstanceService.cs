// Stands in for the product's workflow engine and its instance service (IWorkflowInstanceService).
using Velranex.Core.Models.General;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.User;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Shared;

namespace Velranex.StandIns;

/// <summary>
/// The instances of the store, run plainly. An instance's current steps are those not Completed,
/// in step order. A step's operations need an Active instance: force advance takes any current
/// step, re-execute a Failed or Created one (back to Running), execute now a Queued one. A step
/// completed (forced, or executed now) ends now and makes the next step Running; completing the
/// last step completes the instance.
/// </summary>
public class StandInWorkflowInstanceService(StandInStore store) : IWorkflowInstanceService
{
    public Task<IEnumerable<WorkflowInstanceHeader>> GetWorkflowInstanceHeader(QueryObject query)
    {
        lock (store.Gate)
        {
            return Task.FromResult<IEnumerable<WorkflowInstanceHeader>>(QueryApplier.Apply(Headers(), query, ValueOf));
        }
    }

    public Task<long> GetCount(QueryObject query)
    {
        lock (store.Gate)
        {
            return Task.FromResult((long)QueryApplier.Filter(Headers(), query, ValueOf).Count());
        }
    }

    public Task<WorkflowInstance> GetById(int entryId, bool withElements)
    {
        lock (store.Gate)
        {
            var instance = StandInStore.Copy(store.Instances.FirstOrDefault(x => x.EntryId == entryId));
            if (instance is not null && !withElements)
            {
                instance.Elements.Clear();
            }
            return Task.FromResult(instance);
        }
    }

    public async Task<BackendResult> StartMultiWorkflow(InstantiateStartMultiWorkflow workflow, Func<BackendResult, Task> callback)
    {
        BackendResult result;
        lock (store.Gate)
        {
            var template = store.Templates.FirstOrDefault(x => x.EntryId == workflow?.WorkflowId);
            result = template is null ? BackendResult.Failure($"There is no workflow template {workflow?.WorkflowId}.") : BackendResult.Success();
            foreach (var participants in template is null ? new() : workflow.Participants)
            {
                store.StartInstance(template, participants);
            }
        }
        if (callback is not null)
        {
            await callback(result);
        }
        return result;
    }

    public Task<BackendResult> ForceAdvance(WorkflowInstanceElementId id)
        => Change(id, step => step.Status != WorkflowElementStatus.Completed, Complete);

    public Task<BackendResult> ReExecuteStep(WorkflowInstanceElementId id)
        => Change(id, step => step.Status is WorkflowElementStatus.Failed or WorkflowElementStatus.Created, (instance, step) =>
        {
            step.Status = WorkflowElementStatus.Running;
            step.EndedAt = null;
        });

    public Task<BackendResult> ExecuteStepNow(WorkflowInstanceElementId id)
        => Change(id, step => step.Status == WorkflowElementStatus.Queued, Complete);

    /// <summary>
    /// Changes the step of an Active instance when it is in a state the operation allows.
    /// </summary>
    private Task<BackendResult> Change(WorkflowInstanceElementId id, Func<WorkflowElementInstance, bool> allowed, Action<WorkflowInstance, WorkflowElementInstance> change)
    {
        lock (store.Gate)
        {
            var instance = store.Instances.FirstOrDefault(x => x.EntryId == id?.InstanceId);
            var step = instance?.Elements.GetValueOrDefault(id.ElementId);
            if (step is null)
            {
                return Task.FromResult(BackendResult.Failure($"There is no step {id?.ElementId} of workflow instance {id?.InstanceId}."));
            }
            if (instance.Status != WorkflowStatus.Active || !allowed(step))
            {
                return Task.FromResult(BackendResult.Failure($"Step {id.ElementId} is {step.Status} in a workflow instance that is {instance.Status}."));
            }
            change(instance, step);
            return Task.FromResult(BackendResult.Success());
        }
    }

    /// <summary>
    /// Completes the step now and makes the next one Running; after the last step the instance is
    /// Completed.
    /// </summary>
    private static void Complete(WorkflowInstance instance, WorkflowElementInstance step)
    {
        step.Status = WorkflowElementStatus.Completed;
        step.EndedAt = DateTimeOffset.Now;
        var next = instance.Elements.Where(x => x.Key > step.ElementId).OrderBy(x => x.Key).Select(x => x.Value).FirstOrDefault();
        if (next is null)
        {
            instance.Status = WorkflowStatus.Completed;
        }
        else if (next.Status != WorkflowElementStatus.Completed)
        {
            next.Status = WorkflowElementStatus.Running;
        }
    }

    private List<WorkflowInstanceHeader> Headers() => store.Instances.Select(instance =>
    {
        var template = store.Templates.FirstOrDefault(x => x.EntryId == instance.TemplateId);
        var steps = StandInStore.Copy(instance.Elements).OrderBy(x => x.Key).Select(x => x.Value).ToList();
        return new WorkflowInstanceHeader
        {
            EntryId = instance.EntryId,
            TemplateId = instance.TemplateId,
            Name = template?.Name,
            Description = template?.Description,
            Status = instance.Status,
            CreatedAt = instance.CreatedAt,
            Participants = instance.Participants
                .Select(x => (x.Key, User: store.Users.FirstOrDefault(u => u.EntryId == x.Value)))
                .Where(x => x.User is not null)
                .ToDictionary(x => x.Key, x => StandInStore.Copy<UserBaseData>(x.User)),
            CurrentElements = steps.Where(x => x.Status != WorkflowElementStatus.Completed).ToList(),
            TotalStepWeight = steps.Sum(x => x.Weight),
            TotalExecutedStepWeight = steps.Where(x => x.Status == WorkflowElementStatus.Completed).Sum(x => x.Weight)
        };
    }).ToList();

    /// <summary>
    /// Participants filter by the participants' user ids; Name and Description are the template's
    /// texts.
    /// </summary>
    private object ValueOf(WorkflowInstanceHeader header, string name) => name switch
    {
        nameof(WorkflowInstanceHeader.Participants) => header.Participants.Values.Select(x => x.EntryId).ToList(),
        nameof(WorkflowInstanceHeader.Name) => store.Text(header.Name),
        nameof(WorkflowInstanceHeader.Description) => store.Text(header.Description),
        _ => null
    };
}
