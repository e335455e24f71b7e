// Stands in for the product backend's notification template service (INotificationTemplateService).
using Velranex.Communication.Interfaces.Services;
using Velranex.Communication.Models;

namespace Velranex.StandIns;

public class StandInNotificationTemplateService(StandInStore store) : INotificationTemplateService
{
    public Task<NotificationTemplateModel> GetNotificationTemplateById(int entryId)
    {
        lock (store.Gate)
        {
            return Task.FromResult(StandInStore.Copy(store.NotificationTemplates.FirstOrDefault(x => x.EntryId == entryId)));
        }
    }
}
