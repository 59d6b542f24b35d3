using System.Windows;
using System.Windows.Controls;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// The content of the ColorTuner tool window: a <see cref="ColorTunerPageManager"/> driven by
    /// the window's <see cref="VSManager"/>.
    /// </summary>
    public partial class ColorTunerView : UserControl
    {
        public ColorTunerView()
        {
            InitializeComponent();
            VSManager = new VSManager();
            PageManager.VSManager = VSManager;
        }

        /// <summary>
        /// Gets the manager of the solution's projects; the tool window hands it the DTE.
        /// </summary>
        public VSManager VSManager { get; private set; }
    }
}
