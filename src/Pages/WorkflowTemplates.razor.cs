/*
 * Backs a page that lists workflow templates in a data grid and lets the user delete them after
 * confirming. The grid loads rows and total counts through the template service for each query. On
 * initialization, grid and dialog action plugins are fetched from the plugin container. A delete
 * runs only after the user confirms, and its result is passed to a callback that shows a success
 * toast and reloads the grid's current page.
 */
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.General;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.UI;
using Velranex.Core.Shared.UI;
using Velranex.Core.Views.Components.Base;
using Velranex.Core.Views.Components.DataGrid;
using Velranex.Core.Views.Plugin.DataGrid;
using Velranex.Core.Views.Plugin;
using Velranex.Core.Views.ViewLogic;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.UI;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Velranex.Workflow.Views.Pages;

[Microsoft.AspNetCore.Authorization.Authorize]
[Microsoft.AspNetCore.Components.Layout(typeof(Core.Views.Layouts.AuthorizedLayout))]
public partial class WorkflowTemplates : UiElement
{
    #region properties

    /// <summary>
    /// Must be set before any refresh or delete callback runs, because those call it directly.
    /// </summary>
    private IDataGrid<WorkflowTemplate> dataGrid;

    [Inject]
    private NavigationManager navigationManager { get; set; }

    [Inject]
    private IWorkflowTemplateService workFlowTemplateService { get; set; }

    [Inject]
    private PopupService popupService { get; set; }

    [Inject]
    private ILocalizationService localization { get; set; }

    /// <summary>
    /// Starts as an empty list so the page has a usable value before OnInitialized replaces it.
    /// </summary>
    private IReadOnlyList<UIDataGridActionPluginBase<WorkflowTemplate>> datagridActionPlugins =
        new List<UIDataGridActionPluginBase<WorkflowTemplate>>();

    private IReadOnlyList<UIDialogActionPluginBase<WorkflowTemplate>> actionPlugins =
        new List<UIDialogActionPluginBase<WorkflowTemplate>>();

    /// <summary>
    /// Selects the WorkflowTemplates section of WorkflowUiSettingsModel, giving null when the model
    /// itself is null.
    /// </summary>
    public override Func<IReadOnlyDictionary<string, UiSettingsModel>, object> UiSettingsSelector =>
        CreateUiSettingsSelector<WorkflowUiSettingsModel>(x => x?.WorkflowTemplates);

    #endregion

    #region OnInitialized

    protected override void OnInitialized()
    {
        // Base initialization runs before the plugin lists are queried.
        base.OnInitialized();
        // A null from the container becomes an empty list, so the plugin lists are never null.
        datagridActionPlugins =
          UIPluginContainer.QueryUIPlugin<WorkflowTemplate, UIDataGridActionPluginBase<WorkflowTemplate>>() ??
          new List<UIDataGridActionPluginBase<WorkflowTemplate>>();
        actionPlugins =
           UIPluginContainer.QueryUIPlugin<WorkflowTemplate, UIDialogActionPluginBase<WorkflowTemplate>>() ??
                                    new List<UIDialogActionPluginBase<WorkflowTemplate>>();
    }

    #endregion
    #region Service
    private async Task<IEnumerable<WorkflowTemplate>> ReadFilteredWorkflowEntry(QueryObject query)
    {
        return await workFlowTemplateService.Get(query);
    }
    private async Task<int> CountEntities(QueryObject query)
    {
        // The service count is narrowed to int for the grid's total.
        return (int)await workFlowTemplateService.GetCount(query);
    }
    private async Task DataGridRefresh()
    {
        await dataGrid.RefreshPageData();
    }
    private async Task ProcessSucceded(BackendResult response)
    {
        if (response.IsSuccessful)
        {
            // A failed result shows no toast and leaves the grid as it is.
            popupService.ShowToast(Core.Models.General.Popup.ToastType.Success);
            await dataGrid.RefreshPageData();
        }
    }
    private async Task DeleteWorkflowTemplate(int entryId)
    {
        // Shows a question dialog with the delete message and passes entryId along with it.
        var result = await popupService.ShowMessageDialog<WorkflowLanguageModel>(Core.Models.General.Popup.DialogType.Question, (msg => msg.Pages.OperationMessages.DeleteWorkflowMessage),entryId);
        // Any result other than Ok, such as a cancel, leaves the entry in place.
        if (result != Core.Models.General.Popup.PopupDialogResult.Ok)
            return;   
        // The callback receives the backend result and refreshes only if the delete succeeded.
        await workFlowTemplateService.Delete(entryId, ProcessSucceded);
    } 
    #endregion
}
