/*
 * Shows a workflow task by reusing WorkflowStepComponent for the shared step details, then adding
 * two read-only fields. The first holds the assignee role in upper case, and the second shows
 * whether the task can be skipped, as localized yes or no text. The task arrives through the Step
 * parameter and is passed on to the inner component cast to WorkflowStepInstance, so both parts
 * read the same object. Field labels and the yes or no values come from the injected localization
 * service on every render.
 */
#pragma warning disable 1591

namespace Velranex.Workflow.Views.Components.Steps
{
    #line hidden
    using System;
    using Microsoft.AspNetCore.Components;
    using Velranex.Workflow.Models.Language;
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
#line 1 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"
using Velranex.Workflow.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"
using Velranex.Workflow.Models.WorkflowElements.Instance;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"

#line default
#line hidden
#nullable disable
    public partial class WorkflowTaskComponent : ClinSysComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// The render order is fixed: step details, then assignee role, then skippable. Step must
        /// be set before rendering, because the inner component and both fields read it directly.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::Velranex.Workflow.Views.Components.Steps.WorkflowStepComponent>(0);
            // The cast matches the inner component's Step parameter type. The inner component then
            // shows the ids and delay from this same task object.
            __builder.AddAttribute(1, "Step", (Velranex.Workflow.Models.WorkflowElements.Instance.WorkflowStepInstance)(
#nullable restore
#line 65 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"
Step

#line default
#line hidden
#nullable disable
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n\r\n");
            // Dense margin and the Filled variant match the Delay field of the inner component, so
            // the three fields line up in style.
            __builder.OpenComponent<global::MudBlazor.MudField>(3);
            __builder.AddAttribute(4, "Margin", global::MudBlazor.Margin.Dense);
            // The label comes from the WorkflowStepComponent section of WorkflowLanguageModel, the
            // section the step components also use for Delay.
            __builder.AddAttribute(5, "Label", 
#nullable restore
#line 68 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"
                     localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.AssigneeRole)

#line default
#line hidden
#nullable disable
            );
            __builder.AddAttribute(6, "Variant", global::MudBlazor.Variant.Filled);
            __builder.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // ToUpper follows the current culture's casing rules, so "reviewer" shows as
                // "REVIEWER". AssigneeRole must not be null, since ToUpper is called on it
                // directly.
                __builder2.AddContent(8, 
#nullable restore
#line 70 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"
                             Step.AssigneeRole.ToUpper()

#line default
#line hidden
#nullable disable
                );
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(9, "\r\n\r\n");
            __builder.OpenComponent<global::MudBlazor.MudField>(10);
            __builder.AddAttribute(11, "Margin", global::MudBlazor.Margin.Dense);
            // The Skippable label is looked up the same way as the assignee label, from the same
            // language model section.
            __builder.AddAttribute(12, "Label", 
#nullable restore
#line 72 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"
                     localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.Skippable)

#line default
#line hidden
#nullable disable
            );
            __builder.AddAttribute(13, "Variant", global::MudBlazor.Variant.Filled);
            __builder.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // When Skippable is true the localized Yes text is shown, and when it is false the
                // No text. The conditional evaluates only one branch, so each render performs a
                // single lookup.
                __builder2.AddContent(15, 
#nullable restore
#line 74 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"
                             Step.Skippable ? localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.Yes) : localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.No)

#line default
#line hidden
#nullable disable
                );
            }
            ));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
#nullable restore
#line 37 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowTaskComponent.razor"
      
    /// <summary>
    /// Typed WorkflowTaskInstance. The value is handed to WorkflowStepComponent and also supplies
    /// AssigneeRole and Skippable for the two fields.
    /// </summary>
    [Parameter]
    public WorkflowTaskInstance Step { get; set; }

#line default
#line hidden
#nullable disable
            #nullable restore
        /// <summary>
        /// Provides the field labels and the yes or no text. Blazor injects it when the component
        /// is created, before any lifecycle method runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private ILocalizationService localization { get; set; }
        #nullable disable
    }
}
#pragma warning restore 1591
