/*
 * Blazor component that takes a CreateUserRelationshipStepInstance as Step and holds an injected
 * localization service; it overrides no lifecycle methods.
 */
using Microsoft.AspNetCore.Components;
using Velranex.Core.Interfaces.Services;
using Velranex.Workflow.Models.WorkflowElements.Instance;
using Velranex.Workflow.Models.Language;
using Velranex.Core.Views.Components.Base;

namespace Velranex.Workflow.Views.Components.Steps
{
    public partial class CreateUserRelationshipStepComponent
        : ClinSysComponentBase
    {
        [Inject] ILocalizationService localization { get; set; }

        /// <summary>
        /// The parent component sets this; nothing here checks it for null.
        /// </summary>
        [Parameter] public CreateUserRelationshipStepInstance Step { get; set; }

    }
}
