using System.ComponentModel;
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
/// <summary>
    /// Provides description object with minimal knowledge of range category series runtime properties passed to a client library to 
	/// allow rapid initialization of the client-side object.
    /// </summary>
    [DontHide]
    [DontObfuscate]
	public abstract class RangeCategorySeriesDescription : CategorySeriesDescription
    {
    #region Self Properties

        /// <summary>
        /// Gets the type of the description.
        /// </summary>
        public override string Type
        {
            // Abstract class, so this name is reported only by derived types that do not override
            // Type.
            get
            {
                return "RangeCategorySeries";
            }
        }
    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the RangeCategorySeriesDescription class.
        /// </summary>
        public RangeCategorySeriesDescription()
        {

        }
    #endregion

    #region Properties

        /// <summary>
        /// Names of the data members holding each item's low and high values; both are needed to
        /// draw a range.
        /// </summary>
        private string _lowMemberPath;

        /// <summary>
        /// Gets or sets the lowMemberPath of the series
        /// </summary>
        [ClientName("lowMemberPath")]
        public string LowMemberPath
        {
            get
            {
                return _lowMemberPath;
            }
            set
            {
                _lowMemberPath = value;
                this.MarkDirty("LowMemberPath");
            }
        }

        private string _highMemberPath;

        /// <summary>
        /// Gets or sets the highMemberPath of the series
        /// </summary>
        [ClientName("highMemberPath")]
        public string HighMemberPath
        {
            get
            {
                return _highMemberPath;
            }
            set
            {
                _highMemberPath = value;
                this.MarkDirty("HighMemberPath");
            }
        }

        /// <summary>
        /// Low and high member paths used for highlighted values, sent separately from the main
        /// paths.
        /// </summary>
        private string _highlightedLowMemberPath;

        /// <summary>
        /// Gets or sets the highlightedLowMemberPath of the series
        /// </summary>
        [ClientName("highlightedLowMemberPath")]
        public string HighlightedLowMemberPath
        {
            get
            {
                return _highlightedLowMemberPath;
            }
            set
            {
                _highlightedLowMemberPath = value;
                this.MarkDirty("HighlightedLowMemberPath");
            }
        }

        private string _highlightedHighMemberPath;

        /// <summary>
        /// Gets or sets the highlightedHighMemberPath of the series
        /// </summary>
        [ClientName("highlightedHighMemberPath")]
        public string HighlightedHighMemberPath
        {
            get
            {
                return _highlightedHighMemberPath;
            }
            set
            {
                _highlightedHighMemberPath = value;
                this.MarkDirty("HighlightedHighMemberPath");
            }
        }
    #endregion
    }
}
