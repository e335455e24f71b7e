/*
 * Blazor component for a diary task step: the parent supplies the DiaryTaskInstance and the
 * framework injects the localization service.
 */
using Microsoft.AspNetCore.Components;
using Velranex.Core.Interfaces.Services;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Models.Language;
using Velranex.Core.Views.Components.Base;

namespace Velranex.Workflow.Views.Components.Steps
{
    public partial class DiaryTaskComponent
        : ClinSysComponentBase
    {
        /// <summary>
        /// Blazor fills this in before any parameters are set.
        /// </summary>
        [Inject] ILocalizationService localization { get; set; }

        [Parameter] public DiaryTaskInstance Step { get; set; }

    }
}
