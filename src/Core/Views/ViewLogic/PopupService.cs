using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.General.Popup;
using Velranex.Core.Models.Language;

namespace Velranex.Core.Views.ViewLogic;

/// <summary>
/// Shows toasts and dialogs through MudBlazor's snackbar and dialog services.
/// </summary>
public class PopupService
{
    private readonly ISnackbar snackbar;
    private readonly IDialogService dialogService;
    private readonly ILocalizationService localization;

    public PopupService(ISnackbar snackbar, IDialogService dialogService, ILocalizationService localization)
    {
        this.snackbar = snackbar;
        this.dialogService = dialogService;
        this.localization = localization;
    }

    /// <summary>
    /// Shows a toast; without a message, the type's default text.
    /// </summary>
    public void ShowToast(ToastType type, string message = null)
    {
        var (severity, text) = type switch
        {
            ToastType.Success => (Severity.Success, localization.GetString<CoreLanguageModel>(x => x.Popup.Success)),
            ToastType.Info => (Severity.Info, null),
            ToastType.Warning => (Severity.Warning, null),
            _ => (Severity.Error, localization.GetString<CoreLanguageModel>(x => x.Popup.Error))
        };
        snackbar.Add(message ?? text, severity);
    }

    /// <summary>
    /// Asks the user with the text the selector names, formatted with args. Ok only when the
    /// user confirms; Cancel when the user cancels or closes the dialog.
    /// </summary>
    public async Task<PopupDialogResult> ShowMessageDialog<TModel>(DialogType type, Expression<Func<TModel, string>> message, params object[] args)
    {
        var title = localization.GetString<CoreLanguageModel>(x => x.Popup.Question);
        var confirmed = await dialogService.ShowMessageBox(
            title,
            localization.GetString(message, args),
            yesText: localization.GetString<CoreLanguageModel>(x => x.General.Ok),
            cancelText: type == DialogType.Question ? localization.GetString<CoreLanguageModel>(x => x.General.Cancel) : null);
        return confirmed == true ? PopupDialogResult.Ok : PopupDialogResult.Cancel;
    }

    /// <summary>
    /// Shows the component as a dialog with the parameters and waits until it closes.
    /// </summary>
    public async Task<DialogResult> ShowDialog<TComponent>(string title = "", Dictionary<string, object> parameters = null, DialogOptions options = null)
        where TComponent : IComponent
    {
        var dialogParameters = new DialogParameters();
        foreach (var parameter in parameters ?? new Dictionary<string, object>())
        {
            dialogParameters.Add(parameter.Key, parameter.Value);
        }
        var dialog = await dialogService.ShowAsync<TComponent>(title, dialogParameters, options ?? new DialogOptions());
        return await dialog.Result;
    }
}
