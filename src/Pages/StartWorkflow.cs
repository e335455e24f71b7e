/*
 * Runs a four-step wizard page that starts one workflow instance per chosen user, all from a
 * single template. Step one picks a template through a name search capped at ten results. Step two
 * picks the users. Step three picks which template role those users fill and assigns one fixed
 * user to each other role. Step four shows a summary and the start button. The handlers share page
 * state: picking a template rebuilds the role list and clears the main role and the completion
 * flag, picking the main role clears every role's user, and each role user pick recomputes whether
 * step three may advance. The start button sends one participant map per user in a single call,
 * then clears the template so the wizard returns to its start.
 */
using Velranex.Core.Interfaces.Services;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.UI;
using Velranex.Core.Models.User;
using Velranex.Core.Shared.General;
using Velranex.Core.Shared.User;
using Velranex.Core.Views.Components.Base;
using Velranex.Core.Views.Components.CommonWizzardStep;
using Velranex.Core.Views.Components.General;
using Velranex.Core.Views.Components.Wizard;
using Velranex.Core.Views.Layouts;
using Velranex.Core.Views.ViewLogic;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Models.UI;
using Velranex.Workflow.Models.WorkflowElements.Template;
using Velranex.Workflow.Views.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Velranex.Workflow.Views.Pages
{
    /// <summary>
    /// Serves the /startworkflow route to authorized users inside AuthorizedLayout. BuildRenderTree
    /// still checks RenderInCurrentScope and redirects when it is false.
    /// </summary>
    [Authorize, Route("/startworkflow"), Layout(typeof(AuthorizedLayout))]
    public class StartWorkflow : UiElement
    {
        #region properties
        /// <summary>
        /// Used at the end of BuildRenderTree, to leave this page for ./index when
        /// RenderInCurrentScope is false.
        /// </summary>
        [Inject]
        private NavigationManager navigationManager { get; set; }
        /// <summary>
        /// Receives the StartMultiWorkflow call made from StartInstance, which carries every
        /// participant map at once.
        /// </summary>
        [Inject]
        private IWorkflowInstanceService workFlowInstanceService { get; set; }
        [Inject]
        private IUserService userService { get; set; }
        /// <summary>
        /// Resolves every label, description and template name on the page. GetString takes a
        /// selector into a language model, and two of the texts also take the selected user count
        /// as an argument.
        /// </summary>
        [Inject]
        private ILocalizationService localization { get; set; }
        /// <summary>
        /// Queried by Search for the template choices in step one.
        /// </summary>
        [Inject]
        private IWorkflowTemplateService workFlowTemplateService { get; set; }
        /// <summary>
        /// Handed on to the success message callback of StartMultiWorkflow.
        /// </summary>
        [Inject]
        private PopupService popupService { get; set; }
        #endregion
        /// <summary>
        /// Selects the StartWorkflow section of the workflow UI settings. The null-conditional
        /// yields null instead of throwing when no WorkflowUiSettingsModel is supplied.
        /// </summary>
        public override System.Func<IReadOnlyDictionary<string, UiSettingsModel>, object> UiSettingsSelector => CreateUiSettingsSelector<WorkflowUiSettingsModel>(x =>
        {
            return x?.StartWorkflow;
        });
        /// <summary>
        /// Columns for the user search in step two. They are read once in OnInitialized and passed
        /// to CustomUserList, and are null when the settings have no StartWorkflow section or no
        /// such list.
        /// </summary>
        private List<UserDisplayProperty> userSearchDisplayProperties;
        /// <summary>
        /// Columns for each role's user picker in step three. They are read once in OnInitialized
        /// and passed to every InstanceParticipantRole the page renders.
        /// </summary>
        private List<UserDisplayProperty> participantDisplayProps;

        /// <summary>
        /// Calls the base first, then reads both display lists through GetUiParameter. Neither list
        /// is read again later, so settings that change after initialization do not reach the
        /// pickers.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();

            userSearchDisplayProperties = base.GetUiParameter<WorkflowUiSettingsModel, List<UserDisplayProperty>>(x =>
            {
                return x.StartWorkflow?.AddUserSearchProperties;
            });

            participantDisplayProps = base.GetUiParameter<WorkflowUiSettingsModel, List<UserDisplayProperty>>(x =>
            {
                return x.StartWorkflow?.ParticipantDisplay;
            });
        }

        /// <summary>
        /// Set by the reference capture at the end of the Wizard block, so it stays null until the
        /// first render completes. Both places that call Reset check it for null first.
        /// </summary>
        Wizard wizard;
        /// <summary>
        /// Two-way bound to the wizard's ActiveStep, so it follows the step shown on screen. Each
        /// handler colors whatever step is active at that moment through SetSeverity. The
        /// null-conditionals cover the time before the wizard reports a step.
        /// </summary>
        WizardStep activestep;
        /// <summary>
        /// Two-way bound to the PageLoad overlay. StartInstance sets it before the service call and
        /// clears it after the call.
        /// </summary>
        bool isLoading;
        //Multi select      
        List<UserBaseData> selectedUsers;

        //Participant roles      
        List<SelectedTemplateParticipantRole> selectedTemplateParticipantRoles = new();

        //Template
        WorkflowTemplate selectedTemplate;
        /// <summary>
        /// Key of the role that each selected user takes in turn, chosen in step three. That role
        /// gets no user picker, and in StartInstance it is mapped to the current user of the loop
        /// rather than to one fixed user.
        /// </summary>
        string mainParticipantRoleKey;
        /// <summary>
        /// Gates step three. It is recomputed on main role change and on each user pick, and
        /// cleared on template change.
        /// </summary>
        bool allUserRoleSelected;
        /// <summary>
        /// Feeds the template autocomplete. Every query asks for at most ten templates. With text
        /// typed it adds a LIKE filter on Name, so the ten-row limit then applies to matching names
        /// only; an empty box lists the first ten templates without a filter.
        /// </summary>
        async Task<IEnumerable<WorkflowTemplate>> Search(string value)
        {
            QueryObject query = new QueryObject().AddLimit(10);

            if (!string.IsNullOrEmpty(value))
            {
                query = query.AddFilter("Name", value, FilterType.LIKE, false);
            }

            return await workFlowTemplateService.Get(query);
        }

        /// <summary>
        /// Feeds the main role autocomplete from the current template's roles without any service
        /// call. Matching is a case-insensitive substring test: with roles Reviewer and Approver,
        /// typing PROV returns only Approver, and an empty box returns both. The LINQ sequence is
        /// deferred, so it reads the role list when the autocomplete enumerates it.
        /// </summary>
        Task<IEnumerable<string>> SearchRoles(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Task.FromResult(selectedTemplateParticipantRoles.Select(x => x.Key));
            }
            return Task.FromResult(selectedTemplateParticipantRoles.Select(x => x.Key).Where(x => x.Contains(value, StringComparison.InvariantCultureIgnoreCase)));
        }

        private void UsersSelected(bool value)
        {
            if (value)
                activestep?.SetSeverity(Severity.Success);
            else
                activestep?.SetSeverity(Severity.Normal);
        }
        /// <summary>
        /// Handles the template autocomplete and also the reset at the end of StartInstance, which
        /// passes null. It stores the template, resets the wizard when the choice was cleared, and
        /// rebuilds the role list from the template. It then marks the active step as done or open
        /// depending on whether a template is set.
        /// </summary>
        private void SelectedTemplateChanged(WorkflowTemplate template)
        {
            selectedTemplate = template;

            // Reset runs only when the choice is cleared. Switching from one template to another
            // leaves the wizard on its current step and relies on the cleared roles and flag
            // below.
            if (selectedTemplate == null && wizard != null)
            {
                wizard.Reset();
            }

            //Reload Roles
            selectedTemplateParticipantRoles.Clear();
            // Must be reset together with the role list. Otherwise the main role key could name a
            // role the new template does not have, and StartInstance would never match it. The
            // new roles have no users yet, so step three is not complete either.
            mainParticipantRoleKey = null;
            allUserRoleSelected = false;

            // Each template role becomes a fresh entry with no user: the pair's key becomes Key
            // and its value becomes WorkflowRoleHint. A template without roles leaves the list
            // empty, and SearchRoles then offers nothing.
            if (template != null)
            {
                foreach (var item in template.ParticipantRoles)
                {
                    SelectedTemplateParticipantRole role = new SelectedTemplateParticipantRole();
                    role.WorkflowRoleHint = item.Value;
                    role.Key = item.Key;

                    selectedTemplateParticipantRoles.Add(role);
                }
            }
            // Marks the active step done when a template is set and returns it to normal
            // otherwise. This mirrors the step one gate, which only asks for a template.
            if (selectedTemplate != null)
            {
                activestep?.SetSeverity(Severity.Success);
            }
            else
            {
                activestep?.SetSeverity(Severity.Normal);
            }
            // Redraws the active step so the new severity shows without waiting for another page
            // render.
            activestep?.Refresh();
        }

        /// <summary>
        /// Runs when the main role autocomplete changes, including when it is cleared to null. Any
        /// change drops every role's user, so picks made under the old main role cannot survive,
        /// and the step three flag is recomputed from scratch.
        /// </summary>
        private void SelectedParticipantRoleChanged(string selectedParticipantRole)
        {
            mainParticipantRoleKey = selectedParticipantRole;

            //Clear previous selections
            if (selectedTemplateParticipantRoles != null && selectedTemplateParticipantRoles.Any())
            {
                // Clears User on the shared role objects. The InstanceParticipantRole pickers, the
                // summary and StartInstance all read these same instances.
                selectedTemplateParticipantRoles.ForEach(item => item.User = null);
                // With a single role that is also the main role, no other role needs a user, so
                // step three is complete at once. Roles {Requester} with main Requester give true;
                // roles {Requester, Approver} give false until OnUserSelected sees Approver
                // filled. A null main key matches no role.
                if (selectedTemplateParticipantRoles.Count.Equals(1) && selectedTemplateParticipantRoles.Any(x => x.Key.Equals(mainParticipantRoleKey)))
                {
                    allUserRoleSelected = true;
                }
                else
                {
                    allUserRoleSelected = false;
                }
            }

            // Drops the step back to normal when the role was cleared or other roles still need
            // users. When the flag is true the severity stays as it was.
            if (selectedParticipantRole == null || !allUserRoleSelected)
            {
                activestep?.SetSeverity(Severity.Normal);
            }
        }

        /// <summary>
        /// Callback from each role picker. The user argument is not used; the flag is recomputed
        /// from the User fields of every role except the main one.
        /// </summary>
        private void OnUserSelected(UserBaseData user)
        {
            // True when no non-main role lacks a user. With A as main, B filled and C empty the
            // result is false, and it becomes true once C is filled. With no roles besides the
            // main one, Any finds nothing and the result is true. A null main key matches no role,
            // so then every role counts.
            allUserRoleSelected = !selectedTemplateParticipantRoles.Where(x => !x.Key.Equals(mainParticipantRoleKey)).Any(x => x.User == null);

            // Keeps the step color in line with the flag the step three gate reads.
            if (allUserRoleSelected)
            {
                activestep?.SetSeverity(Severity.Success);
            }
            else
            {
                activestep?.SetSeverity(Severity.Normal);
            }
        }

        /// <summary>
        /// The click handler. The click awaits it, so the page renders again once it is done, and
        /// an exception reaches the renderer. It builds one participant map per selected user,
        /// sends them all in one StartMultiWorkflow call and then resets the page, whether or not
        /// anything was sent.
        /// </summary>
        private async Task StartInstance()
        {
            // Marks the active step done before anything else, whether or not a request follows.
            activestep?.SetSeverity(Severity.Success);
            // Blazor renders at the first await that does not complete at once, so the overlay
            // shows while StartMultiWorkflow is pending.
            isLoading = true;
            // Stays null when no template or no user list is set, and the null check further down
            // then skips the service call.
            InstantiateStartMultiWorkflow workflow = null;
            if (selectedTemplate != null && selectedUsers != null)
            {
                workflow = new InstantiateStartMultiWorkflow();
                // The service identifies the template by its EntryId.
                workflow.WorkflowId = selectedTemplate.EntryId;

                // One map per selected user, keyed by role key and holding user ids. Users 5 and
                // 9, main role Requester and Approver fixed to user 3 give [{Requester: 5,
                // Approver: 3}, {Requester: 9, Approver: 3}].
                workflow.Participants = new List<Dictionary<string, int>>();
                foreach (var item in selectedUsers)
                {
                    Dictionary<string, int> userWithRoles = new Dictionary<string, int>();

                    // Walks the template's roles, so each map gets at most one entry per role. A
                    // role that is neither the main role nor given a user is left out of the map.
                    foreach (var role in selectedTemplateParticipantRoles)
                    {
                        // With a null main key this branch never matches, and the maps then hold
                        // only the roles that have chosen users.
                        if (mainParticipantRoleKey == role.Key)
                        {
                            // The main role gets the loop's own user, which is the only entry that
                            // differs between the maps.
                            userWithRoles.Add(mainParticipantRoleKey, item.EntryId);
                        }
                        else if (role.User != null)
                        {
                            // Every other role carries the one user picked for it in step three,
                            // repeated in each map.
                            userWithRoles.Add(role.Key, role.User.EntryId);
                        }
                    }
                    workflow.Participants.Add(userWithRoles);
                }
            }

            // The callback passes the service response to DefaultErrorProvider together with
            // popupService for the message shown to the user.
            if (workflow != null)
            {
                //Workflow erstellen
                await workFlowInstanceService.StartMultiWorkflow(workflow, response =>
                  DefaultErrorProvider.ShowDefaultCreateSuccessMessage(response, popupService));
            }
            // Cleared only after the await, so the overlay covers the whole call.
            isLoading = false;
            //Reset Wizard
            if (wizard != null)
            {
                // Returns the wizard to its first step. The call below resets it again, because
                // clearing the template with null takes the same path.
                wizard.Reset();
            }
            // Clearing the template also empties the role list, drops the main key and sets the
            // step three flag to false, so the next run starts with no leftover roles.
            SelectedTemplateChanged(null);
        }

        /// <summary>
        /// Builds the page: a loading overlay and a wizard with four steps. Attribute values are
        /// evaluated on each render, so the CanGoForward gates and the summary follow the fields
        /// directly.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // When RenderInCurrentScope is false nothing is rendered, and the else branch
            // navigates away instead.
            if (RenderInCurrentScope)
            {
                {
                    // Loading overlay, two-way bound to isLoading.
                    __builder.OpenComponent<global::Velranex.Core.Views.Components.General.PageLoad>(0);
                    __builder.AddAttribute(1, "IsLoading", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
#nullable restore
#line 189 "Pages/StartWorkflow.razor"
                      isLoading

#line default
#line hidden
#nullable disable
                      ));
                    __builder.AddAttribute(2, "IsLoadingChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => isLoading = __value,
#nullable restore
#line 189 "Pages/StartWorkflow.razor"
                                              isLoading

#line default
#line hidden
#nullable disable
                      ))));
                    __builder.CloseComponent();
                }
                {
                    // Holds the four steps. Its instance is captured into wizard after it renders.
                    __builder.OpenComponent<global::Velranex.Core.Views.Components.Wizard.Wizard>(3);
                    __builder.AddAttribute(4, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 191 "Pages/StartWorkflow.razor"
                  localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.Title)

#line default
#line hidden
#nullable disable
                      ));
                    __builder.AddAttribute(5, "Description", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 193 "Pages/StartWorkflow.razor"
                        localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.Description)

