using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Describes the StackedSeriesBase clientType class
    /// </summary>
    [DontHide()]
    #pragma warning disable 108, 1720
    #pragma warning disable 419, 419, 1574, 1584, 1591, 1573
    [System.Runtime.CompilerServices.DontObfuscate()]
    public  abstract class StackedSeriesBaseDescription : CategorySeriesDescription
    {
        
        /// <summary>
        /// Holds the value for the Series member
        /// </summary>
        private StackedFragmentSeriesDescription[] _series;
        
        /// <summary>
        /// Holds the value for the AutoGenerateSeries member
        /// </summary>
        private bool _autoGenerateSeries;
        
        /// <summary>
        /// Holds the value for the ReverseLegendOrder member
        /// </summary>
        private bool _reverseLegendOrder;
        
        /// <summary>
        /// Holds the value for the SeriesCreated member
        /// </summary>
        private string _seriesCreated;
        
        /// <summary>
        /// Gets the type for this StackedSeriesBase
        /// </summary>
        public override string Type
        {
            // Abstract base type. No constructor is registered for this name, only metadata.
            get
            {
                return "StackedSeriesBase";
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesBase
        /// </summary>
        [ClientName("series")]
        public StackedFragmentSeriesDescription[] Series
        {
            // Returns the array reference that was stored; it is not copied. Null means no
            // fragments were set.
            get
            {
                return this._series;
            }
            // MarkDirty records the property name so the change is picked up; the name must match
            // the metadata key.
            set
            {
                this._series = value;
                this.MarkDirty("Series");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesBase
        /// </summary>
        [ClientName("autoGenerateSeries")]
        public bool AutoGenerateSeries
        {
            get
            {
                return this._autoGenerateSeries;
            }
            set
            {
                this._autoGenerateSeries = value;
                this.MarkDirty("AutoGenerateSeries");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesBase
        /// </summary>
        [ClientName("reverseLegendOrder")]
        public bool ReverseLegendOrder
        {
            get
            {
                return this._reverseLegendOrder;
            }
            set
            {
                this._reverseLegendOrder = value;
                this.MarkDirty("ReverseLegendOrder");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesBase
        /// </summary>
        [ClientName("seriesCreatedRef")]
        [NativeProperty()]
        public string SeriesCreatedRef
        {
            // The string names the client-side handler for the seriesCreated event and is not a
            // delegate.
            get
            {
                return this._seriesCreated;
            }
            // The dirty key is "SeriesCreatedRef", matching the metadata key rather than the field
            // name.
            set
            {
                this._seriesCreated = value;
                this.MarkDirty("SeriesCreatedRef");
            }
        }
    }
}
