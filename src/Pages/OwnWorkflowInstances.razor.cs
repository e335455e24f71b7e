/*
 * Lists, in a data grid, the workflow instances the signed-in user takes part in, narrowed by an
 * optional second participant, a status and a template. Reading rows and counting them both pass
 * through ComplexQueryBuilder, which adds filters from the page's selection fields and caches the
 * own user. Each selection handler stores its value, then reloads the grid so the next query uses
 * it. The participant search properties come from the UI settings at initialization.
 */
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.General.BaseClasses;
using Velranex.Core.Models.General.Popup;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.User;
using Velranex.Core.Shared.User;
using Velranex.Core.Views.Components.DataGrid;
using Velranex.Core.Views.Components.General.EnumSelect;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Velranex.Workflow.Shared;
using Velranex.Workflow.Views.WorkflowExtension;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Velranex.Workflow.Views.Pages;

[Route("/ownworkflowinstances")]
[Authorize]
[Layout(typeof(Core.Views.Layouts.AuthorizedLayout))]
public partial class OwnWorkflowInstances
{
	/// <summary>
	/// Gets or sets the work flow template service.
	/// </summary>
	[Inject]
	private IWorkflowTemplateService workFlowTemplateService { get; set; }

	/// <summary>
	/// Gets or sets the user service.
	/// </summary>
	[Inject]
	private IUserService userService { get; set; }

	/// <summary>
	/// Gets or sets the navigation manager.
	/// </summary>
	[Inject]
	private NavigationManager navigationManager { get; set; }

	/// <summary>
	/// Gets or sets the work flow instance service.
	/// </summary>
	[Inject]
	private IWorkflowInstanceService workFlowInstanceService { get; set; }

	/// <summary>
	/// Gets or sets the popup service.
	/// </summary>
	[Inject]
	private Core.Views.ViewLogic.PopupService popupService { get; set; }

	/// <summary>
	/// Gets or sets the localization
	/// </summary>
	[Inject]
	private Core.Interfaces.Services.ILocalizationService localization { get; set; }

	/// <summary>
	/// Property names serve as filter keys, so filters follow any property rename.
	/// </summary>
	private const string STATUS = nameof(WorkflowInstanceHeader.Status);
	private const string PARTICIPANTS = nameof(WorkflowInstanceHeader.Participants);
	private const string TEMPLATEID = nameof(WorkflowInstanceHeader.TemplateId);
	private int? selectedUserId;
	private WorkflowTemplate selectedTemplate;
	private List<UserDisplayProperty> participantBaseDataPropertyNames;
	private IDataGrid<WorkflowInstanceHeader> dataGrid;
	private Core.Models.User.User own;
	/// <summary>
	/// Starts as Active, so the first load shows only active instances; null drops the status
	/// filter.
	/// </summary>
	private WorkflowStatus? selectedWorkflowStatus = WorkflowStatus.Active;
	/// <summary>
	/// Every WorkflowStatus shown in the grid needs an entry here, since the status cell indexes
	/// this dictionary and a missing key throws. The row details' steps take their colour from it too.
	/// </summary>
	internal static readonly Dictionary<WorkflowStatus, Color> statusColorPairs = new()
	{
		{ WorkflowStatus.Pending, Color.Default },
		{ WorkflowStatus.Active, Color.Info },
		{ WorkflowStatus.Completed, Color.Success },
		{ WorkflowStatus.Failed, Color.Error },
		{ WorkflowStatus.Stopped, Color.Warning }
	};

	/// <summary>
	/// Takes the OwnWorkflow section of the workflow UI settings; a missing model yields null
	/// rather than throwing.
	/// </summary>
	public override Func<IReadOnlyDictionary<string, Core.Models.UI.UiSettingsModel>, object> UiSettingsSelector => CreateUiSettingsSelector<Models.UI.WorkflowUiSettingsModel>(x => x?.OwnWorkflow);

	protected override void OnInitialized()
	{
		base.OnInitialized();

		// Stays null when the settings section or its property is absent.
		participantBaseDataPropertyNames = GetUiParameter<Models.UI.WorkflowUiSettingsModel, List<UserDisplayProperty>>(x =>
			x.OwnWorkflow?.ParticipantSearchUserProperties);
	}

	private async Task<IEnumerable<WorkflowInstanceHeader>> ReadFilteredWorkflowEntry(QueryObject query)
	{
		return await workFlowInstanceService.GetWorkflowInstanceHeader(await ComplexQueryBuilder(query));
	}


	private async Task<int> CountEntities(QueryObject query)
	{
		return (int)await workFlowInstanceService.GetCount(await ComplexQueryBuilder(query));
	}

	private async Task<QueryObject> ComplexQueryBuilder(QueryObject query)
	{
		// The own user is fetched once and reused; if the lookup returns null, it is retried on
		// the next query and no participant filter is added.
		own ??= await userService.GetOwnUser();
		if (own is not null && !selectedUserId.HasValue)
		{
			// Without a chosen user, the filter matches instances whose participants include the
			// own id.
			query.AddFilter(PARTICIPANTS, own.EntryId, FilterType.ArrayContains);
		}
		else if (own is not null && selectedUserId.HasValue)
		{
			// With a chosen user, both ids go as one comma-joined value under a separate key, e.g.
			// own id 5 and selected 9 give "5,9".
			query.AddFilter($"{PARTICIPANTS}-containsboth", $"{own.EntryId},{selectedUserId}", FilterType.Equal);
		}

		// Status and template filters are added on top of the participant filter, so all of them
		// must match.
		if (selectedWorkflowStatus.HasValue)
		{
			query = query.AddFilter(STATUS, selectedWorkflowStatus.Value, FilterType.Equal);
		}

		if (selectedTemplate is not null)
		{
			query = query.AddFilter(TEMPLATEID, selectedTemplate.EntryId, FilterType.Equal);
		}

		return query;
	}
	
	private async Task<IEnumerable<WorkflowTemplate>> SearchWorkflowTemplate(string value)
	{
		// At most 10 templates come back; an empty search text returns the first 10 without a name
		// filter.
		var query = new QueryObject().AddLimit(10);
		if (!string.IsNullOrEmpty(value))
		{
			query = query.AddFilter(nameof(NamedEntity.Name), value, FilterType.Contains);
		}

		return await workFlowTemplateService
			.Get(query);
	}

	private async Task SelectedUserIdChanged(int? input)
	{
		// The field must be set before the refresh, because the reload reads it through
		// ComplexQueryBuilder.
		selectedUserId = input;
		await dataGrid.RefreshData();
	}

	private async Task SelectedTemplateChanged(WorkflowTemplate template)
	{
		selectedTemplate = template;
		await dataGrid.RefreshData();
	}

	private async Task DataGridRefresh()
	{
		// Reloads the current page through the grid's page-level refresh rather than the full
		// RefreshData.
		await dataGrid.RefreshPageData();
	}

	private async Task ProcessSucceded(Core.Models.General.BackendResult response)
	{
		// A failed result shows no toast and leaves the grid as it is.
		if (response.IsSuccessful)
		{
			popupService.ShowToast(ToastType.Success);
			await dataGrid.RefreshData();
		}
	}

	private async Task SelectedWorkflowStatusChanged(WorkflowStatus? item)
	{
		selectedWorkflowStatus = item;
		await dataGrid.RefreshData();
	}
}
