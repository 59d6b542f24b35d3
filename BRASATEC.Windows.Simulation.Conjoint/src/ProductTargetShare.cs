using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Product Target Share data for a product in the ProductTargetShares ViewModel.
    /// </summary>
    internal class ProductTargetShare :
        ViewModelBase
    {
        /// <summary>
        /// Product name.
        /// </summary>
        public string ProductName { get; private set; }
        /// <summary>
        /// Held as a percentage, for example 25 for a quarter of the market, and not normalized
        /// until a solve runs.
        /// </summary>
        public double TargetShare { get; set; }

        private bool selected = false;
        /// <summary>
        /// Changes to TargetShare are not announced automatically; the solver raises its
        /// notification after writing it back.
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
        /// Initializes a new instance of the <see cref="ProductTargetShare"/> class.
        /// </summary>
        public ProductTargetShare(string productname)
        {
            this.ProductName = productname;
        }
    }
}
