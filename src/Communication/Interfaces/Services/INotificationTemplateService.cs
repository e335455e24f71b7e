using Velranex.Communication.Models;

namespace Velranex.Communication.Interfaces.Services;

public interface INotificationTemplateService
{
    /// <summary>
    /// The template with that id, or null when there is none.
    /// </summary>
    Task<NotificationTemplateModel> GetNotificationTemplateById(int entryId);
}
