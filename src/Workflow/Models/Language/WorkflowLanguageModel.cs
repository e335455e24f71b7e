/*
 * Nested classes mirror the nested sections of the text file, with Menu, Pages and
 * WorkflowStepComponent at the top and each string property a leaf text. A member path is made of
 * these member names, so renaming a property or class member changes the path that must be found
 * in the texts. Names such as TableColums are part of those paths and have to be used as they
 * stand.
 */
namespace Velranex.Workflow.Models.Language;

/// <summary>
/// Key model of the workflow texts: ILocalizationService turns a member path of it into its text
/// (WorkflowLanguageModel.json beside this file holds them).
/// </summary>
public class WorkflowLanguageModel
{
    /// <summary>
    /// Texts of the module's menu: Root for the entry itself, SubMenu for its children.
    /// </summary>
    public MenuTexts Menu { get; set; }

    public PagesTexts Pages { get; set; }

    public WorkflowStepComponentTexts WorkflowStepComponent { get; set; }

    public class MenuTexts
    {
        public string Root { get; set; }
        public SubMenuTexts SubMenu { get; set; }
    }

    /// <summary>
    /// Its four entries pair with the four page sections of WorkflowUiSettingsModel,
    /// OwnWorkflowInstances going with OwnWorkflow.
    /// </summary>
    public class SubMenuTexts
    {
        public string WorkflowTemplates { get; set; }
        public string OwnWorkflowInstances { get; set; }
        public string StartWorkflow { get; set; }
        public string StartWorkflowBulk { get; set; }
    }

    public class PagesTexts
    {
        public string StatusLabel { get; set; }
        public string PlaceholderAllCategory { get; set; }
        /// <summary>
        /// Column headers of the table that lists an instance's steps.
        /// </summary>
        public TableColumsTexts TableColums { get; set; }
        /// <summary>
        /// Labels of the per-step operations; ForceAdvance and ReExecuteStep share their names with
        /// IWorkflowInstanceService methods, and ExecuteNowStep labels the one named ExecuteStepNow
        /// there.
        /// </summary>
        public TableColumsOperationsTexts TableColumsOperations { get; set; }
        public WorkflowInstanceDataGridTexts WorkflowInstanceDataGrid { get; set; }
        public WorkflowStartTexts WorkflowStart { get; set; }
        public OperationMessagesTexts OperationMessages { get; set; }
    }

    public class TableColumsTexts
    {
        public string Step { get; set; }
        public string Ended { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string Assignee { get; set; }
        public string Status { get; set; }
        public string Operations { get; set; }
    }

    public class TableColumsOperationsTexts
    {
        public string ViewStep { get; set; }
        public string ForceAdvance { get; set; }
        public string ReExecuteStep { get; set; }
        public string ExecuteNowStep { get; set; }
    }

    public class WorkflowInstanceDataGridTexts
    {
        public DataGridColumnsTexts DataGridColumns { get; set; }
    }

    /// <summary>
    /// Column headers of the instance grid, most of them fields of WorkflowInstanceHeader; Created
    /// labels CreatedAt.
    /// </summary>
    public class DataGridColumnsTexts
    {
        public string EntryId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Created { get; set; }
        public string Steps { get; set; }
        public string Participants { get; set; }
        public string Status { get; set; }
        public string ActualStepId { get; set; }
    }

    public class WorkflowStartTexts
    {
        public string WorkflowTemplateLabel { get; set; }
        public string RoleLabel { get; set; }
        public string UserLabel { get; set; }
        public string DefinitionOfRoles { get; set; }
        public string SelectedUsersRoleLabel { get; set; }
        public string FilteredUsersRoleLabel { get; set; }
        public string FilteredUsers { get; set; }
        public string NoStartWorkflowForSelectedUsers { get; set; }
        public string ProcessesAreStarted { get; set; }
        public string UsersCount { get; set; }
        public string StartWorkflowProcess { get; set; }
        public WizardComponentTexts WizardComponent { get; set; }
    }

    /// <summary>
    /// One description per wizard step, four in all; a fifth step would need a new property here
    /// and in the texts.
    /// </summary>
    public class WizardComponentTexts
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string StepOneDescription { get; set; }
        public string StepTwoDescription { get; set; }
        public string StepThreeDescription { get; set; }
        public string StepFourDescription { get; set; }
    }

    public class OperationMessagesTexts
    {
        public string DeleteWorkflowMessage { get; set; }
    }

    /// <summary>
    /// Labels of a step's settings; most share their names with properties of the step and task
    /// instance classes, such as AssigneeRole, TargetRole, UpperRole and Skippable, while Yes and
    /// No are plain words rather than field names.
    /// </summary>
    public class WorkflowStepComponentTexts
    {
        public string AssigneeRole { get; set; }
        public string AssignerRole { get; set; }
        public string Badge { get; set; }
        public string Condition { get; set; }
        public string Delay { get; set; }
        public string Description { get; set; }
        public string DiaryName { get; set; }
        public string EvaluatorRole { get; set; }
        public string FillFormTask { get; set; }
        public string FormSchema { get; set; }
        public string LowerRole { get; set; }
        public string Message { get; set; }
        public string NameOfTemplate { get; set; }
        public string No { get; set; }
        public string Participant { get; set; }
        public string RelationshipType { get; set; }
        public string Skippable { get; set; }
        public string Subject { get; set; }
        public string Tags { get; set; }
        public string TargetRole { get; set; }
        public string Task { get; set; }
        public string UpperRole { get; set; }
        public string Yes { get; set; }
    }
}
