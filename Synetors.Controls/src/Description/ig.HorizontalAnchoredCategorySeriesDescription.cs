/*
 * Adds X and Y axis references to the anchored category series description. Both are plain
 * strings, and each setter stores the value and passes the property name to MarkDirty.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract partial class HorizontalAnchoredCategorySeriesDescription : AnchoredCategorySeriesDescription
    {
        /// <summary>
        /// Overrides the base Type; this name is the one
        /// HorizontalAnchoredCategorySeriesDescriptionMetadata registers.
        /// </summary>
        public override string Type { get { return "HorizontalAnchoredCategorySeries"; } }

        #region Regular Properties

        

        
        private string _xAxisRef;
        /// <summary>
        /// Gets or sets the reference to the XAxis.
        /// </summary>
        [ClientName("xAxisRef")]
        public string XAxisRef
        {
            get { return _xAxisRef; }
            set
            {
                // There is no equality check, so reassigning the same reference still calls
                // MarkDirty.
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


        #endregion
    }
}
