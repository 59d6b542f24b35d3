using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// Callback that results for each batch submitted by <see cref="IDataSourceDataProvider"/> are propagated to.
    /// </summary>
    [DontHide]
    public delegate void DataSourceBatchCompletedCallback(bool success, bool requiresRefresh, string[] messages);
}