#line default
#line hidden
#nullable disable
                      ));
                    __builder.AddAttribute(6, "ActiveStepColor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(
#nullable restore
#line 195 "Pages/StartWorkflow.razor"
                            Color.Info

#line default
#line hidden
#nullable disable
                      ));
                    // Hides the wizard's own done button; workflows are started only through the
                    // button in step four.
                    __builder.AddAttribute(7, "HideDoneButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 197 "Pages/StartWorkflow.razor"
                               true

#line default
#line hidden
#nullable disable
                      ));
                    // Binds the active step both ways, so the handlers color the step the user is
                    // on.
                    __builder.AddAttribute(8, "ActiveStep", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Velranex.Core.Views.Components.Wizard.WizardStep>(
#nullable restore
#line 199 "Pages/StartWorkflow.razor"
                        activestep

#line default
#line hidden
#nullable disable
                      ));
                    __builder.AddAttribute(9, "ActiveStepChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Velranex.Core.Views.Components.Wizard.WizardStep>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Velranex.Core.Views.Components.Wizard.WizardStep>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => activestep = __value,
#nullable restore
#line 199 "Pages/StartWorkflow.razor"
                                                              activestep

#line default
#line hidden
#nullable disable
                      ))));
                    // Steps in order: template; users; main role and other roles' users; summary
                    // with the start button.
                    __builder.AddAttribute(10, "WizardSteps", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<global::Velranex.Core.Views.Components.Wizard.WizardStep>(11);
                        __builder2.AddAttribute(12, "Description", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 202 "Pages/StartWorkflow.razor"
                            localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.StepOneDescription)

#line default
#line hidden
#nullable disable
                        ));
                        // Step one can be left only once a template is chosen.
                        __builder2.AddAttribute(13, "CanGoForward", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 203 "Pages/StartWorkflow.razor"
                                                  selectedTemplate != null

#line default
#line hidden
#nullable disable
                        ));
                        __builder2.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<global::MudBlazor.MudGrid>(15);
                            __builder3.AddAttribute(16, "Justify", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Justify>(
#nullable restore
#line 204 "Pages/StartWorkflow.razor"
                                     Justify.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::MudBlazor.MudItem>(18);
                                __builder4.AddAttribute(19, "xs", 
#nullable restore
#line 205 "Pages/StartWorkflow.razor"
                                     12

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(20, "sm", 
#nullable restore
#line 205 "Pages/StartWorkflow.razor"
                                               6

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(21, "md", 
#nullable restore
#line 205 "Pages/StartWorkflow.razor"
                                                      6

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    // Single-select, required and clearable template picker. Its
                                    // value goes out through SelectedTemplateChanged, so clearing
                                    // it runs the same reset that a finished start runs.
                                    __builder5.OpenComponent<global::Velranex.Core.Views.Components.General.Autocomplete<Velranex.Workflow.Models.WorkflowElements.Template.WorkflowTemplate>>(23);
                                    __builder5.AddAttribute(24, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(
#nullable restore
#line 206 "Pages/StartWorkflow.razor"
                                   Variant.Outlined

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(25, "Margin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(
#nullable restore
#line 207 "Pages/StartWorkflow.razor"
                                    Margin.Dense

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(26, "SelectedValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Velranex.Workflow.Models.WorkflowElements.Template.WorkflowTemplate>(
#nullable restore
#line 208 "Pages/StartWorkflow.razor"
                                       selectedTemplate

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(27, "SelectedValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Velranex.Workflow.Models.WorkflowElements.Template.WorkflowTemplate>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Velranex.Workflow.Models.WorkflowElements.Template.WorkflowTemplate>(this, 
#nullable restore
#line 208 "Pages/StartWorkflow.razor"
                                                                             SelectedTemplateChanged

#line default
#line hidden
#nullable disable
                                    )));
                                    __builder5.AddAttribute(28, "SelectionMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Velranex.Core.Shared.General.VelranexSelectionMode>(
#nullable restore
#line 209 "Pages/StartWorkflow.razor"
                                        VelranexSelectionMode.Single

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(29, "Required", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 210 "Pages/StartWorkflow.razor"
                                        true

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(30, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 212 "Pages/StartWorkflow.razor"
                                    localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WorkflowTemplateLabel)

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(31, "RequiredError", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 213 "Pages/StartWorkflow.razor"
                                             localization.GetString<Velranex.Core.Models.Language.CoreLanguageModel>(x => x.General.MustBeFilled)

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(32, "Clearable", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 214 "Pages/StartWorkflow.razor"
                                              true

#line default
#line hidden
#nullable disable
                                    ));
                                    // Search receives the typed text and returns at most ten
                                    // templates.
                                    __builder5.AddAttribute(33, "SearchFunc", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Func<System.String, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<Velranex.Workflow.Models.WorkflowElements.Template.WorkflowTemplate>>>>(
#nullable restore
#line 215 "Pages/StartWorkflow.razor"
                                            Search

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(34, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 216 "Pages/StartWorkflow.razor"
                                         localization.GetString<Velranex.Core.Models.Language.CoreLanguageModel>(x => x.General.MustBeFilled)

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(35, "Placeholder", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 217 "Pages/StartWorkflow.razor"
                                              localization.GetString<Velranex.Core.Models.Language.CoreLanguageModel>(x => x.General.PleaseSelect)

#line default
#line hidden
#nullable disable
                                    ));
                                    // Shows the template name through localization. A null
                                    // template gives an empty name, which falls back to empty
                                    // text.
                                    __builder5.AddAttribute(36, "ToStringFunc", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Func<Velranex.Workflow.Models.WorkflowElements.Template.WorkflowTemplate, System.String>>(
#nullable restore
#line 218 "Pages/StartWorkflow.razor"
                                             (WorkflowTemplate e) => localization.GetStringOrDefault(e?.Name, "")

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(37, "\r\n            ");
                        __builder2.OpenComponent<global::Velranex.Core.Views.Components.Wizard.WizardStep>(38);
                        __builder2.AddAttribute(39, "Description", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 221 "Pages/StartWorkflow.razor"
                            localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.StepTwoDescription)

#line default
#line hidden
#nullable disable
                        ));
                        // Step two needs at least one user. A null list, before any pick, counts
                        // as none.
                        __builder2.AddAttribute(40, "CanGoForward", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 222 "Pages/StartWorkflow.razor"
                                                  selectedUsers != null && selectedUsers.Count>0

#line default
#line hidden
#nullable disable
                        ));
                        __builder2.AddAttribute(41, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<global::MudBlazor.MudText>(42);
                            __builder3.AddAttribute(43, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Align>(
#nullable restore
#line 223 "Pages/StartWorkflow.razor"
                              Align.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(44, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(
#nullable restore
#line 223 "Pages/StartWorkflow.razor"
                                                   Typo.h6

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(45, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
#nullable restore
#line 224 "Pages/StartWorkflow.razor"
                                  // The null-conditional keeps the heading empty before a template
                                  // is chosen.
                                  __builder4.AddContent(46, localization.GetStringOrDefault(selectedTemplate?.Name, ""));

#line default
#line hidden
#nullable disable
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(47, "\r\n                ");
                            __builder3.OpenComponent<global::MudBlazor.MudText>(48);
                            __builder3.AddAttribute(49, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Align>(
#nullable restore
#line 225 "Pages/StartWorkflow.razor"
                              Align.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(50, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(
#nullable restore
#line 225 "Pages/StartWorkflow.razor"
                                                   Typo.subtitle2

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(51, "Class", "mb-1");
                            __builder3.AddAttribute(52, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
#nullable restore
#line 226 "Pages/StartWorkflow.razor"
                                  // The same null-safe lookup, here for the template description.
                                  __builder4.AddContent(53, localization.GetStringOrDefault(selectedTemplate?.Description, ""));

#line default
#line hidden
#nullable disable
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(54, "\r\n\r\n                ");
                            // Multi-user picker, two-way bound to selectedUsers. Its search
                            // columns come from the settings read in OnInitialized.
                            __builder3.OpenComponent<global::Velranex.Core.Views.Components.CommonWizzardStep.CustomUserList>(55);
                            __builder3.AddAttribute(56, "UserSearchDisplayProperties", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<UserDisplayProperty>>(
#nullable restore
#line 228 "Pages/StartWorkflow.razor"
                                                      userSearchDisplayProperties

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(57, "SelectedUsers", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<UserBaseData>>(
#nullable restore
#line 229 "Pages/StartWorkflow.razor"
                                             selectedUsers

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(58, "SelectedUsersChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<List<UserBaseData>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<List<UserBaseData>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedUsers = __value,
#nullable restore
#line 229 "Pages/StartWorkflow.razor"
                                                                                      selectedUsers

#line default
#line hidden
#nullable disable
                            ))));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(59, "\r\n            ");
                        __builder2.OpenComponent<global::Velranex.Core.Views.Components.Wizard.WizardStep>(60);
                        __builder2.AddAttribute(61, "Description", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 233 "Pages/StartWorkflow.razor"
                            localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.StepThreeDescription)

#line default
#line hidden
#nullable disable
                        ));
                        // Step three can be left once allUserRoleSelected is true. The value is
                        // read again on each render.
                        __builder2.AddAttribute(62, "CanGoForward", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 234 "Pages/StartWorkflow.razor"
                                                  allUserRoleSelected

#line default
#line hidden
#nullable disable
                        ));
                        __builder2.AddAttribute(63, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<global::MudBlazor.MudText>(64);
                            __builder3.AddAttribute(65, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Align>(
#nullable restore
#line 235 "Pages/StartWorkflow.razor"
                              Align.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(66, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(
#nullable restore
#line 235 "Pages/StartWorkflow.razor"
                                                   Typo.h6

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(67, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
#nullable restore
#line 236 "Pages/StartWorkflow.razor"
                                  __builder4.AddContent(68, localization.GetStringOrDefault(selectedTemplate?.Name, ""));

#line default
#line hidden
#nullable disable
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(69, "\r\n                ");
                            __builder3.OpenComponent<global::MudBlazor.MudText>(70);
                            __builder3.AddAttribute(71, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Align>(
#nullable restore
#line 237 "Pages/StartWorkflow.razor"
                              Align.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(72, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(
#nullable restore
#line 237 "Pages/StartWorkflow.razor"
                                                   Typo.subtitle2

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(73, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
#nullable restore
#line 238 "Pages/StartWorkflow.razor"
                                  __builder4.AddContent(74, localization.GetStringOrDefault(selectedTemplate?.Description, ""));

#line default
#line hidden
#nullable disable
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(75, "\r\n\r\n                ");
                            __builder3.OpenComponent<global::Velranex.Core.Views.Components.General.ContentHeader>(76);
                            __builder3.AddAttribute(77, "Class", "mt-1");
                            __builder3.AddAttribute(78, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 239 "Pages/StartWorkflow.razor"
                                                        localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.DefinitionOfRoles)

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(79, "\r\n\r\n                ");
                            __builder3.OpenComponent<global::MudBlazor.MudGrid>(80);
                            __builder3.AddAttribute(81, "Class", "my-2");
                            __builder3.AddAttribute(82, "Justify", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Justify>(
#nullable restore
#line 242 "Pages/StartWorkflow.razor"
                                                              Justify.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(83, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::MudBlazor.MudItem>(84);
                                __builder4.AddAttribute(85, "xs", 
#nullable restore
#line 243 "Pages/StartWorkflow.razor"
                                       12

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(86, "sm", 
#nullable restore
#line 243 "Pages/StartWorkflow.razor"
                                                 6

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(87, "md", 
#nullable restore
#line 243 "Pages/StartWorkflow.razor"
                                                        6

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(88, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    // Picker for the role the selected users fill. SearchRoles
                                    // supplies the choices, so only the current template's role
                                    // keys can be picked. A change runs
                                    // SelectedParticipantRoleChanged, which clears every role's
                                    // user.
                                    __builder5.OpenComponent<global::Velranex.Core.Views.Components.General.Autocomplete<System.String>>(89);
                                    __builder5.AddAttribute(90, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(
#nullable restore
#line 244 "Pages/StartWorkflow.razor"
                                     Variant.Outlined

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(91, "Margin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(
#nullable restore
#line 245 "Pages/StartWorkflow.razor"
                                      Margin.Dense

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(92, "SelectedValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 246 "Pages/StartWorkflow.razor"
                                         mainParticipantRoleKey

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(93, "SelectedValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, 
#nullable restore
#line 246 "Pages/StartWorkflow.razor"
                                                               SelectedParticipantRoleChanged

#line default
#line hidden
#nullable disable
                                    )));
                                    __builder5.AddAttribute(94, "SelectionMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Velranex.Core.Shared.General.VelranexSelectionMode>(
#nullable restore
#line 247 "Pages/StartWorkflow.razor"
                                          VelranexSelectionMode.Single

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(95, "Required", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 248 "Pages/StartWorkflow.razor"
                                          true

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(96, "RequiredError", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 249 "Pages/StartWorkflow.razor"
                                               localization.GetString<Velranex.Core.Models.Language.CoreLanguageModel>(x => x.General.MustBeFilled)

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(97, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 250 "Pages/StartWorkflow.razor"
                                      localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.SelectedUsersRoleLabel)

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(98, "Clearable", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 252 "Pages/StartWorkflow.razor"
                                                true

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(99, "SearchFunc", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Func<System.String, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<System.String>>>>(
#nullable restore
#line 253 "Pages/StartWorkflow.razor"
                                              SearchRoles

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(100, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 254 "Pages/StartWorkflow.razor"
                                           localization.GetString<Velranex.Core.Models.Language.CoreLanguageModel>(x => x.General.MustBeFilled)

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(101, "Placeholder", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 255 "Pages/StartWorkflow.razor"
                                                localization.GetString<Velranex.Core.Models.Language.CoreLanguageModel>(x => x.General.PleaseSelect)

#line default
#line hidden
#nullable disable
                                    ));
                                    // Shows role keys in upper case, and a null key as empty text.
                                    __builder5.AddAttribute(102, "ToStringFunc", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Func<System.String, System.String>>(
#nullable restore
#line 256 "Pages/StartWorkflow.razor"
                                               (string e) => e?.ToUpper() ?? ""

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
#nullable restore
#line 260 "Pages/StartWorkflow.razor"
                             // One user picker per role other than the main one, because each
                             // selected user fills the main role in turn. Before a main role is
                             // chosen the key is null, no role equals it, and every role gets a
                             // picker.
                             foreach (var templateRole in selectedTemplateParticipantRoles)
                            {
                                if (!templateRole.Key.Equals(mainParticipantRoleKey))
                                {

#line default
#line hidden
#nullable disable

                            // Each picker gets the role object itself, the instance whose User
                            // field StartInstance and the summary read, along with the main key
                            // and the display columns.
                            __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.InstanceParticipantRole>(103);
                            // A pick calls OnUserSelected, which recomputes the step three flag.
                            __builder3.AddAttribute(104, "UserSelected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Velranex.Core.Models.User.UserBaseData>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Velranex.Core.Models.User.UserBaseData>(this, 
#nullable restore
#line 262 "Pages/StartWorkflow.razor"
                                                         OnUserSelected

#line default
#line hidden
#nullable disable
                            )));
                            __builder3.AddAttribute(105, "SelectedTemplateParticipantRole", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Velranex.Workflow.Models.SelectedTemplateParticipantRole>(
#nullable restore
#line 264 "Pages/StartWorkflow.razor"
                                        templateRole

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(106, "MainParticipantRoleKey", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 265 "Pages/StartWorkflow.razor"
                                      mainParticipantRoleKey

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(107, "UsersDisplayProperties", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Velranex.Core.Shared.User.UserDisplayProperty>>(
#nullable restore
#line 266 "Pages/StartWorkflow.razor"
                                                                         participantDisplayProps

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.CloseComponent();
#nullable restore
#line 267 "Pages/StartWorkflow.razor"
                                }
                            }

#line default
#line hidden
#nullable disable
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(108, "\r\n            ");
                        // The summary step sets no CanGoForward and ends with the start button.
                        __builder2.OpenComponent<global::Velranex.Core.Views.Components.Wizard.WizardStep>(109);
                        __builder2.AddAttribute(110, "Description", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 270 "Pages/StartWorkflow.razor"
                            localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.WizardComponent.StepFourDescription)

#line default
#line hidden
#nullable disable
                        ));
                        __builder2.AddAttribute(111, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<global::MudBlazor.MudText>(112);
                            __builder3.AddAttribute(113, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Align>(
#nullable restore
#line 271 "Pages/StartWorkflow.razor"
                              Align.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(114, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(
#nullable restore
#line 271 "Pages/StartWorkflow.razor"
                                                   Typo.h6

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(115, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
#nullable restore
#line 272 "Pages/StartWorkflow.razor"
                                  __builder4.AddContent(116, localization.GetStringOrDefault(selectedTemplate?.Name, ""));

#line default
#line hidden
#nullable disable
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(117, "\r\n                ");
                            __builder3.OpenComponent<global::MudBlazor.MudText>(118);
                            __builder3.AddAttribute(119, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Align>(
#nullable restore
#line 273 "Pages/StartWorkflow.razor"
                              Align.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(120, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(
#nullable restore
#line 273 "Pages/StartWorkflow.razor"
                                                   Typo.subtitle2

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(121, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
#nullable restore
#line 274 "Pages/StartWorkflow.razor"
                                  __builder4.AddContent(122, localization.GetStringOrDefault(selectedTemplate?.Description, ""));

#line default
#line hidden
#nullable disable
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(123, "\r\n\r\n                ");
                            __builder3.OpenComponent<global::MudBlazor.MudText>(124);
                            __builder3.AddAttribute(125, "Class", "my-2");
                            __builder3.AddAttribute(126, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Align>(
#nullable restore
#line 276 "Pages/StartWorkflow.razor"
                                       Align.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(127, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(
#nullable restore
#line 276 "Pages/StartWorkflow.razor"
                                               Color.Info

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(128, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(
#nullable restore
#line 276 "Pages/StartWorkflow.razor"
                                                            Typo.h6

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(129, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenElement(130, "b");
                                // The count is the number of selected users, matching the one
                                // participant map per user that StartInstance sends. A null list
                                // shows zero.
                                __builder4.AddContent(131, 
#nullable restore
#line 277 "Pages/StartWorkflow.razor"
                                        localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.ProcessesAreStarted, selectedUsers?.Count??0)

#line default
#line hidden
#nullable disable
                                );
                                __builder4.CloseElement();
                            }
                            ));
                            __builder3.CloseComponent();
#nullable restore
#line 280 "Pages/StartWorkflow.razor"
                             // One summary row per template role, showing the key in upper case
                             // and who fills the role.
                             foreach (var item in selectedTemplateParticipantRoles)
                            {

#line default
#line hidden
#nullable disable
                            __builder3.OpenComponent<global::MudBlazor.MudGrid>(132);
                            __builder3.AddAttribute(133, "Justify", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Justify>(
#nullable restore
#line 281 "Pages/StartWorkflow.razor"
                                   Justify.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(134, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::MudBlazor.MudItem>(135);
                                __builder4.AddAttribute(136, "xs", 
#nullable restore
#line 282 "Pages/StartWorkflow.razor"
                                     12

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(137, "sm", 
#nullable restore
#line 282 "Pages/StartWorkflow.razor"
                                               6

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(138, "md", 
#nullable restore
#line 282 "Pages/StartWorkflow.razor"
                                                      4

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(139, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<global::MudBlazor.MudField>(140);
                                    __builder5.AddAttribute(141, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 283 "Pages/StartWorkflow.razor"
                                  localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.RoleLabel)

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(142, "Margin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(
#nullable restore
#line 284 "Pages/StartWorkflow.razor"
                                    Margin.Dense

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(143, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(
#nullable restore
#line 285 "Pages/StartWorkflow.razor"
                                     Variant.Filled

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder5.AddAttribute(144, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
#nullable restore
#line 286 "Pages/StartWorkflow.razor"
                                          // Upper-cases the key, as the step three role picker
                                          // does.
                                          __builder6.AddContent(145, item?.Key.ToUpper());

#line default
#line hidden
#nullable disable
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(146, "\r\n\r\n                        ");
                                __builder4.OpenComponent<global::MudBlazor.MudItem>(147);
                                __builder4.AddAttribute(148, "xs", 
#nullable restore
#line 288 "Pages/StartWorkflow.razor"
                                     12

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(149, "sm", 
#nullable restore
#line 288 "Pages/StartWorkflow.razor"
                                               6

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(150, "md", 
#nullable restore
#line 288 "Pages/StartWorkflow.razor"
                                                      4

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(151, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
#nullable restore
#line 289 "Pages/StartWorkflow.razor"
                                      // The main role shows a count of users instead of a name,
                                      // since each user takes it in a separate instance.
                                      if (item.Key.Equals(mainParticipantRoleKey))
                                    {

#line default
#line hidden
#nullable disable
                                        __builder5.OpenComponent<global::MudBlazor.MudField>(152);
                                        __builder5.AddAttribute(153, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 291 "Pages/StartWorkflow.razor"
                                      localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.UserLabel)

#line default
#line hidden
#nullable disable
                                        ));
                                        __builder5.AddAttribute(154, "Margin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(
#nullable restore
#line 292 "Pages/StartWorkflow.razor"
                                        Margin.Dense

#line default
#line hidden
#nullable disable
                                        ));
                                        __builder5.AddAttribute(155, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(
#nullable restore
#line 293 "Pages/StartWorkflow.razor"
                                         Variant.Filled

#line default
#line hidden
#nullable disable
                                        ));
                                        __builder5.AddAttribute(156, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
#nullable restore
#line 294 "Pages/StartWorkflow.razor"
                                              // The same user count as the heading above, again
                                              // zero for a null list.
                                              __builder6.AddContent(157, localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.UsersCount, selectedUsers?.Count ?? 0));

#line default
#line hidden
#nullable disable
                                        }
                                        ));
                                        __builder5.CloseComponent();
#nullable restore
#line 295 "Pages/StartWorkflow.razor"
                                    }
                                    else
                                    {

#line default
#line hidden
#nullable disable
                                        __builder5.OpenComponent<global::MudBlazor.MudField>(158);
                                        __builder5.AddAttribute(159, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 298 "Pages/StartWorkflow.razor"
                                      localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.UserLabel)

#line default
#line hidden
#nullable disable
                                        ));
                                        __builder5.AddAttribute(160, "Margin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(
#nullable restore
#line 299 "Pages/StartWorkflow.razor"
                                        Margin.Dense

#line default
#line hidden
#nullable disable
                                        ));
                                        __builder5.AddAttribute(161, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(
#nullable restore
#line 300 "Pages/StartWorkflow.razor"
                                         Variant.Filled

#line default
#line hidden
#nullable disable
                                        ));
                                        __builder5.AddAttribute(162, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
#nullable restore
#line 301 "Pages/StartWorkflow.razor"
                                              // Other roles show the picked user's name, and
                                              // nothing when no user was picked.
                                              __builder6.AddContent(163, item?.User?.PersonName);

#line default
#line hidden
#nullable disable
                                        }
                                        ));
                                        __builder5.CloseComponent();
#nullable restore
#line 302 "Pages/StartWorkflow.razor"
                                    }

#line default
#line hidden
#nullable disable
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
#nullable restore
#line 308 "Pages/StartWorkflow.razor"
                            }

#line default
#line hidden
#nullable disable
                            __builder3.OpenComponent<global::MudBlazor.MudGrid>(164);
                            __builder3.AddAttribute(165, "Class", "my-5");
                            __builder3.AddAttribute(166, "Justify", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Justify>(
#nullable restore
#line 310 "Pages/StartWorkflow.razor"
                                               Justify.Center

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(167, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::MudBlazor.MudButton>(168);
                                __builder4.AddAttribute(169, "DisableElevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 311 "Pages/StartWorkflow.razor"
                                                true

#line default
#line hidden
#nullable disable
                                ));
                                __builder4.AddAttribute(170, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(
#nullable restore
#line 312 "Pages/StartWorkflow.razor"
                                 Variant.Filled

#line default
#line hidden
#nullable disable
                                ));
                                __builder4.AddAttribute(171, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(
#nullable restore
#line 313 "Pages/StartWorkflow.razor"
                                           Color.Primary

#line default
#line hidden
#nullable disable
                                ));
                                // The click ignores the mouse data and calls StartInstance.
                                __builder4.AddAttribute(172, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 314 "Pages/StartWorkflow.razor"
                                                           StartInstance

#line default
#line hidden
#nullable disable
                                )));
                                __builder4.AddAttribute(173, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
#nullable restore
#line 316 "Pages/StartWorkflow.razor"
                                      __builder5.AddContent(174, localization.GetString<WorkflowLanguageModel>(x => x.Pages.WorkflowStart.StartWorkflowProcess));

#line default
#line hidden
#nullable disable
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    ));
                    // Stores the rendered Wizard instance so StartInstance and
                    // SelectedTemplateChanged can call Reset on it.
                    __builder.AddComponentReferenceCapture(175, (__value) => {
#nullable restore
#line 192 "Pages/StartWorkflow.razor"
                   wizard = (global::Velranex.Core.Views.Components.Wizard.Wizard)__value;

#line default
#line hidden
#nullable disable
                    }
                    );
                    __builder.CloseComponent();
                }
            }
            else
            {
                {
#nullable restore
#line 9 "Pages/StartWorkflow.razor"
          // Sends the user to ./index, resolved against the app's base address, instead of showing
          // the page.
          navigationManager.NavigateTo("./index");

#line default
#line hidden
#nullable disable
                }
            }
        }
    }
}
