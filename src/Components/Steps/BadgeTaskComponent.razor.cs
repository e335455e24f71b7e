/*
 * Blazor component that receives a badge task instance as its Step parameter and gets a
 * localization service from dependency injection.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Velranex.Core.Interfaces.Services;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Models.Language;
using Velranex.Core.Views.Components.Base;

namespace Velranex.Workflow.Views.Components.Steps
{
    public partial class BadgeTaskComponent
        : ClinSysComponentBase
    {
        [Inject] ILocalizationService localization { get; set; }

        [Parameter] public BadgeTaskInstance Step { get; set; }

        /// <summary>
        /// Only calls the base version, so parameter handling stays exactly what
        /// ClinSysComponentBase does.
        /// </summary>
        protected override Task OnParametersSetAsync() => base.OnParametersSetAsync();
    }
}
