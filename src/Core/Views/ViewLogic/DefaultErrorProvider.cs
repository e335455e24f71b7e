using Velranex.Core.Models.General;
using Velranex.Core.Models.General.Popup;

namespace Velranex.Core.Views.ViewLogic;

/// <summary>
/// The toasts a create call shows by default.
/// </summary>
public static class DefaultErrorProvider
{
    /// <summary>
    /// The success toast when the call succeeded, else the error toast with the result's message.
    /// </summary>
    public static Task ShowDefaultCreateSuccessMessage(BackendResult response, PopupService popupService)
    {
        if (response?.IsSuccessful == true)
        {
            popupService.ShowToast(ToastType.Success);
        }
        else
        {
            popupService.ShowToast(ToastType.Error, response?.Message);
        }
        return Task.CompletedTask;
    }
}
