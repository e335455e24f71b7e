/*
 * Enums for toast severity, dialog kind and a message dialog's outcome.
 */
namespace Velranex.Core.Models.General.Popup;

public enum ToastType
{
    Success,
    Info,
    Warning,
    Error
}

public enum DialogType
{
    Information,
    Question,
    Warning,
    Error
}

public enum PopupDialogResult
{
    Ok,
    Cancel
}
