using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Describes the VerticalStackedSeriesBase clientType class
    /// </summary>
    #pragma warning disable 108, 1720
    #pragma warning disable 419, 419, 1574, 1584, 1591, 1573
    [DontHide()]
    [System.Runtime.CompilerServices.DontObfuscate()]
    public abstract class VerticalStackedSeriesBaseDescription : StackedSeriesBaseDescription
    {
        /// <summary>
        /// Holds the value for the XAxis member
        /// </summary>
        private string _xAxisRef;
        
        /// <summary>
        /// Holds the value for the YAxis member
        /// </summary>
        private string _yAxisRef;
        
        /// <summary>
        /// Gets the type for this VerticalStackedSeriesBase
        /// </summary>
        public override string Type
        {
            // Abstract base type. No constructor for this name appears among the registrations
            // shown.
            get
            {
                return "VerticalStackedSeriesBase";
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this VerticalStackedSeriesBase
        /// </summary>
        [ClientName("xAxisRef")]
        public string XAxisRef
        {
            // Holds a reference by name to the x axis, not the axis object itself. Null means none
            // was set.
            get
            {
                return this._xAxisRef;
            }
            set
            {
                this._xAxisRef = value;
                this.MarkDirty("XAxisRef");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this VerticalStackedSeriesBase
        /// </summary>
        [ClientName("yAxisRef")]
        public string YAxisRef
        {
            // Holds a reference by name to the y axis. The dirty key matches the "YAxisRef"
            // property name.
            get
            {
                return this._yAxisRef;
            }
            set
            {
                this._yAxisRef = value;
                this.MarkDirty("YAxisRef");
            }
        }
    }
}
