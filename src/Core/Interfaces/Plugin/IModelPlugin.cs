namespace Velranex.Core.Interfaces.Plugin;

/// <summary>
/// A plugin that adds its own data to the models a view shows.
/// </summary>
public interface IModelPlugin<T>
{
    Task AddPluginDataToModel(List<T> models);
}
