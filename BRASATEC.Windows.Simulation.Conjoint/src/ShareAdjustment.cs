using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// ShareAdjustment data for a product in the ShareAdjustments ViewModel.
    /// </summary>
    internal class ShareAdjustment :
        ViewModelBase
    {
        /// <summary>
        /// Product name.
        /// </summary>
        public string ProductName { get; private set; }

        /// <summary>
        /// Scales a product's share; 1.0 means no change, which is the default when none is stored.
        /// </summary>
        public double Multiplier { get; set; }

        /// <summary>
        /// Added to a product's utility; 0.0 means no change, which is the default when none is
        /// stored.
        /// </summary>
        public double Utility { get; set; }

        private bool selected = false;
        /// <summary>
        /// Only Selected raises change notification itself; Multiplier and Utility are refreshed by
        /// the solver calling RaisePropertyChanged.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                this.RaisePropertyChanged("Selected");
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ShareAdjustment"/> class.
        /// </summary>
        public ShareAdjustment(string productname)
        {
            this.ProductName = productname;
        }
    }
}
