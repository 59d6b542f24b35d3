/*
 * Pairs an OLAP data source with an advanced-filtering switch.
 */
using Synetors.Olap;

namespace Synetors.Controls.Grids
{
    public interface IPivotViewModel
    {
        IOlapViewModel DataSource { get; set; }

        bool EnableAdvancedFiltering { get; set; }
    }
}
