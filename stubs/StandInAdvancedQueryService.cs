// Stands in for the product backend's reporting query service (IAdvancedQueryService).
using System.Globalization;
using Velranex.Core.Models.General;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.User;
using Velranex.Reporting.Interfaces;
using Velranex.Reporting.Models.Bulk;
using Velranex.Reporting.Models.Output;
using Velranex.Reporting.Models.Query;

namespace Velranex.StandIns;

/// <summary>
/// Queries over one row type, "FpUser": the users of the store with the columns of UserBaseData.
/// Conditions compare texts ignoring case; GreaterThan and LessThan compare numbers where both
/// sides are numbers. The found rows are the users themselves, so the user id columns are not read.
/// </summary>
public class StandInAdvancedQueryService(StandInStore store) : IAdvancedQueryService
{
    public const string UserTypeName = "FpUser";

    private static readonly string[] UserColumns =
        [nameof(UserBaseData.EntryId), nameof(UserBaseData.Username), nameof(UserBaseData.PersonName), nameof(UserBaseData.Email)];

    public Task<IEnumerable<OutputTypeAndColumns>> GetOutputTypes()
        => Task.FromResult<IEnumerable<OutputTypeAndColumns>>([new OutputTypeAndColumns { TypeName = UserTypeName, ColumnNames = UserColumns.ToList() }]);

    public Task<IEnumerable<UserBaseData>> GetUserBaseDataBulk(UserBaseDataBulk bulk, QueryObject paging)
    {
        lock (store.Gate)
        {
            var users = Find(bulk?.Query).Skip(paging?.Offset?.OffsetValue ?? 0).Take(paging?.Limit?.LimitValue ?? int.MaxValue);
            return Task.FromResult<IEnumerable<UserBaseData>>(users.Select(x => StandInStore.Copy<UserBaseData>(x)).ToList());
        }
    }

    public Task<BackendResult> StartWorkflowInstanceBulk(InstantiateWorkflowBulk bulk)
    {
        lock (store.Gate)
        {
            var template = store.Templates.FirstOrDefault(x => x.EntryId == bulk?.WorkflowId);
            if (template is null || string.IsNullOrEmpty(bulk.DynamicRole))
            {
                return Task.FromResult(BackendResult.Failure($"There is no workflow template {bulk?.WorkflowId}, or no role for the found users."));
            }
            foreach (var user in Find(bulk.DynamicParticipantQuery).Where(x => !bulk.OmitUsers.Contains(x.EntryId)).ToList())
            {
                store.StartInstance(template, new(bulk.StaticParticipants) { [bulk.DynamicRole] = user.EntryId });
            }
            return Task.FromResult(BackendResult.Success());
        }
    }

    /// <summary>
    /// The users meeting every condition, in id order; none for another row type.
    /// </summary>
    private IEnumerable<User> Find(QueryTarget target)
        => target?.TypeName != UserTypeName
            ? []
            : store.Users.Where(user => target.Conditions.All(condition => Holds(user, condition))).OrderBy(x => x.EntryId);

    private static bool Holds(UserBaseData user, QueryCondition condition)
    {
        var value = Convert.ToString(typeof(UserBaseData).GetProperty(condition.Column ?? "")?.GetValue(user), CultureInfo.InvariantCulture) ?? "";
        var wanted = condition.Value ?? "";
        var numbers = decimal.TryParse(value, CultureInfo.InvariantCulture, out var left) & decimal.TryParse(wanted, CultureInfo.InvariantCulture, out var right);
        var order = numbers ? left.CompareTo(right) : string.Compare(value, wanted, StringComparison.OrdinalIgnoreCase);
        return condition.Comparison switch
        {
            QueryComparison.NotEqual => order != 0,
            QueryComparison.Contains => value.Contains(wanted, StringComparison.OrdinalIgnoreCase),
            QueryComparison.StartsWith => value.StartsWith(wanted, StringComparison.OrdinalIgnoreCase),
            QueryComparison.GreaterThan => order > 0,
            QueryComparison.LessThan => order < 0,
            _ => order == 0
        };
    }
}
