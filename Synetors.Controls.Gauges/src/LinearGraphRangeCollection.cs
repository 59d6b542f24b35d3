using System.Windows;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// A collection of <see cref="XamLinearGraphRange"/> objects.
    /// </summary>
    public class LinearGraphRangeCollection : FreezableCollection<XamLinearGraphRange>
    {
    }
}
