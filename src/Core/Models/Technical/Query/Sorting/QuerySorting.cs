/*
 * One sort key of a query: property name and direction.
 */
namespace Velranex.Core.Models.Technical.Query.Sorting;

public class QuerySorting
{
    public string PropertyName { get; set; }

    public bool Descending { get; set; }
}
