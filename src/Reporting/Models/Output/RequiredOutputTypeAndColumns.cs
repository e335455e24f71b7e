namespace Velranex.Reporting.Models.Output;

/// <summary>
/// A row type a query must output, with the columns of it that it must output.
/// </summary>
public class RequiredOutputTypeAndColumns
{
    public string RequiredTypeName { get; set; }

    public List<string> RequiredColumnNames { get; set; } = new();
}

/// <summary>
/// A row type the query service offers, with its columns.
/// </summary>
public class OutputTypeAndColumns
{
    public string TypeName { get; set; }

    public List<string> ColumnNames { get; set; } = new();
}
