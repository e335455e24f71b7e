// Stands in for the product backend's query engine: applies a QueryObject to in-memory rows.
using System.Collections;
using System.Globalization;
using System.Reflection;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.Technical.Query.Filter;

namespace Velranex.StandIns;

/// <summary>
/// Applies a query's filters, then its sorting, then its offset and limit. Properties are found by
/// name on the row type; valueOf may answer for some names first (null: read the property).
/// </summary>
public static class QueryApplier
{
    /// <summary>
    /// A filter named "X-containsboth" holds when property X holds every one of the
    /// comma-separated values ("own,selected").
    /// </summary>
    private const string ContainsBoth = "-containsboth";

    public static IEnumerable<T> Apply<T>(IEnumerable<T> rows, QueryObject query, Func<T, string, object> valueOf = null)
    {
        var result = Filter(rows, query, valueOf);
        IOrderedEnumerable<T> sorted = null;
        foreach (var sorting in query?.Sorting ?? new())
        {
            Func<T, object> key = row => SortKey(Value(row, sorting.PropertyName, valueOf));
            sorted = sorted is null
                ? (sorting.Descending ? result.OrderByDescending(key, Comparer<object>.Default) : result.OrderBy(key, Comparer<object>.Default))
                : (sorting.Descending ? sorted.ThenByDescending(key, Comparer<object>.Default) : sorted.ThenBy(key, Comparer<object>.Default));
        }
        result = sorted ?? result;
        if (query?.Offset is not null)
        {
            result = result.Skip(query.Offset.OffsetValue);
        }
        if (query?.Limit is not null)
        {
            result = result.Take(query.Limit.LimitValue);
        }
        return result.ToList();
    }

    /// <summary>
    /// The rows every filter holds for; what a count counts.
    /// </summary>
    public static IEnumerable<T> Filter<T>(IEnumerable<T> rows, QueryObject query, Func<T, string, object> valueOf = null)
        => rows.Where(row => (query?.Filters ?? new()).All(filter => Holds(row, filter, valueOf))).ToList();

    private static bool Holds<T>(T row, QueryFilter filter, Func<T, string, object> valueOf)
    {
        var comparison = filter.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        if (filter.Name.EndsWith(ContainsBoth, StringComparison.OrdinalIgnoreCase))
        {
            var items = Items(Value(row, filter.Name[..^ContainsBoth.Length], valueOf));
            return Text(filter.Value).Split(',').All(wanted => items.Any(item => string.Equals(item, wanted.Trim(), comparison)));
        }
        var value = Value(row, filter.Name, valueOf);
        var text = Text(filter.Value);
        return filter.FilterType switch
        {
            FilterType.Contains => Text(value)?.Contains(text, comparison) == true,
            FilterType.LIKE => Text(value)?.Contains(text.Trim('%'), comparison) == true,
            FilterType.ArrayContains => Items(value).Any(item => string.Equals(item, text, comparison)),
            _ => string.Equals(Text(value), text, comparison)
        };
    }

    private static object Value<T>(T row, string name, Func<T, string, object> valueOf)
        => valueOf?.Invoke(row, name)
           ?? typeof(T).GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(row);

    private static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";

    private static List<string> Items(object value)
        => value is IEnumerable items and not string ? items.Cast<object>().Select(Text).ToList() : new();

    /// <summary>
    /// Comparable values sort as they are, collections by their size, others by their text.
    /// </summary>
    private static object SortKey(object value) => value switch
    {
        null or IComparable => value,
        ICollection collection => collection.Count,
        _ => Text(value)
    };
}
