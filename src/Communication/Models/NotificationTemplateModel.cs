using Velranex.Core.Models.General.BaseClasses;

namespace Velranex.Communication.Models;

/// <summary>
/// A notification template; its Name is a localization key.
/// </summary>
public class NotificationTemplateModel : DescribedEntity
{
}
