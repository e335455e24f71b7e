/*
 * Runs a four-step wizard page that starts one workflow template for many users at once. The page
 * builds the wizard by hand through RenderTreeBuilder. Step one picks a template and a spreadsheet
 * query that defines the target users. Step two lists the query's users and lets some be selected,
 * and their ids are sent as omitted. Step three names the template role the query's users fill and
 * assigns one fixed user to every other role. Step four summarises and starts. All steps share the
 * private fields below; event handlers update them and the current step's severity, and
 * StartInstance packs them into one bulk request before clearing the page.
 */
using AutoMapper;
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.Language;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.UI;
using Velranex.Core.Models.User;
using Velranex.Core.Shared.General;
using Velranex.Core.Shared.User;
using Velranex.Core.Views.Components.CommonWizzardStep;
using Velranex.Core.Views.Components.General;
using Velranex.Core.Views.Components.Wizard;
using Velranex.Core.Views.Layouts;
using Velranex.Core.Views.Services;
using Velranex.Core.Views.ViewLogic;
using Velranex.Reporting.Interfaces;
using Velranex.Reporting.Models.Bulk;
using Velranex.Reporting.Models.Query;
using Velranex.Reporting.Views.Components.Editors;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.UI;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Velranex.Workflow.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.ComponentModel.DataAnnotations;
using Velranex.Reporting.Models.Output;
using Velranex.Workflow.Views.Components;
using Velranex.Core.Views.Components.Base;

namespace Velranex.Workflow.Views.Pages;

/// <summary>
/// Served at /startworkflowbulk to authorized users only, inside AuthorizedLayout.
/// </summary>
[Route("/startworkflowbulk")]
[Authorize]
[Layout(typeof(AuthorizedLayout))]
public class StartWorkflowBulk : UiElement
{
    [Inject] IAdvancedQueryService advancedQueryService { get; set; } = null!;
    [Inject] NavigationManager navigationManager { get; set; } = null!;
    [Inject] IWorkflowInstanceService workFlowInstanceService { get; set; } = null!;
    [Inject] IUserService userService { get; set; } = null!;
    [Inject] ILocalizationService localization { get; set; } = null!;
    [Inject] IWorkflowTemplateService workFlowTemplateService { get; set; } = null!;
    [Inject] PopupService popupService { get; set; } = null!;

    /// <summary>
    /// Captured through the component reference during render, so it is null until the first render
    /// has finished.
    /// </summary>
    private Wizard? wizard;
    /// <summary>
    /// Kept in sync through ActiveStepChanged; the handlers mark whichever step is current as
    /// Success or Normal through it.
    /// </summary>
    private WizardStep? activestep;
    private bool isLoading;
    /// <summary>
    /// Latest query from the editor; its Target and Columns feed both ReadBulkUsers and the bulk
    /// start request.
    /// </summary>
    private SpreadsheetQuery? userFilter;
    /// <summary>
    /// One entry per role of the selected template, holding the role Key, its hint and an optional
    /// fixed User; rebuilt on every template change.
    /// </summary>
    private List<SelectedTemplateParticipantRole> selectedTemplateParticipantRoles = new List<SelectedTemplateParticipantRole>();
    private SpreadSheetQueryEditor? queryEditor;
    /// <summary>
    /// Result of the editor's ValidateQuery at the last query change; step one cannot go forward
    /// while it is false.
    /// </summary>
    private bool userFilterIsValid;
    private List<UserDisplayProperty>? userDisplayProps;
    /// <summary>
    /// Users picked in step two; StartInstance sends their EntryIds as OmitUsers, and the summary
    /// shows their count.
    /// </summary>
    private List<UserBaseData>? selectedUsers;
    private WorkflowTemplate? selectedTemplate;
    /// <summary>
    /// Role key the filtered users fill; it is skipped in the fixed-user pickers and left out of
    /// StaticParticipants.
    /// </summary>
    private string? mainParticipantRoleKey;
    /// <summary>
    /// Gates leaving step three; recomputed by SelectedParticipantRoleChanged and OnUserSelected.
    /// </summary>
    private bool allUserRoleSelected;

