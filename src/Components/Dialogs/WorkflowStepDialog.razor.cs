/*
 * Shows one workflow step instance inside a MudBlazor dialog. The caller supplies HeaderText and
 * an untyped Step. The body tests Step against each known step instance type in turn and renders
 * the matching step component, handing it the same object as that component's typed Step
 * parameter. The title area shows HeaderText through ContentHeader, the body is a scrollable
 * container, and the actions area holds a single localized cancel button. OnInitialized sets the
 * dialog options so that neither Escape nor a backdrop click closes the dialog, which leaves the
 * Cancel button to call Cancel on the cascaded dialog instance.
 */
#pragma warning disable 1591

namespace Velranex.Workflow.Views.Components.Dialogs
{
    #line hidden
    using System;
    using Microsoft.AspNetCore.Components;
#nullable restore
#line 1 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using System.Net.Http;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using System.Net.Http.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using Microsoft.AspNetCore.Components.Forms;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using Microsoft.AspNetCore.Components.Routing;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using Microsoft.AspNetCore.Components.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using static Microsoft.AspNetCore.Components.Web.RenderMode;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using Microsoft.AspNetCore.Components.Web.Virtualization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using Microsoft.JSInterop;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using MudBlazor;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using MudBlazor.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using Velranex.Core.Views.Components.Base;

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"
using Velranex.Core.Interfaces.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
using Velranex.Core.Models.Language;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
using Velranex.Workflow.Models.WorkflowElements.Instance;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
using Velranex.Workflow.Views.Components.Steps;

#line default
#line hidden
#nullable disable
    public partial class WorkflowStepDialog : ClinSysComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds a single MudDialog and fills three of its slots, TitleContent, DialogContent and
        /// DialogActions, each as a RenderFragment lambda that writes into its own nested builder.
        /// The integer on each Open or Add call is a Blazor sequence number that the diffing
        /// algorithm uses to match frames between renders. Each number must stay constant for its
        /// position in this method, so a new branch needs new numbers rather than reused ones.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::MudBlazor.MudDialog>(0);
            // The lambda runs when MudDialog renders its title slot, not when this method runs, so
            // it reads HeaderText at that moment.
            __builder.AddAttribute(1, "TitleContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Velranex.Core.Views.Components.General.ContentHeader>(2);
                // HeaderText defaults to the empty string, so a caller that omits it gets an empty
                // header rather than a null one.
                __builder2.AddAttribute(3, "HeaderText", 
#nullable restore
#line 31 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                                         HeaderText

#line default
#line hidden
#nullable disable
                );
                __builder2.CloseComponent();
            }
            ));
            // The dialog body. No branch has an else or fallback, so a Step that is null or
            // matches none of the listed types leaves the container empty.
            __builder.AddAttribute(4, "DialogContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::MudBlazor.MudContainer>(5);
                // ExtraLarge is the container's own width limit. The dialog's width is set
                // separately, through the options applied in OnInitialized.
                __builder2.AddAttribute(6, "MaxWidth", global::MudBlazor.MaxWidth.ExtraLarge);
                // Caps the body at 80% of the viewport height, so long step views scroll inside
                // the dialog instead of stretching it. With overflow-y set to scroll, a vertical
                // scrollbar is shown even when the content is short.
                __builder2.AddAttribute(7, "Style", "max-height: 80vh; overflow-y: scroll");
                __builder2.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
#nullable restore
#line 33 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                     // Each branch is a separate if, not an else-if chain, so every test runs on
                     // every render. A Step whose runtime type satisfies more than one test, for
                     // example through inheritance, renders each matching component in the order
                     // listed. The pattern variable supplies the typed reference for the child.
                     if (Step is NotificationStepInstance notificationStep)
                    {

#line default
#line hidden
#nullable disable
                        // NotificationStepComponent takes sequence numbers 9 and 10. The number
                        // pairs continue upward through the branches that follow.
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.NotificationStepComponent>(9);
                        // The cast restates the pattern variable's type so it matches the type the
                        // child's Step parameter is bound to.
                        __builder3.AddAttribute(10, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.NotificationStepInstance)(
#nullable restore
#line 35 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                                       notificationStep

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 36 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                    }

#line default
#line hidden
#nullable disable
#nullable restore
#line 37 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                      
                        // If either notification type derives from the other, an instance of the
                        // derived type passes both this test and the previous one, and both
                        // components render one after the other.
                        if (Step is NotificationTemplateStepInstance notificationTemplateStep)
                        {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.NotificationTemplateStepComponent>(11);
                        __builder3.AddAttribute(12, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.NotificationTemplateStepInstance)(
#nullable restore
#line 39 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                                                  notificationTemplateStep

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 40 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 41 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                      

                        // Badge tasks go to BadgeTaskComponent using pair 13 and 14. A new step
                        // type added anywhere in this list needs an unused pair.
                        if (Step is BadgeTaskInstance badgeTask)
                        {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.BadgeTaskComponent>(13);
                        __builder3.AddAttribute(14, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.BadgeTaskInstance)(
#nullable restore
#line 44 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                           badgeTask

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 45 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                        }
                      

#line default
#line hidden
#nullable disable
#nullable restore
#line 46 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                       // Diary tasks render through DiaryTaskComponent. As in every branch, the
                       // test runs whether or not an earlier branch matched.
                       if (Step is DiaryTaskInstance diaryTask)
                        {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.DiaryTaskComponent>(15);
                        __builder3.AddAttribute(16, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.DiaryTaskInstance)(
#nullable restore
#line 48 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                          diaryTask

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 49 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 50 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                      

                        // Manual tasks render through ManualTaskComponent with the matched
                        // instance as its Step.
                        if (Step is ManualTaskInstance manualTask)
                        {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.ManualTaskComponent>(17);
                        __builder3.AddAttribute(18, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.ManualTaskInstance)(
#nullable restore
#line 52 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                           manualTask

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 53 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 54 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                        

                        // Fill-form tasks render through FillFormTaskComponent with the matched
                        // instance as its Step.
                        if (Step is FillFormTaskInstance fillFormTask)
                        {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.FillFormTaskComponent>(19);
                        __builder3.AddAttribute(20, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.FillFormTaskInstance)(
#nullable restore
#line 56 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                            fillFormTask

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 57 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                        }
                       

#line default
#line hidden
#nullable disable
#nullable restore
#line 58 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                      
                        // Sub-workflow tasks render through SubWorkflowTaskComponent with the
                        // matched instance as its Step.
                        if (Step is SubWorkflowTaskInstance subWorkflowTask)
                        {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.SubWorkflowTaskComponent>(21);
                        __builder3.AddAttribute(22, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.SubWorkflowTaskInstance)(
#nullable restore
#line 60 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                              subWorkflowTask

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 61 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                        }
                      

#line default
#line hidden
#nullable disable
#nullable restore
#line 62 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                       // Evaluate-form tasks render through EvaluateFormTaskComponent with the
                       // matched instance as its Step.
                       if (Step is EvaluateFormTaskInstance evaluateFormTask)
                        {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.EvaluateFormTaskComponent>(23);
                        __builder3.AddAttribute(24, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.EvaluateFormTaskInstance)(
#nullable restore
#line 64 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                                evaluateFormTask

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 65 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 66 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                      


                        // A timing step is shown through TimingStepComponent, which reads its
                        // previous and next ids from the WorkflowStepInstance base.
                        if (Step is TimingStepInstance timingStep)
                        {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.TimingStepComponent>(25);
                        __builder3.AddAttribute(26, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.TimingStepInstance)(
#nullable restore
#line 70 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                         timingStep

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 71 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                        }
                      

#line default
#line hidden
#nullable disable
#nullable restore
#line 72 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                     // Create-user-relationship steps render through
                     // CreateUserRelationshipStepComponent with pair 27 and 28.
                     if (Step is CreateUserRelationshipStepInstance createUserRelationshipStep)
                    {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.CreateUserRelationshipStepComponent>(27);
                        __builder3.AddAttribute(28, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.CreateUserRelationshipStepInstance)(
#nullable restore
#line 74 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                                               createUserRelationshipStep

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 75 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                    }
                    // The last type test, using pair 29 and 30. A step type with no branch in this
                    // list produces an empty body, so adding a new instance type means adding a
                    // branch here as well.
                    if (Step is RemoveUserRelationshipStepInstance removeUserRelationshipStep)
                    {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.RemoveUserRelationshipStepComponent>(29);
                        __builder3.AddAttribute(30, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.RemoveUserRelationshipStepInstance)(
#nullable restore
#line 78 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                                                                       removeUserRelationshipStep

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 79 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                    }

#line default
#line hidden
#nullable disable
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            // The actions slot holds only the cancel button. Closing the dialog through this
            // button therefore always reports a cancellation to the code that opened it.
            __builder.AddAttribute(31, "DialogActions", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::MudBlazor.MudButton>(32);
                // A Filled variant with elevation disabled gives a flat, solid button.
                __builder2.AddAttribute(33, "DisableElevation", true);
                __builder2.AddAttribute(34, "Variant", global::MudBlazor.Variant.Filled);
                // EventCallback.Factory.Create with this component as receiver wraps the
                // parameterless Cancel as the click handler. Blazor re-renders the receiver after
                // the handler completes.
                __builder2.AddAttribute(35, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(
#nullable restore
#line 84 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                          Cancel

#line default
#line hidden
#nullable disable
                )));
                __builder2.AddAttribute(36, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // The button text is looked up on every render through the localization
                    // service, using the selector on CoreLanguageModel, so it follows whatever
                    // language the service returns at that moment.
                    __builder3.AddContent(37, 
#nullable restore
#line 86 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
                localizationService.GetString<CoreLanguageModel>(x => x.General.Cancel)

#line default
#line hidden
#nullable disable
                    );
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
#nullable restore
#line 8 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Dialogs\WorkflowStepDialog.razor"
      
    /// <summary>
    /// When the dialog host shows this component, it supplies the dialog instance as a cascading
    /// value. Outside a host, the instance created here stays in place, and OnInitialized and
    /// Cancel act on that default instead.
    /// </summary>
    [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
    /// <summary>
    /// Passed to ContentHeader in the title slot.
    /// </summary>
    [Parameter] public string HeaderText { get; set; } = string.Empty;

    [Parameter] public bool ReadOnly { get; set; }

    /// <summary>
    /// Declared as object so that any step instance type can be passed in. The body narrows it with
    /// the type tests above.
    /// </summary>
    [Parameter] public object Step { get; set; }

    /// <summary>
    /// Runs once, before the first render, so the options are already applied when the dialog first
    /// appears.
    /// </summary>
    protected override void OnInitialized()
    {
        // With CloseOnEscapeKey and BackdropClick both false, Escape and clicks outside the dialog
        // do not close it. The dialog is placed at the top centre with a Small maximum width.
        MudDialog.SetOptions(new() { CloseOnEscapeKey = false, Position = DialogPosition.TopCenter, BackdropClick = false, MaxWidth = MaxWidth.Small });
    }

    /// <summary>
    /// Cancel on the dialog instance closes the dialog and completes its result as canceled for
    /// whoever awaits it.
    /// </summary>
    private void Cancel() => MudDialog.Cancel();

#line default
#line hidden
#nullable disable
            #nullable restore
        /// <summary>
        /// Supplies the Cancel button label. Blazor injects it when the component is created,
        /// before any lifecycle method runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private ILocalizationService localizationService { get; set; }
        #nullable disable
    }
}
#pragma warning restore 1591
