// Stands in for the product's database: the in-memory data every backend stand-in reads and changes.
using System.Text.Json;
using System.Text.Json.Serialization;
using Velranex.Communication.Models;
using Velranex.Core.Models.User;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Velranex.Workflow.Shared;

namespace Velranex.StandIns;

/// <summary>
/// The stand-in data, loaded once from the embedded standin-data.json. Callers lock Gate around
/// every read and change, since one store serves every circuit.
/// </summary>
public class StandInStore
{
    private static readonly JsonSerializerOptions JsonOptions = new() { Converters = { new JsonStringEnumConverter() } };

    public object Gate { get; } = new();

    public List<User> Users { get; }

    public List<WorkflowTemplate> Templates { get; }

    public List<WorkflowInstance> Instances { get; }

    public List<NotificationTemplateModel> NotificationTemplates { get; }

    /// <summary>
    /// Key -> English text of every name and description key the data uses.
    /// </summary>
    public IReadOnlyDictionary<string, string> Texts { get; }

    public StandInStore()
    {
        using var stream = typeof(StandInStore).Assembly.GetManifestResourceStream("Velranex.StandIns.standin-data.json")!;
        var data = JsonSerializer.Deserialize<StandInData>(stream, JsonOptions)!;
        Users = data.Users;
        Templates = data.Templates;
        NotificationTemplates = data.NotificationTemplates;
        Texts = data.Texts;
        Instances = data.Instances.Select(record =>
        {
            var instance = CreateInstance(Templates.First(t => t.EntryId == record.TemplateId), record.Participants, record.CreatedAt);
            instance.EntryId = record.EntryId;
            instance.Status = record.Status;
            foreach (var step in instance.Elements.Values)
            {
                var state = record.Steps.GetValueOrDefault(step.ElementId!.Value);
                step.Status = state?.Status ?? WorkflowElementStatus.Created;
                step.EndedAt = state?.EndedAt;
            }
            return instance;
        }).ToList();
    }

    /// <summary>
    /// The text of a name or description key; the key itself where the data has none.
    /// </summary>
    public string Text(string key) => key is not null && Texts.TryGetValue(key, out var text) ? text : key;

    /// <summary>
    /// Starts an Active instance of the template: its steps copied in step order, the first one
    /// Running and the others Created.
    /// </summary>
    public WorkflowInstance StartInstance(WorkflowTemplate template, Dictionary<string, int> participants)
    {
        var instance = CreateInstance(template, participants, DateTimeOffset.Now);
        instance.EntryId = Instances.Select(x => x.EntryId).DefaultIfEmpty().Max() + 1;
        instance.Status = WorkflowStatus.Active;
        var first = instance.Elements.Values.FirstOrDefault();
        if (first is not null)
        {
            first.Status = WorkflowElementStatus.Running;
        }
        Instances.Add(instance);
        return instance;
    }

    /// <summary>
    /// A deep copy, so callers never hold the store's own objects.
    /// </summary>
    public static T Copy<T>(T value) => JsonSerializer.Deserialize<T>(JsonSerializer.SerializeToUtf8Bytes(value, JsonOptions), JsonOptions);

    /// <summary>
    /// Each template step X becomes an XInstance with the step's Settings copied onto it, its
    /// ElementId the step number and PreviousId/NextId its neighbours; all steps Created.
    /// </summary>
    private static WorkflowInstance CreateInstance(WorkflowTemplate template, Dictionary<string, int> participants, DateTimeOffset createdAt)
    {
        var instance = new WorkflowInstance { TemplateId = template.EntryId, CreatedAt = createdAt, Participants = new(participants) };
        var numbers = template.Elements.Keys.Order().ToList();
        for (var i = 0; i < numbers.Count; i++)
        {
            var element = template.Elements[numbers[i]];
            var type = typeof(WorkflowElementInstance).Assembly.GetType($"{typeof(WorkflowElementInstance).Namespace}.{element.Type}Instance", true)!;
            var step = (WorkflowElementInstance)JsonSerializer.Deserialize(JsonSerializer.Serialize(element.Settings), type, JsonOptions)!;
            step.ElementId = numbers[i];
            step.Type = type.Name;
            step.Status = WorkflowElementStatus.Created;
            if (step is WorkflowStepInstance linked)
            {
                linked.PreviousId = i > 0 ? numbers[i - 1] : null;
                linked.NextId = i < numbers.Count - 1 ? numbers[i + 1] : null;
            }
            instance.Elements[numbers[i]] = step;
        }
        return instance;
    }

    private class StandInData
    {
        public List<User> Users { get; set; } = new();
        public List<WorkflowTemplate> Templates { get; set; } = new();
        public List<InstanceRecord> Instances { get; set; } = new();
        public List<NotificationTemplateModel> NotificationTemplates { get; set; } = new();
        public Dictionary<string, string> Texts { get; set; } = new();
    }

    /// <summary>
    /// An instance in the data file: its steps come from its template; Steps gives the state of
    /// those that are not Created.
    /// </summary>
    private class InstanceRecord
    {
        public int EntryId { get; set; }
        public int TemplateId { get; set; }
        public WorkflowStatus Status { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public Dictionary<string, int> Participants { get; set; } = new();
        public Dictionary<int, StepState> Steps { get; set; } = new();
    }

    private class StepState
    {
        public WorkflowElementStatus Status { get; set; }
        public DateTimeOffset? EndedAt { get; set; }
    }
}