    /// <summary>
    /// Points the base class at the StartWorkflowBulk section of WorkflowUiSettingsModel;
    /// OnInitialized reads StaticParticipantDisplay from that section.
    /// </summary>
    public override Func<IReadOnlyDictionary<string, UiSettingsModel>, object?>? UiSettingsSelector => CreateUiSettingsSelector<WorkflowUiSettingsModel>(x => x?.StartWorkflowBulk);

    /// <summary>
    /// Builds a new list on every read, asking the query editor for output of type FpUser that
    /// includes an EntryId column.
    /// </summary>
    private List<RequiredOutputTypeAndColumns> requiredTypesAndColumns =>
        new List<RequiredOutputTypeAndColumns>()
        {
            new RequiredOutputTypeAndColumns()
            {
                RequiredTypeName = "FpUser",
                RequiredColumnNames = new List<string>(){"EntryId"}
            }
        };

    /// <summary>
    /// Renders the PageLoad overlay, then the wizard whose steps are appended in template, users,
    /// roles, summary order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Outside the current scope the page navigates to ./index and renders nothing.
        if (!RenderInCurrentScope)
        {
            navigationManager.NavigateTo("./index");
            return;
        }

        builder.OpenComponent<PageLoad>(0);
        builder.AddAttribute(1, "IsLoading", isLoading);
        // Two-way binding, so PageLoad can also change isLoading.
        builder.AddAttribute(2, "IsLoadingChanged", EventCallback.Factory.Create<bool>(this, value => isLoading = value));
        builder.CloseComponent();

