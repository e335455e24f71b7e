namespace Velranex.Reporting.Models.Query;

/// <summary>
/// A query as the spreadsheet query editor builds it: what rows to find, and which columns to
/// output.
/// </summary>
public class SpreadsheetQuery
{
    public QueryTarget Target { get; set; } = new();

    public List<QueryOutputColumn> Columns { get; set; } = new();
}

/// <summary>
/// The rows of one type that meet every condition.
/// </summary>
public class QueryTarget
{
    public string TypeName { get; set; }

    public List<QueryCondition> Conditions { get; set; } = new();
}

public class QueryCondition
{
    public string Column { get; set; }

    public QueryComparison Comparison { get; set; }

    public string Value { get; set; }
}

public enum QueryComparison
{
    Equal,
    NotEqual,
    Contains,
    StartsWith,
    GreaterThan,
    LessThan
}

public class QueryOutputColumn
{
    public string TypeName { get; set; }

    public string ColumnName { get; set; }
}
