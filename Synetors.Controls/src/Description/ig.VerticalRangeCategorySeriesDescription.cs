using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract partial class VerticalRangeCategorySeriesDescription : RangeCategorySeriesDescription
    {
        /// <summary>
        /// Its Type name differs from the horizontal variant, and the metadata is keyed by this
        /// name.
        /// </summary>
        public override string Type { get { return "VerticalRangeCategorySeries"; } }

        #region Regular Properties

        

        
        private string _xAxisRef;
        /// <summary>
        /// Gets or sets the reference to the XAxis.
        /// </summary>
        [ClientName("xAxisRef")]
        public string XAxisRef
        {
            // Stored as a name reference to the axis.
            get { return _xAxisRef; }
            set
            {
                _xAxisRef = value;
                MarkDirty("XAxisRef");
            }
        }


        
        private string _yAxisRef;
        /// <summary>
        /// Gets or sets the reference to the YAxis.
        /// </summary>
        [ClientName("yAxisRef")]
        public string YAxisRef
        {
            get { return _yAxisRef; }
            set
            {
                _yAxisRef = value;
                MarkDirty("YAxisRef");
            }
        }


        
        private string _lowMemberAsLegendLabel;
        /// <summary>
        /// Gets or sets the label to use in the LowLabelText of LegendName selectors for the Low member
        /// </summary>
        [ClientName("lowMemberAsLegendLabel")]
        public string LowMemberAsLegendLabel
        {
            // Used as the Low member label in legend selectors.
            get { return _lowMemberAsLegendLabel; }
            set
            {
                _lowMemberAsLegendLabel = value;
                MarkDirty("LowMemberAsLegendLabel");
            }
        }


        
        private string _highMemberAsLegendLabel;
        /// <summary>
        /// Gets or sets the label to use in the HighLabelText of LegendName selectors for the High member
        /// </summary>
        [ClientName("highMemberAsLegendLabel")]
        public string HighMemberAsLegendLabel
        {
            // Used as the High member label in legend selectors.
            get { return _highMemberAsLegendLabel; }
            set
            {
                _highMemberAsLegendLabel = value;
                MarkDirty("HighMemberAsLegendLabel");
            }
        }


        
        private string _lowMemberAsLegendUnit;
        /// <summary>
        /// Gets or sets the unit to display in the LowUnitText of LegendName selectors for the Low member
        /// </summary>
        [ClientName("lowMemberAsLegendUnit")]
        public string LowMemberAsLegendUnit
        {
            get { return _lowMemberAsLegendUnit; }
            set
            {
                _lowMemberAsLegendUnit = value;
                MarkDirty("LowMemberAsLegendUnit");
            }
        }


        
        private string _highMemberAsLegendUnit;
        /// <summary>
        /// Gets or sets the unit to display in the HighUnitText of LegendName selectors for the High member
        /// </summary>
        [ClientName("highMemberAsLegendUnit")]
        public string HighMemberAsLegendUnit
        {
            get { return _highMemberAsLegendUnit; }
            set
            {
                _highMemberAsLegendUnit = value;
                MarkDirty("HighMemberAsLegendUnit");
            }
        }


        #endregion
    }
}
