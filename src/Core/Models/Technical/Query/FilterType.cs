/*
 * How a query filter compares; the grid sends only Equal and Contains.
 */
namespace Velranex.Core.Models.Technical.Query;

public enum FilterType
{
    Equal,
    Contains,
    LIKE,
    ArrayContains
}
