using MudBlazor;
using Velranex.Core.Models.User;
using Velranex.Core.Views.Components.Base;
using Velranex.Workflow.Interfaces;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Core.Interfaces.Services;
using Velranex.Workflow.Models;
using Velranex.Workflow.Models.Language;
using Velranex.Workflow.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Velranex.Workflow.Views.Components.Dialogs;
using Velranex.Core.Interfaces.Plugin;
using Velranex.Core.Views.Plugin;
using Velranex.Core.Views.Plugin.DataGrid;
using Velranex.Core.Models.General.BaseClasses;
using System.Linq;

namespace Velranex.Workflow.Views.Components
{
    /// <summary>
    /// Represents a component for displaying workflow steps.
    /// </summary>
    public class WorkflowSteps : ClinSysComponentBase
    {
        #region Services

        /// <summary>
        /// Gets or sets the popup service.
        /// </summary>
        /// <value>
        /// The popup service.
        /// </value>
        #pragma warning disable CS8618
        [Inject] private Core.Views.ViewLogic.PopupService popupService { get; set; }

        /// <summary>
        /// Gets or sets the work flow instance service.
        /// </summary>
        /// <value>
        /// The work flow instance service.
        /// </value>
        [Inject] private IWorkflowInstanceService workFlowInstanceService { get; set; }

        /// <summary>
        /// Gets or sets the user service.
        /// </summary>
        /// <value>
        /// The user service.
        /// </value>
        [Inject] private IUserService userService { get; set; }

        /// <summary>
        /// Gets or sets the localization service.
        /// </summary>
        /// <value>
        /// The localization service.
        /// </value>
        [Inject] private ILocalizationService localization { get; set; }
        #pragma warning restore CS8618
        #endregion

        #region Parameters

        /// <summary>
        /// Gets or sets the force advance action.
        /// </summary>
        [Parameter] public EventCallback<WorkflowInstanceElementId> ForceAdvanceAction { get; set; }

        /// <summary>
        /// Gets or sets the ReExecuteStep action.
        /// </summary>
        [Parameter] public EventCallback<WorkflowInstanceElementId> ReExecuteStepAction { get; set; }

        /// <summary>
        /// Gets or sets the ExecuteStepNow action.
        /// </summary>
        [Parameter] public EventCallback<WorkflowInstanceElementId> ExecuteStepNowAction { get; set; }

        /// <summary>
        /// Gets or sets on success execute action.
        /// </summary>
        [Parameter] public EventCallback OnSuccessExecuteAction { get; set; }

        /// <summary>
        /// Gets or sets the entry identifier.
        /// </summary>
        /// <value>
        /// The entry identifier.
        /// </value>
        [Parameter, EditorRequired] public int EntryId { get; set; }

        /// <summary>
        /// Gets or sets the workflow status.
        /// </summary>
        /// <value>
        /// The workflow status.
        /// </value>
        [Parameter, EditorRequired] public WorkflowStatus WorkflowStatus { get; set; }

        /// <summary>
        /// Gets or sets the total step weight.
        /// </summary>
        /// <value>
        /// The total step weight.
        /// </value>
        [Parameter] public int TotalStepWeight { get; set; }

