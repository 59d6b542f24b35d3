// A compile-only stand-in for the Synetors data-source contracts that the DataPresenter's data
// sources (186) implement: the dynamic data item the grid asks whether its data has arrived (as
// 102's DataRecord does), and the sparse array whose items keep the array's bookkeeping.
namespace Synetors.Windows.DataSources
{
    public interface IDynamicDataItem
    {
        bool IsDataAvailable { get; }
    }
}

namespace Synetors.Collections
{
    /// <summary>
    /// The suite's sparse item array; only its type is named by the items kept in it.
    /// </summary>
    public class SparseArray
    {
    }

    public interface ISparseArrayItem
    {
        object GetOwnerData(SparseArray context);

        void SetOwnerData(object ownerData, SparseArray context);
    }
}
