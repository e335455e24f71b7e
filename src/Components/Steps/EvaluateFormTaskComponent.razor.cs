/*
 * Blazor component that receives an evaluate-form task instance through its Step parameter and
 * gets a localization service injected by the framework.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Velranex.Core.Interfaces.Services;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Models.Language;
using Velranex.Core.Views.Components.Base;

namespace Velranex.Workflow.Views.Components.Steps
{
    public partial class EvaluateFormTaskComponent
        : ClinSysComponentBase
    {
        [Inject] ILocalizationService localization { get; set; }

        [Parameter] public EvaluateFormTaskInstance Step { get; set; }

        /// <summary>
        /// Passes straight to the base lifecycle method, so no extra work runs when Step changes.
        /// </summary>
        protected override Task OnParametersSetAsync() => base.OnParametersSetAsync();
    }
}
