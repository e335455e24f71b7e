namespace Velranex.Core.Views.Components.DataGrid;

public interface IDataGrid<T>
{
    /// <summary>
    /// Reloads the page shown.
    /// </summary>
    Task RefreshPageData();

    /// <summary>
    /// Reloads from the first page.
    /// </summary>
    Task RefreshData();
}