        /// <summary>
        /// Gets or sets the total executed step weight.
        /// </summary>
        /// <value>
        /// The total executed step weight.
        /// </value>
        [Parameter] public int TotalExecutedStepWeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WorkflowSteps" /> is read only.
        /// </summary>
        /// <value>
        ///   <c>true</c> if read only; otherwise, <c>false</c>.
        /// </value>
        [Parameter] public bool ReadOnly { get; set; } = false;

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        [Parameter] public WorkflowInstanceHeader Header { get; set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        [Parameter] public Color Color { get; set; }

        /// <summary>
        /// Gets or sets whether the forceAdvanceAction is enabled or disabled.
        /// </summary>
        /// <value>
        /// true or false.
        /// </value>
        [Parameter] public bool ForceAdvanceActionEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the ReExecuteStepAction is enabled or disabled.
        /// </summary>
        /// <value>
        /// true or false.
        /// </value>
        [Parameter] public bool ReExecuteStepActionEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the ExecuteStepActionNow is enabled or disabled.
        /// </summary>
        /// <value>
        /// true or false.
        /// </value>
        [Parameter] public bool ExecuteStepNowActionEnabled { get; set; } = true;

        /// <summary>
        /// Plugins for the view model.
        /// </summary>
        [CascadingParameter]
        public IReadOnlyList<IModelPlugin<WorkflowElementInstance>>? ModelPlugins { get; set; }
        #endregion
        #pragma warning disable CS8618
        #region Fields

        /// <summary>
        /// The own roles
        /// </summary>
        private List<string> ownRoles = new();

        /// <summary>
        /// The process value
        /// </summary>
        private double processValue;

        /// <summary>
        /// The workflow instance
        /// </summary>
        private WorkflowInstance workflowInstance;

        /// <summary>
        /// The elements
        /// </summary>
        private Dictionary<int, WorkflowElementInstance> elements;

        /// <summary>
        /// The participants
        /// </summary>
        private Dictionary<string, int> participants;

        /// <summary>
        /// The actionPlugins.
        /// </summary>
        private IReadOnlyList<UIDataGridActionPluginBase<WorkflowElementInstance>> actionPlugins = new List<UIDataGridActionPluginBase<WorkflowElementInstance>>();

        /// <summary>
        /// The element status icon pairs.
        /// </summary>
        private readonly Dictionary<WorkflowElementStatus, string> elementStatusIconPairs = new()
        {
            { WorkflowElementStatus.Queued, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13H5v-2h14v2z\"/>" },
            { WorkflowElementStatus.Failed, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-6h2v6zm0-8h-2V7h2v2z\"/>" },
            { WorkflowElementStatus.Running, "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M11.99,2C6.47,2,2,6.48,2,12s4.47,10,9.99,10C17.52,22,22,17.52,22,12S17.52,2,11.99,2z M15.29,16.71L11,12.41V7h2v4.59 l3.71,3.71L15.29,16.71z\"/></g>" },
            { WorkflowElementStatus.Created, "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,12c0,5.52-4.48,10-10,10S2,17.52,2,12c0-2.76,1.12-5.26,2.93-7.07L12,12V2C17.52,2,22,6.48,22,12z\"/>" },
            { WorkflowElementStatus.Completed, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>" }
        };

        /// <summary>
        /// The element status icon pairs for the color.
        /// </summary>
        private readonly Dictionary<WorkflowElementStatus, Color> elementStatusIconColorPairs = new()
        {
            { WorkflowElementStatus.Queued, Color.Default },
            { WorkflowElementStatus.Failed, Color.Error },
            { WorkflowElementStatus.Running, Color.Warning },
            { WorkflowElementStatus.Created, Color.Info },
            { WorkflowElementStatus.Completed, Color.Success }
        };

        /// <summary>
        /// The icon of the view step button.
        /// </summary>
        private const string ViewStepIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4.5C7 4.5 2.73 7.61 1 12c1.73 4.39 6 7.5 11 7.5s9.27-3.11 11-7.5c-1.73-4.39-6-7.5-11-7.5zM12 17c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z\"/>";

        /// <summary>
        /// The icon of the force advance button.
        /// </summary>
        private const string ForceAdvanceIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 12l-4-4h8l-4 4z\"/>";

        /// <summary>
        /// The icon of the re-execute step button.
        /// </summary>
        private const string ReExecuteStepIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 6v3l4-4-4-4v3c-4.42 0-8 3.58-8 8 0 1.57.46 3.03 1.24 4.26L6.7 14.8c-.45-.83-.7-1.79-.7-2.8 0-3.31 2.69-6 6-6zm6.76 1.74L17.3 9.2c.44.84.7 1.79.7 2.8 0 3.31-2.69 6-6 6v-3l-4 4 4 4v-3c4.42 0 8-3.58 8-8 0-1.57-.46-3.03-1.24-4.26z\"/>";

        /// <summary>
        /// The icon of the execute now button.
        /// </summary>
        private const string ExecuteNowIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><rect height=\"2\" width=\"6\" x=\"9\" y=\"1\"/><path d=\"M13,8v2.17l6.98,6.98C20.63,15.91,21,14.5,21,13c0-2.12-0.74-4.07-1.97-5.61l1.42-1.42c-0.43-0.51-0.9-0.99-1.41-1.41 l-1.42,1.42C16.07,4.74,14.12,4,12,4c-1.5,0-2.91,0.37-4.15,1.02L10.83,8H13z\"/><path d=\"M2.81,2.81L1.39,4.22l3.4,3.4C3.67,9.12,3,10.98,3,13c0,4.97,4.02,9,9,9c2.02,0,3.88-0.67,5.38-1.79l2.4,2.4l1.41-1.41 L2.81,2.81z\"/></g></g>";
        #endregion
        #pragma warning restore CS8618
        #region Rendering

        /// <summary>
        /// Renders the progress and the table of the workflow steps.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudStack>(0);
            builder.AddAttribute(1, "Class", "pa-3");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
            {
                stack.OpenComponent<MudText>(3);
                stack.AddAttribute(4, "Align", Align.Center);
                stack.AddAttribute(5, "Color", Color);
                stack.AddAttribute(6, "Typo", Typo.h4);
                stack.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenElement(8, "b");
                    // The percentage is formatted with no decimals, so for example 37.5 is shown
                    // rounded to a whole number.
                    text.AddContent(9, string.Format("{0:0}", processValue) + "%");
                    text.CloseElement();
                }));
                stack.CloseComponent();

