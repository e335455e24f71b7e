namespace Velranex.Workflow.Models.WorkflowElements.Template;

/// <summary>
/// A step of a template. Type names a StepTypes value; Settings holds the step's own values,
/// which an instance of the step takes over.
/// </summary>
public class WorkflowTemplateElement
{
    public string Type { get; set; }

    public Dictionary<string, System.Text.Json.JsonElement> Settings { get; set; } = new();
}
