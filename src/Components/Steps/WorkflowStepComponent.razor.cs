/*
 * Shows a generic workflow step as a centred row of three avatars, holding the previous id, the
 * current ElementId and the next id, with a read-only field for the step's optional delay
 * underneath. WorkflowTaskComponent embeds it as the top part of a task view, passing its task
 * instance in as a WorkflowStepInstance. Every value is read from Step on each render. The Delay
 * label comes from the injected localization service. The layout matches TimingStepComponent
 * element for element; only the parameter type differs.
 */
#pragma warning disable 1591

namespace Velranex.Workflow.Views.Components.Steps
{
    #line hidden
    using Microsoft.AspNetCore.Components;
    using Velranex.Workflow.Models.Language;
    using Velranex.Workflow.Models.WorkflowElements.Instance;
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
#line 1 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowStepComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowStepComponent.razor"
using Velranex.Workflow.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowStepComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowStepComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowStepComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowStepComponent.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowStepComponent.razor"

#line default
#line hidden
#nullable disable
    public partial class WorkflowStepComponent : ClinSysComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Renders the avatar row first and the delay field second. Step must be non-null, because
        /// all four values are read from it directly.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The mb-5 class puts space below the avatar row. Row, centred Justify and AlignItems,
            // and Spacing 2 lay the three avatars side by side in the middle with a gap between
            // them.
            __builder.OpenComponent<global::MudBlazor.MudStack>(0);
            __builder.AddAttribute(1, "Class", "mb-5");
            // The casts to nullable enum types match the types of the MudStack parameters these
            // values are bound to.
            __builder.AddAttribute(2, "Justify", (global::MudBlazor.Justify?)global::MudBlazor.Justify.Center);
            __builder.AddAttribute(3, "AlignItems", (global::MudBlazor.AlignItems?)global::MudBlazor.AlignItems.Center);
            __builder.AddAttribute(4, "Row", true);
            __builder.AddAttribute(5, "Spacing", 2);
            __builder.AddAttribute(6, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The previous-step avatar is Medium and default-coloured, so it stays visually
                // secondary to the current step.
                __builder2.OpenComponent<global::MudBlazor.MudAvatar>(7);
                __builder2.AddAttribute(8, "Size", global::MudBlazor.Size.Medium);
                __builder2.AddAttribute(9, "Color", global::MudBlazor.Color.Default);
                __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // PreviousId is written as content, so it appears as the text AddContent
                    // produces for its type.
                    __builder3.AddContent(11, Step.PreviousId);
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(12, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudAvatar>(13);
                // The middle avatar is Large and uses the Info colour, which marks it as the step
                // being viewed.
                __builder2.AddAttribute(14, "Size", global::MudBlazor.Size.Large);
                __builder2.AddAttribute(15, "Color", global::MudBlazor.Color.Info);
                __builder2.AddAttribute(16, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // ElementId comes from the WorkflowElementInstance base.
                    __builder3.AddContent(17, Step.ElementId);
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(18, "\r\n\r\n    ");
                // The next-step avatar mirrors the previous one in size and colour, so the row
                // stays symmetric.
                __builder2.OpenComponent<global::MudBlazor.MudAvatar>(19);
                __builder2.AddAttribute(20, "Size", global::MudBlazor.Size.Medium);
                __builder2.AddAttribute(21, "Color", global::MudBlazor.Color.Default);
                __builder2.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(23, Step.NextId);
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(24, "\r\n\r\n");
            __builder.OpenComponent<global::MudBlazor.MudField>(25);
            __builder.AddAttribute(26, "Margin", global::MudBlazor.Margin.Dense);
            // Uses the same Delay key as TimingStepComponent, so both views label the field
            // identically.
            __builder.AddAttribute(27, "Label", localization.GetString<WorkflowLanguageModel>(x => x.WorkflowStepComponent.Delay));
            __builder.AddAttribute(28, "Variant", global::MudBlazor.Variant.Filled);
            __builder.AddAttribute(29, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // A Delay with a value is shown through ToString. A null Delay becomes the empty
                // string, so the field is blank and Value is not read.
                __builder2.AddContent(30, Step.Delay.HasValue ? Step.Delay.Value.ToString() : string.Empty);
            }
            ));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
#nullable restore
#line 20 "C:\VELRANEX.WebApps\Velranex.Core\Velranex.Workflow.Views\Components\Steps\WorkflowStepComponent.razor"
      
    /// <summary>
    /// Receives a WorkflowStepInstance. WorkflowTaskComponent binds its WorkflowTaskInstance here
    /// through a cast to this type.
    /// </summary>
    [Parameter]
    public WorkflowStepInstance Step { get; set; }

#line default
#line hidden
#nullable disable
            #nullable restore
        /// <summary>
        /// Provides the Delay label. Blazor injects it when the component is created, before any
        /// lifecycle method runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private ILocalizationService localization { get; set; }
        #nullable disable
    }
}
#pragma warning restore 1591
