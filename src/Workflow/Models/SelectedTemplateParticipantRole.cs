using Velranex.Core.Models.User;

namespace Velranex.Workflow.Models;

/// <summary>
/// A role of the chosen template while starting a workflow, with the user assigned to it.
/// </summary>
public class SelectedTemplateParticipantRole
{
    public string Key { get; set; }

    public string WorkflowRoleHint { get; set; }

    public UserBaseData User { get; set; }
}
