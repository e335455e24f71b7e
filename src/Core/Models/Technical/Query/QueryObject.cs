using Velranex.Core.Models.Technical.Query.Filter;
using Velranex.Core.Models.Technical.Query.Sorting;

namespace Velranex.Core.Models.Technical.Query;

public class Limit
{
    public int LimitValue { get; set; }
}

public class Offset
{
    public int OffsetValue { get; set; }
}

/// <summary>
/// A backend query: filters, then sorting, then offset and limit.
/// </summary>
public class QueryObject
{
    public List<QueryFilter> Filters { get; set; } = new();

    public List<QuerySorting> Sorting { get; set; } = new();

    public Limit Limit { get; set; }

    public Offset Offset { get; set; }

    public QueryObject AddFilter(string name, object value, FilterType filterType = FilterType.Equal, bool caseSensitive = false)
    {
        Filters.Add(new QueryFilter { Name = name, Value = value, FilterType = filterType, CaseSensitive = caseSensitive });
        return this;
    }

    public QueryObject AddLimit(int limit)
    {
        Limit = new Limit { LimitValue = limit };
        return this;
    }

    public QueryObject AddOffset(int offset)
    {
        Offset = new Offset { OffsetValue = offset };
        return this;
    }

    /// <summary>
    /// Builds a query from the parts a data grid hands its data source.
    /// </summary>
    public static QueryObject FromBasicParts(IEnumerable<QueryFilter> filters, IEnumerable<QuerySorting> sorting, int offset, int limit)
    {
        var query = FromBasicParts(filters);
        query.Sorting.AddRange(sorting ?? Enumerable.Empty<QuerySorting>());
        return query.AddOffset(offset).AddLimit(limit);
    }

    /// <summary>
    /// Builds a query from the filters alone, as a grid's item count needs it.
    /// </summary>
    public static QueryObject FromBasicParts(IEnumerable<QueryFilter> filters)
    {
        var query = new QueryObject();
        query.Filters.AddRange(filters ?? Enumerable.Empty<QueryFilter>());
        return query;
    }
}
