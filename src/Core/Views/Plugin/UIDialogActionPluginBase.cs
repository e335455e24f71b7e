using Microsoft.AspNetCore.Components;

namespace Velranex.Core.Views.Plugin;

/// <summary>
/// A plugin action that a page renders in its toolbar; it runs AfterRun when done.
/// </summary>
public abstract class UIDialogActionPluginBase<T>
{
    public EventCallback AfterRun { get; set; }

    public abstract RenderFragment ActionRenderer { get; }
}
