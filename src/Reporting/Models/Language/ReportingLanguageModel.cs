namespace Velranex.Reporting.Models.Language;

/// <summary>
/// Key model of the reporting texts (ReportingLanguageModel.json beside this file holds them).
/// </summary>
public class ReportingLanguageModel
{
    public QueryEditorTexts QueryEditor { get; set; }

    public class QueryEditorTexts
    {
        public string RowType { get; set; }
        public string OutputColumns { get; set; }
        public string RequiredColumns { get; set; }
        public string Column { get; set; }
        public string Comparison { get; set; }
        public string Value { get; set; }
        public string AddCondition { get; set; }
    }
}
