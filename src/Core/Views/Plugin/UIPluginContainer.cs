namespace Velranex.Core.Views.Plugin;

/// <summary>
/// Holds the UI plugins that modules register for a model type.
/// </summary>
public static class UIPluginContainer
{
    private static readonly List<(Type Model, object Plugin)> plugins = new();

    /// <summary>
    /// Registers a plugin instance for the model type.
    /// </summary>
    public static void RegisterUIPlugin<TModel>(object plugin)
    {
        lock (plugins)
        {
            plugins.Add((typeof(TModel), plugin));
        }
    }

    /// <summary>
    /// The registered plugins of that type for that model.
    /// </summary>
    public static IReadOnlyList<TPlugin> QueryUIPlugin<TModel, TPlugin>()
    {
        lock (plugins)
        {
            return plugins.Where(x => x.Model == typeof(TModel)).Select(x => x.Plugin).OfType<TPlugin>().ToList();
        }
    }

    /// <summary>
    /// Removes every registered plugin.
    /// </summary>
    public static void Clear()
    {
        lock (plugins)
        {
            plugins.Clear();
        }
    }
}
