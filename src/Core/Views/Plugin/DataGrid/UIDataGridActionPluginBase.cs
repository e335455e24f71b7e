using Microsoft.AspNetCore.Components;

namespace Velranex.Core.Views.Plugin.DataGrid;

/// <summary>
/// A plugin action that a grid renders in each row's actions; it runs AfterRun when done.
/// </summary>
public abstract class UIDataGridActionPluginBase<T>
{
    public EventCallback AfterRun { get; set; }

    public abstract RenderFragment<T> GridActionRenderer { get; }
}

/// <summary>
/// A row action plugin that the view hands extra data.
/// </summary>
public abstract class UIDataGridActionPluginBase<T, TData> : UIDataGridActionPluginBase<T>
{
    public TData Data { get; set; }
}
