namespace Velranex.Core.Models.UI;

/// <summary>
/// Base of a module's UI settings; the host hands them to the pages keyed by module name.
/// </summary>
public abstract class UiSettingsModel
{
}
