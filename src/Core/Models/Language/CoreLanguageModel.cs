/*
 * LocalizationService turns a member path such as x.Popup.Success into the key
 * "CoreLanguageModel.Popup.Success" from member names alone, so these nested classes only shape
 * the keys and their values are never read.
 */
namespace Velranex.Core.Models.Language;

/// <summary>
/// Key model of the core texts: ILocalizationService turns a member path of it into its text.
/// </summary>
public class CoreLanguageModel
{
    public GeneralTexts General { get; set; }

    public PopupTexts Popup { get; set; }

    public WizardTexts Wizard { get; set; }

    public UserListTexts UserList { get; set; }

    /// <summary>
    /// PopupService labels message dialog buttons with Ok and Cancel.
    /// </summary>
    public class GeneralTexts
    {
        public string Cancel { get; set; }
        public string Ok { get; set; }
        public string MustBeFilled { get; set; }
        public string PleaseSelect { get; set; }
    }

    /// <summary>
    /// PopupService uses Success and Error as default toast texts and Question as every message
    /// dialog's title.
    /// </summary>
    public class PopupTexts
    {
        public string Success { get; set; }
        public string Error { get; set; }
        public string Question { get; set; }
    }

    public class WizardTexts
    {
        public string Back { get; set; }
        public string Next { get; set; }
        public string Done { get; set; }
    }

    public class UserListTexts
    {
        public string AddUser { get; set; }
        public string Remove { get; set; }
    }
}
