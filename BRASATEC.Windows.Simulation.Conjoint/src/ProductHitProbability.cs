using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// A product and the percentage of store visits at which it is available (a row of the
    /// multistore settings' marginal availability grid).
    /// </summary>
    internal class ProductHitProbability : ViewModelBase
    {
        private float? availability;

        public ProductHitProbability(string label)
        {
            Label = label;
        }

        public string Label { get; private set; }

        /// <summary>
        /// Whether the row is selected in the grid.
        /// </summary>
        public bool Selected { get; set; }

        public float? Availability
        {
            get { return availability; }
            set
            {
                availability = value;
                RaisePropertyChanged("Availability");
            }
        }
    }
}
