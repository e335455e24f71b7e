using Velranex.Core.Models.General;
using Velranex.Core.Models.Technical.Query;
using Velranex.Core.Models.User;
using Velranex.Reporting.Models.Bulk;
using Velranex.Reporting.Models.Output;

namespace Velranex.Reporting.Interfaces;

public interface IAdvancedQueryService
{
    /// <summary>
    /// The row types a query can find, with their columns.
    /// </summary>
    Task<IEnumerable<OutputTypeAndColumns>> GetOutputTypes();

    /// <summary>
    /// The users the query finds, with the offset and limit of the paging query.
    /// </summary>
    Task<IEnumerable<UserBaseData>> GetUserBaseDataBulk(UserBaseDataBulk bulk, QueryObject paging);

    /// <summary>
    /// Starts one instance per user the query finds and OmitUsers does not hold.
    /// </summary>
    Task<BackendResult> StartWorkflowInstanceBulk(InstantiateWorkflowBulk bulk);
}