                stack.OpenComponent<MudProgressLinear>(11);
                stack.AddAttribute(12, "Color", Color);
                stack.AddAttribute(13, "Rounded", true);
                stack.AddAttribute(14, "Size", Size.Large);
                stack.AddAttribute(15, "Value", processValue);
                stack.CloseComponent();

                stack.OpenComponent<MudTable<KeyValuePair<int, WorkflowElementInstance>>>(17);
                stack.AddAttribute(18, "Dense", true);
                stack.AddAttribute(19, "Elevation", 0);
                stack.AddAttribute(20, "Hover", true);
                stack.AddAttribute(21, "Items", elements);
                stack.AddAttribute(22, "Striped", false);
                stack.AddAttribute(23, "Breakpoint", Breakpoint.Sm);
                stack.AddAttribute(24, "HeaderContent", (RenderFragment)BuildHeader);
                // Sequence 52 follows the header's range. The header cells use 25 through 50, two
                // numbers each.
                stack.AddAttribute(52, "RowTemplate", (RenderFragment<KeyValuePair<int, WorkflowElementInstance>>)(context => row => BuildRow(row, context)));
                stack.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the header of the steps table.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        private void BuildHeader(RenderTreeBuilder builder)
        {
            AddHeaderCell(builder, 25, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Step));
            AddHeaderCell(builder, 29, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Ended));
            AddHeaderCell(builder, 33, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Type));
            AddHeaderCell(builder, 37, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Description));
            AddHeaderCell(builder, 41, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Assignee));
            AddHeaderCell(builder, 45, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Status));
            AddHeaderCell(builder, 49, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Operations));
        }

        /// <summary>
        /// Renders one row of the steps table.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        /// <param name="context">The step of the row.</param>
        private void BuildRow(RenderTreeBuilder builder, KeyValuePair<int, WorkflowElementInstance> context)
        {
            // Each cell takes three sequence numbers (sequence, +1, +2), so the cell starts are
            // spaced five apart. Numbers must stay fixed per code position for Blazor's diffing to
            // match rows.
            AddCell(builder, 53, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Step),
                cell => cell.AddContent(0, context.Key));

            AddCell(builder, 58, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Ended),
                cell => cell.AddContent(0, DateTimeToString(elements[context.Key].EndedAt)));

            AddCell(builder, 63, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Type),
                cell => cell.AddContent(0, localization.GetEnumAsString<WorkflowLanguageModel, StepInstanceTypes>(Enum.Parse<StepInstanceTypes>(elements[context.Key].Type ?? string.Empty))));

            AddCell(builder, 68, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Description), cell =>
            {
                cell.OpenElement(0, "b");
                cell.AddContent(1, GetTaskTitle(elements[context.Key]));
                cell.CloseElement();
            });

            AddCell(builder, 74, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Assignee),
                cell => cell.AddContent(0, AssigneeRole(elements[context.Key])));

            AddCell(builder, 79, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Status), cell =>
            {
                var status = elements[context.Key].Status;

                cell.OpenComponent<MudIcon>(0);
                cell.AddAttribute(1, "Size", Size.Small);
                // Both status maps need an entry for every status that appears. Otherwise the
                // lookup throws KeyNotFoundException while the row renders.
                cell.AddAttribute(2, "Color", elementStatusIconColorPairs[status]);
                cell.AddAttribute(3, "Icon", elementStatusIconPairs[status]);
                cell.AddAttribute(4, "Title", localization.GetEnumAsString<WorkflowLanguageModel, WorkflowElementStatus>(status));
                cell.CloseComponent();
            });

            AddCell(builder, 88, localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums.Operations),
                cell => BuildOperations(cell, context));
        }

        /// <summary>
        /// Renders the operations of one step.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        /// <param name="context">The step of the row.</param>
        private void BuildOperations(RenderTreeBuilder builder, KeyValuePair<int, WorkflowElementInstance> context)
        {
            // Passing null leaves Disabled unset. Viewing a step is therefore offered in every
            // workflow state and also when ReadOnly is set.
            AddIconButton(builder, 0, ViewStepIcon,
                localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColums​Operations.ViewStep),
                null, () => ViewStep(elements[context.Key]));

            // In read-only mode only the view button is shown. Step actions and plugin actions are
            // skipped.
            if (ReadOnly)
            {
                return;
            }

            var element = elements[context.Key];
            // The action buttons are still rendered for a workflow that is not Active, but they
            // are disabled.
            var disabled = WorkflowStatus != WorkflowStatus.Active;

            // A Failed or Created step qualifies only when it has an ElementId, which the
            // operations send.
            if ((element.Status == WorkflowElementStatus.Failed || element.Status == WorkflowElementStatus.Created) && element.ElementId.HasValue)
            {
                if (ForceAdvanceActionEnabled)
                {
                    AddIconButton(builder, 10, ForceAdvanceIcon,
                        localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColumsOperations.ForceAdvance),
                        disabled, () => ForceAdvance(elements[context.Key].ElementId!.Value));
                }

                if (ReExecuteStepActionEnabled)
                {
                    AddIconButton(builder, 20, ReExecuteStepIcon,
                        localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColumsOperations.ReExecuteStep),
                        disabled, () => ReExecuteStep(elements[context.Key].ElementId!.Value));
                }
            }

            if (element.Status == WorkflowElementStatus.Queued)
            {
                if (element.ElementId.HasValue && ExecuteStepNowActionEnabled)
                {
                    // Executing now is offered only for a queued step that has an ElementId, and
                    // only when the parent enables it.
                    AddIconButton(builder, 30, ExecuteNowIcon,
                        localization.GetString<WorkflowLanguageModel>(x => x.Pages.TableColumsOperations.ExecuteNowStep),
                        disabled, () => ExecuteNowStep(elements[context.Key].ElementId!.Value));
                }
            }

            // The plugin instances are shared by every row. AfterRun and Data are reassigned right
            // before each row renders, so each renderer sees the current values.
            foreach (var plugin in actionPlugins)
            {
                plugin.AfterRun = OnSuccessExecuteAction;

                // Only the first matching data shape is filled. A plugin matching none of them
                // gets only AfterRun.
                if (plugin is UIDataGridActionPluginBase<WorkflowElementInstance, Dictionary<int, WorkflowElementInstance>> elementsPlugin)
                {
                    elementsPlugin.Data = elements;
                }
                else if (workflowInstance != null && plugin is UIDataGridActionPluginBase<WorkflowElementInstance, KeyValuePair<WorkflowInstance, List<string>>> instancePlugin)
                {
                    // The instance is paired with the current user's role keys taken from its
                    // participants.
                    instancePlugin.Data = new KeyValuePair<WorkflowInstance, List<string>>(workflowInstance, ownRoles);
                }
                else if (plugin is UIDataGridActionPluginBase<WorkflowElementInstance, Dictionary<string, int>> participantsPlugin)
                {
                    participantsPlugin.Data = participants;
                }

                builder.AddContent(40, plugin.GridActionRenderer.Invoke(context.Value));
            }
        }

        /// <summary>
        /// Adds a header cell.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        /// <param name="sequence">The sequence number.</param>
        /// <param name="text">The header text.</param>
        private static void AddHeaderCell(RenderTreeBuilder builder, int sequence, string text)
        {
            // The header cell uses two sequence numbers, sequence and sequence + 1.
            builder.OpenComponent<MudTh>(sequence);
            builder.AddAttribute(sequence + 1, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, text)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds a table cell.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        /// <param name="sequence">The sequence number.</param>
        /// <param name="dataLabel">The data label.</param>
        /// <param name="childContent">The content of the cell.</param>
        private static void AddCell(RenderTreeBuilder builder, int sequence, string dataLabel, RenderFragment childContent)
        {
            builder.OpenComponent<MudTd>(sequence);
            builder.AddAttribute(sequence + 1, "DataLabel", dataLabel);
            builder.AddAttribute(sequence + 2, "ChildContent", childContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds an icon button.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        /// <param name="sequence">The sequence number.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="title">The title.</param>
        /// <param name="disabled">Whether the button is disabled, or null to leave it unset.</param>
        /// <param name="onClick">The click handler.</param>
        private void AddIconButton(RenderTreeBuilder builder, int sequence, string icon, string title, bool? disabled, Func<Task> onClick)
        {
            builder.OpenComponent<MudIconButton>(sequence);
            builder.AddAttribute(sequence + 1, "Class", "mr-2");
            // Disabled is added only when given, so the conditional slot sequence + 2 is left
            // unused when it is null. The later attributes keep their numbers.
            if (disabled.HasValue)
            {
                builder.AddAttribute(sequence + 2, "Disabled", disabled.Value);
            }
            builder.AddAttribute(sequence + 3, "Icon", icon);
            builder.AddAttribute(sequence + 4, "Size", Size.Small);
            builder.AddAttribute(sequence + 5, "Title", title);
            builder.AddAttribute(sequence + 6, "Variant", Variant.Outlined);
            // The callback is bound to this component, so Blazor re-renders it after the click
            // handler completes.
            builder.AddAttribute(sequence + 7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.CloseComponent();
        }
        #endregion

        #region Inherited methods

        /// <summary>
        /// Method invoked when the component is ready to start, having received its
        /// initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and
        /// want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns>A <see cref="T:System.Threading.Tasks.Task" /> representing any asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // Progress is executed weight over total weight, as a percentage. For example, 3 of 4
            // gives 75. When both weights are 0, the division yields NaN, and the next line turns
            // that into 0.
            var processValue = ((double)TotalExecutedStepWeight / TotalStepWeight) * 100;
            this.processValue = double.IsNaN(processValue) ? 0 : processValue;
            this.actionPlugins = UIPluginContainer.QueryUIPlugin<WorkflowElementInstance, UIDataGridActionPluginBase<WorkflowElementInstance>>()
                ?? new List<UIDataGridActionPluginBase<WorkflowElementInstance>>();
            // Renders once so the percentage and progress bar show before the awaited instance
            // load below finishes.
            StateHasChanged();

            await GetWorkflowInstance();
        }

        /// <summary>
        /// Gets the workflow instances.
        /// </summary>
        /// <returns></returns>
        private async Task GetWorkflowInstance()
        {
            // Passing true asks GetById for the instance with its elements. The result may be null.
            workflowInstance = await workFlowInstanceService.GetById(EntryId, true);

            var user = await userService.GetOwnUser();

            var ownUserId = user?.EntryId;

            // ownRoles holds the participant role keys whose user id equals the current user's id.
            // With no instance, or no matching roles, the list is empty.
            if (this.workflowInstance != null)
            {
                this.ownRoles = workflowInstance
                    .Participants
                    .Where(x => x.Value == ownUserId!)
                    .Select(x => x.Key)
                    .ToList();
            }
            else
            {
                this.ownRoles = new List<string>();
            }


            // A missing instance falls back to empty collections, so the table renders with no
            // rows and no action is offered.
            this.elements = this.workflowInstance?.Elements ?? new Dictionary<int, WorkflowElementInstance>();
            this.participants = this.workflowInstance?.Participants ?? new Dictionary<string, int>();

            // Model plugins add their data to the element objects themselves, before the table
            // uses them. The list passed here holds those same element objects.
            if (this.ModelPlugins != null)
            {
                foreach (var current in this.ModelPlugins)
                {
                    await current.AddPluginDataToModel(this.elements.Values.ToList());
                }
            }
        }
        #endregion

        #region HandleActions

        /// <summary>
        /// Formats a DateTimeOffset? to a string.
        /// </summary>
        /// <param name="dateTimeOffset"></param>
        /// <returns>Formatted string or String.Empty if null.</returns>
        private string DateTimeToString(DateTimeOffset? dateTimeOffset)
        {
            if (!dateTimeOffset.HasValue)
            {
                return string.Empty;
            }

            // The time is shown in the local time of the running process and formatted with its
            // current culture. A step that has not ended shows an empty cell.
            return dateTimeOffset.Value.LocalDateTime.ToString();
        }

        /// <summary>
        /// Forces the advance.
        /// </summary>
        /// <param name="elementId">The element identifier.</param>
        private async Task ForceAdvance(int elementId)
        {
            // The parent receives both the instance id (EntryId) and the element id, and it
            // performs the force advance.
            var instanceElement = new WorkflowInstanceElementId()
            {
                ElementId = elementId,
                InstanceId = EntryId
            };

            await this.ForceAdvanceAction.InvokeAsync(instanceElement);
        }

        /// <summary>
        /// Re-executes the step.
        /// </summary>
        /// <param name="elementId">The element identifier.</param>
        private async Task ReExecuteStep(int elementId)
        {
            // The parent receives both the instance id (EntryId) and the element id, and it
            // performs the re-run.
            var instanceElement = new WorkflowInstanceElementId()
            {
                ElementId = elementId,
                InstanceId = EntryId
            };

            await this.ReExecuteStepAction.InvokeAsync(instanceElement);
        }

        /// <summary>
        /// Executes the step now.
        /// </summary>
        /// <param name="elementId">The element identifier.</param>
        private async Task ExecuteNowStep(int elementId)
        {
            // The parent receives both the instance id (EntryId) and the element id, and it starts
            // the step immediately.
            var instanceElement = new WorkflowInstanceElementId()
            {
                ElementId = elementId,
                InstanceId = EntryId
            };

            await this.ExecuteStepNowAction.InvokeAsync(instanceElement);
        }

        /// <summary>
        /// Views the step.
        /// </summary>
        /// <param name="step">The step.</param>
        private async Task ViewStep(Object step)
        {
            string headerText = string.Empty;

            if (step is WorkflowElementInstance workflowElementInstance)
            {
                // This uses the same Type parsing rule as the table's type column. A Type that is
                // not a StepInstanceTypes name throws here as well.
                headerText = this.localization.GetEnumAsString<WorkflowLanguageModel, StepInstanceTypes>(Enum.Parse<StepInstanceTypes>(workflowElementInstance.Type ?? string.Empty) );
            }

            // The step dialog is always opened read-only, whatever the component's ReadOnly
            // setting.
            var parameters = new Dictionary<string, object>
            {
                {"Step", step},
                {"ReadOnly", true},
                {"HeaderText", headerText}
            };

            await this.popupService.ShowDialog<WorkflowStepDialog>(parameters: parameters);
        }

        /// <summary>
        /// Assignees the role.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <returns></returns>
        private string AssigneeRole(Object step)
        {
            // Only task instances have an assignee role. Every other step type shows an empty
            // assignee.
            if (step is WorkflowTaskInstance workflowTaskInstance)
            {
                // Participants are keyed by role. When no role matches, FirstOrDefault returns a
                // default pair whose Value is null, which yields an empty name.
                return Header.Participants.Where(x => x.Key == workflowTaskInstance.AssigneeRole).FirstOrDefault().Value?.PersonName ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the task title.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <returns></returns>
        private string GetTaskTitle(Object step)
        {
            // Only manual tasks carry a title. Every other step type shows an empty description.
            if (!(step is ManualTaskInstance))
            {
                return string.Empty;
            }

            return ((ManualTaskInstance)step).Task;
        }

        #endregion

    }
}
