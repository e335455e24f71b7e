namespace Velranex.Core.Shared.UI;

/// <summary>
/// Operations a page's settings section may allow.
/// </summary>
public enum UiOperation
{
    Delete,
    ForceAdvance,
    ReExecuteStep,
    ExecuteStepNow
}
