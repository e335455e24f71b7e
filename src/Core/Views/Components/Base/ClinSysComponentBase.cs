using Microsoft.AspNetCore.Components;

namespace Velranex.Core.Views.Components.Base;

/// <summary>
/// Base of the module's components.
/// </summary>
public abstract class ClinSysComponentBase : ComponentBase
{
}