        builder.OpenComponent<Wizard>(3);
        builder.AddAttribute(4, "Title", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.Title));
        builder.AddAttribute(5, "Description", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.Description));
        builder.AddAttribute(6, "ActiveStepColor", MudBlazor.Color.Info);
        // The built-in done button is hidden because the summary step's own button starts the
        // workflows.
        builder.AddAttribute(7, "HideDoneButton", true);
        builder.AddAttribute(8, "ActiveStep", activestep);
        builder.AddAttribute(9, "ActiveStepChanged", EventCallback.Factory.Create<WizardStep>(this, value => activestep = value));
        builder.AddAttribute(10, "WizardSteps", (RenderFragment)(steps =>
        {
            RenderTemplateStep(steps);
            RenderUsersStep(steps);
            RenderRolesStep(steps);
            RenderSummaryStep(steps);
        }));
        // Sets wizard, which SelectedTemplateChanged and StartInstance use to reset the steps.
        builder.AddComponentReferenceCapture(189, value => wizard = (Wizard)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Step one; forward is allowed only with a template chosen and a query present that passed
    /// validation.
    /// </summary>
    private void RenderTemplateStep(RenderTreeBuilder builder)
    {
        builder.OpenComponent<WizardStep>(11);
        builder.AddAttribute(12, "Description", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.StepOneDescription));
        builder.AddAttribute(13, "CanGoForward", selectedTemplate is not null && userFilter is not null && userFilterIsValid);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudGrid>(15);
            content.AddAttribute(16, "Justify", MudBlazor.Justify.Center);
            content.AddAttribute(17, "Class", "mx-2");
            content.AddAttribute(18, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(19);
                grid.AddAttribute(20, "xs", 6);
                grid.AddAttribute(21, "ChildContent", (RenderFragment)(gridItem =>
                {
                    gridItem.OpenComponent<Autocomplete<WorkflowTemplate>>(22);
                    gridItem.AddAttribute(23, "Variant", MudBlazor.Variant.Outlined);
                    gridItem.AddAttribute(24, "Margin", MudBlazor.Margin.Dense);
                    gridItem.AddAttribute(25, "SelectedValue", selectedTemplate);
                    gridItem.AddAttribute(26, "SelectedValueChanged", EventCallback.Factory.Create<WorkflowTemplate>(this, SelectedTemplateChanged));
                    gridItem.AddAttribute(27, "SelectionMode", VelranexSelectionMode.Single);
                    gridItem.AddAttribute(28, "Required", true);
                    gridItem.AddAttribute(29, "Label", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WorkflowTemplateLabel));
                    gridItem.AddAttribute(30, "RequiredError", localization.GetString<CoreLanguageModel>(x => x.General.MustBeFilled));
                    gridItem.AddAttribute(31, "Clearable", true);
                    // Search returns at most 10 templates, filtered by name when text was typed.
                    gridItem.AddAttribute(32, "SearchFunc", new Func<string, Task<IEnumerable<WorkflowTemplate>>>(Search));
                    gridItem.AddAttribute(33, "ErrorText", localization.GetString<CoreLanguageModel>(x => x.General.MustBeFilled));
                    gridItem.AddAttribute(34, "Placeholder", localization.GetString<CoreLanguageModel>(x => x.General.PleaseSelect));
                    // Shows the template's localized name, or an empty string when no localized
                    // text is found.
                    gridItem.AddAttribute(35, "ToStringFunc", new Func<WorkflowTemplate, string>(e => e is null ? null! : localization.GetStringOrDefault(e.Name, "") ?? ""));
                    gridItem.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            content.CloseComponent();

            content.OpenComponent<SpreadSheetQueryEditor>(36);
            content.AddAttribute(52, "RequiredTypesAndColumns", requiredTypesAndColumns);
            // Every query edit passes through UserFilterChanged, which also revalidates.
            content.AddAttribute(59, "QueryChanged", EventCallback.Factory.Create<SpreadsheetQuery>(this, UserFilterChanged));
            content.AddComponentReferenceCapture(75, value => queryEditor = (SpreadSheetQueryEditor)value);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Step two always allows forward, so selecting users to omit is optional.
    /// </summary>
    private void RenderUsersStep(RenderTreeBuilder builder)
    {
        builder.OpenComponent<WizardStep>(37);
        builder.AddAttribute(38, "Description", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.StepTwoDescription));
        builder.AddAttribute(39, "CanGoForward", true);
        builder.AddAttribute(40, "ChildContent", (RenderFragment)(content =>
        {
            RenderTemplateHeader(content, 41);

            content.OpenComponent<SelectUsersStep>(53);
            // Shows the selected-user count, using 0 before anything has been selected.
            content.AddAttribute(54, "SummaryText", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.NoStartWorkflowForSelectedUsers, selectedUsers?.Count ?? 0));
            // The user list pages through ReadBulkUsers, which runs the step-one query.
            content.AddAttribute(55, "DatasourceMethod", new Func<QueryObject, Task<IEnumerable<UserBaseData>>>(ReadBulkUsers));
            content.AddAttribute(56, "UsersSelected", EventCallback.Factory.Create<bool>(this, UsersSelected));
            content.AddAttribute(57, "SelectedUsers", selectedUsers);
            content.AddAttribute(58, "SelectedUsersChanged", EventCallback.Factory.Create<List<UserBaseData>>(this, value => selectedUsers = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Step three; forward stays blocked until allUserRoleSelected is true.
    /// </summary>
    private void RenderRolesStep(RenderTreeBuilder builder)
    {
        builder.OpenComponent<WizardStep>(60);
        builder.AddAttribute(61, "Description", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.StepThreeDescription));
        builder.AddAttribute(62, "CanGoForward", allUserRoleSelected);
        builder.AddAttribute(63, "ChildContent", (RenderFragment)(content =>
        {
            RenderTemplateHeader(content, 64);

            content.OpenComponent<MudPaper>(76);
            content.AddAttribute(77, "Class", "mt-2");
            content.AddAttribute(78, "Elevation", 0);
            content.AddAttribute(79, "Outlined", true);
            content.AddAttribute(80, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudText>(81);
                paper.AddAttribute(82, "Class", "mt-3");
                paper.AddAttribute(83, "Align", MudBlazor.Align.Center);
                paper.AddAttribute(84, "Typo", MudBlazor.Typo.h6);
                paper.AddAttribute(85, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(86, localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.DefinitionOfRoles))));
                paper.CloseComponent();

                paper.OpenComponent<MudGrid>(88);
                paper.AddAttribute(89, "Class", "my-2");
                paper.AddAttribute(90, "Justify", MudBlazor.Justify.Center);
                paper.AddAttribute(91, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudItem>(92);
                    grid.AddAttribute(93, "xs", 6);
                    grid.AddAttribute(94, "ChildContent", (RenderFragment)(gridItem =>
                    {
                        gridItem.OpenComponent<Autocomplete<string>>(95);
                        gridItem.AddAttribute(96, "Variant", MudBlazor.Variant.Outlined);
                        gridItem.AddAttribute(97, "Margin", MudBlazor.Margin.Dense);
                        // Chooses which template role the query's users take; options come from
                        // SearchRoles.
                        gridItem.AddAttribute(98, "SelectedValue", mainParticipantRoleKey);
                        gridItem.AddAttribute(99, "SelectedValueChanged", EventCallback.Factory.Create<string>(this, SelectedParticipantRoleChanged));
                        gridItem.AddAttribute(100, "SelectionMode", VelranexSelectionMode.Single);
                        gridItem.AddAttribute(101, "Required", true);
                        gridItem.AddAttribute(102, "RequiredError", localization.GetString<CoreLanguageModel>(x => x.General.MustBeFilled));
                        gridItem.AddAttribute(103, "Label", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.FilteredUsersRoleLabel));
                        gridItem.AddAttribute(104, "Clearable", true);
                        gridItem.AddAttribute(105, "SearchFunc", new Func<string, Task<IEnumerable<string>>>(SearchRoles));
                        gridItem.AddAttribute(106, "ErrorText", localization.GetString<CoreLanguageModel>(x => x.General.MustBeFilled));
                        gridItem.AddAttribute(107, "Placeholder", localization.GetString<CoreLanguageModel>(x => x.General.PleaseSelect));
                        // Role keys are shown upper-cased; the selected value stays the original
                        // key.
                        gridItem.AddAttribute(108, "ToStringFunc", new Func<string, string>(e => e is null ? null! : e.ToUpper()));
                        gridItem.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                paper.CloseComponent();

                paper.OpenComponent<MudGrid>(110);
                paper.AddAttribute(111, "Class", "my-2");
                paper.AddAttribute(112, "Justify", MudBlazor.Justify.Center);
                paper.AddAttribute(113, "ChildContent", (RenderFragment)(grid =>
                {
                    // One picker per role except the filtered-users role; while no main role is
                    // chosen, Equals against null is false, so every role gets a picker.
                    foreach (var item in selectedTemplateParticipantRoles)
                    {
                        if (item.Key.Equals(mainParticipantRoleKey))
                            continue;

                        grid.OpenComponent<MudItem>(114);
                        grid.AddAttribute(115, "xs", 12);
                        grid.AddAttribute(116, "ChildContent", (RenderFragment)(gridItem =>
                        {
                            gridItem.OpenComponent<InstanceParticipantRole>(117);
                            // OnUserSelected ignores its argument and re-reads User on every role
                            // to decide whether the step is complete.
                            gridItem.AddAttribute(118, "UserSelected", EventCallback.Factory.Create<UserBaseData>(this, OnUserSelected));
                            gridItem.AddAttribute(119, "SelectedTemplateParticipantRole", item);
                            gridItem.AddAttribute(120, "MainParticipantRoleKey", mainParticipantRoleKey);
                            // Display settings loaded in OnInitialized, handed to every picker.
                            gridItem.AddAttribute(121, "UsersDisplayProperties", userDisplayProps);
                            gridItem.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }
                }));
                paper.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Step four lists each role with its assignee and holds the button that starts the workflows.
    /// </summary>
    private void RenderSummaryStep(RenderTreeBuilder builder)
    {
        builder.OpenComponent<WizardStep>(123);
        builder.AddAttribute(124, "Description", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.StepFourDescription));
        builder.AddAttribute(125, "ChildContent", (RenderFragment)(content =>
        {
            RenderTemplateHeader(content, 126);

            content.OpenComponent<MudText>(138);
            content.AddAttribute(139, "Class", "my-2");
            content.AddAttribute(140, "Align", MudBlazor.Align.Center);
            content.AddAttribute(141, "Color", MudBlazor.Color.Info);
            content.AddAttribute(142, "Typo", MudBlazor.Typo.h6);
            content.AddAttribute(143, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenElement(144, "b");
                // Same count text as step two, built from selectedUsers.
                text.AddContent(145, localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.NoStartWorkflowForSelectedUsers, selectedUsers?.Count ?? 0));
                text.CloseElement();
            }));
            content.CloseComponent();

            // One row per role; the main role shows the filtered-users label instead of a person.
            foreach (var item in selectedTemplateParticipantRoles)
            {
                content.OpenComponent<MudGrid>(146);
                content.AddAttribute(147, "Justify", MudBlazor.Justify.Center);
                content.AddAttribute(148, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudItem>(149);
                    grid.AddAttribute(150, "xs", 12);
                    grid.AddAttribute(151, "sm", 6);
                    grid.AddAttribute(152, "md", 4);
                    grid.AddAttribute(153, "ChildContent", (RenderFragment)(gridItem =>
                    {
                        gridItem.OpenComponent<MudField>(154);
                        gridItem.AddAttribute(155, "Label", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.RoleLabel));
                        gridItem.AddAttribute(156, "Margin", MudBlazor.Margin.Dense);
                        gridItem.AddAttribute(157, "Variant", MudBlazor.Variant.Filled);
                        gridItem.AddAttribute(158, "ChildContent", (RenderFragment)(field => field.AddContent(159, item.Key.ToUpper())));
                        gridItem.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(161);
                    grid.AddAttribute(162, "xs", 12);
                    grid.AddAttribute(163, "sm", 6);
                    grid.AddAttribute(164, "md", 4);
                    grid.AddAttribute(165, "ChildContent", (RenderFragment)(gridItem =>
                    {
                        // The return ends this fragment after the main-role field, so the
                        // PersonName field below is not rendered for it.
                        if (item.Key.Equals(mainParticipantRoleKey))
                        {
                            gridItem.OpenComponent<MudField>(166);
                            gridItem.AddAttribute(167, "Label", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.UserLabel));
                            gridItem.AddAttribute(168, "Margin", MudBlazor.Margin.Dense);
                            gridItem.AddAttribute(169, "Variant", MudBlazor.Variant.Filled);
                            gridItem.AddAttribute(170, "ChildContent", (RenderFragment)(field =>
                                field.AddContent(171, localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.FilteredUsers))));
                            gridItem.CloseComponent();
                            return;
                        }

                        gridItem.OpenComponent<MudField>(172);
                        gridItem.AddAttribute(173, "Label", localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.UserLabel));
                        gridItem.AddAttribute(174, "Margin", MudBlazor.Margin.Dense);
                        gridItem.AddAttribute(175, "Variant", MudBlazor.Variant.Filled);
                        // Shows nothing when no fixed user is assigned to the role.
                        gridItem.AddAttribute(176, "ChildContent", (RenderFragment)(field => field.AddContent(177, item.User?.PersonName)));
                        gridItem.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                content.CloseComponent();
            }

            content.OpenComponent<MudGrid>(178);
            content.AddAttribute(179, "Class", "my-5");
            content.AddAttribute(180, "Justify", MudBlazor.Justify.Center);
            content.AddAttribute(181, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudButton>(182);
                grid.AddAttribute(183, "DisableElevation", true);
                grid.AddAttribute(184, "Variant", MudBlazor.Variant.Filled);
                grid.AddAttribute(185, "Color", MudBlazor.Color.Primary);
                // StartInstance returns without doing anything when the query, template or main
                // role is missing.
                grid.AddAttribute(186, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartInstance));
                grid.AddAttribute(187, "ChildContent", (RenderFragment)(button =>
                    button.AddContent(188, localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.StartWorkflowProcess))));
                grid.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence numbers sequence through sequence+10; callers pass 41, 64 and 126, using
    /// 41–51, 64–74 and 126–136, so each caller's next number (53, 76, 138) is above its range.
    /// </summary>
    private void RenderTemplateHeader(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddAttribute(sequence + 1, "Align", MudBlazor.Align.Center);
        builder.AddAttribute(sequence + 2, "Typo", MudBlazor.Typo.h6);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(text =>
            text.AddContent(sequence + 4, localization.GetStringOrDefault(selectedTemplate?.Name, ""))));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(sequence + 6);
        builder.AddAttribute(sequence + 7, "Align", MudBlazor.Align.Center);
        builder.AddAttribute(sequence + 8, "Typo", MudBlazor.Typo.subtitle2);
        builder.AddAttribute(sequence + 9, "ChildContent", (RenderFragment)(text =>
            text.AddContent(sequence + 10, localization.GetStringOrDefault(selectedTemplate?.Description, ""))));
        builder.CloseComponent();
    }

    /// <summary>
    /// Loads the StaticParticipantDisplay list once; it is later passed to every fixed-role picker.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();
        userDisplayProps = GetUiParameter<WorkflowUiSettingsModel, List<UserDisplayProperty>>(x => x.StartWorkflowBulk?.StaticParticipantDisplay);
    }

    /// <summary>
    /// Always limits to 10 results; with text, a Contains filter on Name is added, so typing "inv"
    /// returns at most ten templates whose name contains "inv".
    /// </summary>
    private async Task<IEnumerable<WorkflowTemplate>> Search(string value)
    {
        var query = new QueryObject().AddLimit(10);

        if (!string.IsNullOrEmpty(value))
            query = query.AddFilter("Name", value, FilterType.Contains);

        // Awaited here so the autocomplete receives the finished list.
        return await workFlowTemplateService.Get(query);
    }

    /// <summary>
    /// Raised by the editor, which has been captured into queryEditor by then, so the
    /// null-forgiving access relies on that order.
    /// </summary>
    private void UserFilterChanged(SpreadsheetQuery uFilter)
    {
        userFilter = uFilter;
        // Validity is recomputed on every change, so an edit that breaks the query blocks step one
        // again.
        userFilterIsValid = queryEditor!.ValidateQuery();
    }

    /// <summary>
    /// Offers only the keys of the current template's roles; with roles Manager and Reviewer, an
    /// empty input returns both, and "EV" returns Reviewer because the match ignores case.
    /// </summary>
    private Task<IEnumerable<string>> SearchRoles(string value)
    {
        if (string.IsNullOrEmpty(value))
            return Task.FromResult(selectedTemplateParticipantRoles.Select(x => x.Key));

        return Task.FromResult(selectedTemplateParticipantRoles.Select(x => x.Key).Where(x => x.Contains(value, StringComparison.InvariantCultureIgnoreCase)));
    }

    /// <summary>
    /// Marks the current step Success or Normal according to the flag the user step reports.
    /// </summary>
    private void UsersSelected(bool value)
    {
        if (value)
            activestep?.SetSeverity(MudBlazor.Severity.Success);
        else
            activestep?.SetSeverity(MudBlazor.Severity.Normal);
    }

    /// <summary>
    /// Also called with null by StartInstance, which clears the page for the next run.
    /// </summary>
    private void SelectedTemplateChanged(WorkflowTemplate? template)
    {
        selectedTemplate = template;

        // Clearing the template resets the wizard to its first step.
        if (selectedTemplate is null && wizard is not null)
            wizard.Reset();

        // The role list is rebuilt in place rather than replaced, so the same list instance stays
        // in use.
        selectedTemplateParticipantRoles.Clear();
        // The old filtered-users role key may not exist in the new template, so it is cleared with
        // the roles, and the new roles have no people yet.
        mainParticipantRoleKey = null;
        allUserRoleSelected = false;

        // Copies each template role's key and value into a new entry with no user assigned.
        if (template is not null)
            foreach (var role in template.ParticipantRoles)
                selectedTemplateParticipantRoles.Add(new SelectedTemplateParticipantRole() { WorkflowRoleHint = role.Value, Key = role.Key});

        // Marks the current step as done only while a template is selected.
        if (selectedTemplate is not null)
            activestep?.SetSeverity(MudBlazor.Severity.Success);
        else
            activestep?.SetSeverity(MudBlazor.Severity.Normal);

        // Redraws the step so its severity and forward state reflect the new template.
        activestep?.Refresh();
    }

    /// <summary>
    /// Changing the filtered-users role drops every fixed assignment, because a user set on the new
    /// main role would no longer apply.
    /// </summary>
    private void SelectedParticipantRoleChanged(string? selectedParticipantRole)
    {
        mainParticipantRoleKey = selectedParticipantRole;

        //remove all users in case user was already selected
        if (selectedTemplateParticipantRoles is not null && selectedTemplateParticipantRoles.Any())
        {
            // Clears users on all roles, including the new main role.
            selectedTemplateParticipantRoles.ForEach(item => item.User = null);

            // With only one role and that role chosen as main, nothing is left to assign, so the
            // step is complete immediately; e.g. a template with just "Employee" chosen as main.
            if (selectedTemplateParticipantRoles.Count.Equals(1) && selectedTemplateParticipantRoles.Any(x => x.Key.Equals(mainParticipantRoleKey)))
                allUserRoleSelected = true;
            else
                allUserRoleSelected = false;
        }

        // Completion is shown as Success only by OnUserSelected; here the step is only ever
        // downgraded.
        if (selectedParticipantRole is null || !allUserRoleSelected)
            activestep?.SetSeverity(MudBlazor.Severity.Normal);
    }

    /// <summary>
    /// The step is complete when every role except the main one has a User; with roles A (main), B
    /// (user set) and C (no user), C makes it false.
    /// </summary>
    private void OnUserSelected(UserBaseData? user)
    {
        //checks if the wizard step is completed or not
        allUserRoleSelected = !selectedTemplateParticipantRoles
            .Where(x => !x.Key.Equals(mainParticipantRoleKey))
            .Any(x => x.User is null);

        // Reflects completeness on the current step's severity.
        if (allUserRoleSelected)
            activestep?.SetSeverity(MudBlazor.Severity.Success);
        else
            activestep?.SetSeverity(MudBlazor.Severity.Normal);
    }

    /// <summary>
    /// Only Limit and Offset are carried from the list's query into a new one, so paging works
    /// while anything else in the incoming query is not passed on.
    /// </summary>
    private async Task<IEnumerable<UserBaseData>> ReadBulkUsers(QueryObject query)
    {
        var newQuery = new QueryObject();

        if (query.Limit is not null)
            newQuery.AddLimit(query.Limit.LimitValue);

        if (query.Offset is not null)
            newQuery.AddOffset(query.Offset.OffsetValue);

        // Without a query from step one there is nothing to read, so the list is empty.
        if (userFilter is null)
            return Array.Empty<UserBaseData> ();

        // Runs the step-one query through the bulk endpoint, using its Columns to pick the user id
        // column, paged by newQuery.
        return await advancedQueryService.GetUserBaseDataBulk(new UserBaseDataBulk(){Query = userFilter.Target, UserIdColumnSelector = userFilter.Columns}, newQuery);
    }

    /// <summary>
    /// Requires a query, a template and a main role; without any one of them the click does
    /// nothing.
    /// </summary>
    private async Task StartInstance()
    {
        if (userFilter is null || selectedTemplate is null || mainParticipantRoleKey is null)
            return;

        activestep?.SetSeverity(MudBlazor.Severity.Success);

        // Shows the PageLoad overlay while the bulk start request runs.
        isLoading = true;

        // Query users become the dynamic role, the step-two selection is omitted, and every other
        // role with a user maps its key to that user's EntryId; roles without a user are left out.
        var assignParticipants = new InstantiateWorkflowBulk()
        {
            DynamicParticipantQuery = userFilter.Target,
            UserIdColumnSelector = userFilter.Columns,
            WorkflowId = selectedTemplate.EntryId,
            DynamicRole = mainParticipantRoleKey,
            OmitUsers = selectedUsers is not null ? selectedUsers.Select(u => u.EntryId).ToList() : new List<int>(),
            StaticParticipants = selectedTemplateParticipantRoles
                .Where(r => r.Key != mainParticipantRoleKey && r.User is not null)
                .ToDictionary(r => r.Key, r => r.User!.EntryId)
        };

        // Sends the whole start as one request.
        await advancedQueryService.StartWorkflowInstanceBulk(assignParticipants);

        isLoading = false;

        //reset template picker
        if (wizard is not null)
            wizard.Reset();

        // Clears the template, roles and main role so the wizard starts again from scratch.
        SelectedTemplateChanged(null);
    }
}
