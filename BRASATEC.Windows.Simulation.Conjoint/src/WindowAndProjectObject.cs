using System.Linq;
using System.Windows;
using Synetors.Controls.Grids;
using Synetors.Documents.Excel;
using System.Windows.Controls;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{// a small helper container class that holds a reference to a window along with the associated projectviewmodel, so
 // we can look them up from a hashtable
    class WindowAndProjectObject
    {
        /// <summary>
        /// Either property may be null; nothing here ties the window's DataContext to ProjectVM.
        /// </summary>
        public Window Window { get; set; }
        public ProjectViewModel ProjectVM { get; set; }
    }


}
