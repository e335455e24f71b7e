namespace Velranex.Core.Models.Technical.Query.Filter;

/// <summary>
/// One filter of a query: the property name, the value and how they are compared.
/// </summary>
public class QueryFilter
{
    public string Name { get; set; }

    public object Value { get; set; }

    public FilterType FilterType { get; set; } = FilterType.Equal;

    /// <summary>
    /// Whether text comparisons heed case; by default they do not.
    /// </summary>
    public bool CaseSensitive { get; set; }
}
