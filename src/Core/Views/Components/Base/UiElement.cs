using Microsoft.AspNetCore.Components;
using Velranex.Core.Models.UI;
using Velranex.Core.Shared.UI;

namespace Velranex.Core.Views.Components.Base;

/// <summary>
/// Base of a page that the UI settings scope: the page picks its section out of the settings,
/// and is rendered only when that section is present.
/// </summary>
public abstract class UiElement : ClinSysComponentBase
{
    /// <summary>
    /// The UI settings of every module, keyed by module name.
    /// </summary>
    [Inject] protected IReadOnlyDictionary<string, UiSettingsModel> UiSettings { get; set; }

    /// <summary>
    /// Picks the page's section out of the UI settings; null when it is missing.
    /// </summary>
    public abstract Func<IReadOnlyDictionary<string, UiSettingsModel>, object> UiSettingsSelector { get; }

    /// <summary>
    /// True when the page's settings section is present.
    /// </summary>
    protected bool RenderInCurrentScope => UiSettingsSelector?.Invoke(UiSettings) is not null;

    protected static Func<IReadOnlyDictionary<string, UiSettingsModel>, object> CreateUiSettingsSelector<TModel>(Func<TModel, object> selector)
        where TModel : UiSettingsModel
        => settings => selector(FindModel<TModel>(settings));

    /// <summary>
    /// A value of the settings model, or the default where the model is missing.
    /// </summary>
    protected TValue GetUiParameter<TModel, TValue>(Func<TModel, TValue> selector) where TModel : UiSettingsModel
    {
        var model = FindModel<TModel>(UiSettings);
        return model is null ? default : selector(model);
    }

    /// <summary>
    /// True when the operations list the selector yields holds the operation.
    /// </summary>
    protected bool IsOperationAvailable<TModel>(Func<TModel, List<UiOperation>> selector, UiOperation operation)
        where TModel : UiSettingsModel
        => GetUiParameter(selector)?.Contains(operation) ?? false;

    /// <summary>
    /// The settings model of that type, or null where it is missing.
    /// </summary>
    internal static TModel FindModel<TModel>(IReadOnlyDictionary<string, UiSettingsModel> settings) where TModel : UiSettingsModel
        => settings?.Values.OfType<TModel>().FirstOrDefault();
}
