/*
 * Description of a section header that exposes its styling and layout as settable properties.
 * These are the selected background, selected text color and expansion indicator icon color, each
 * with an Actual counterpart, plus four integer padding sides, a collapsable flag and the summary
 * display mode. Every setter stores the value and calls MarkDirty with the C# property name, which
 * is the same string the metadata uses as its key.
 */
using System;
using System.ComponentModel;
using System.Windows;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SectionHeaderDescription : DefinitionBaseDescription
    {
        public override string Type { get { return "SectionHeader"; } }

        /// <summary>
        /// Colors are held as strings here, although the metadata types them as Brush.
        /// </summary>
        private string _selectedBackground;
        [ClientName("selectedBackground")]
        public string SelectedBackground
        {
            get { return this._selectedBackground; }
            // The dirty mark is raised on every assignment, including one that repeats the current
            // value.
            set { this._selectedBackground = value; this.MarkDirty("SelectedBackground"); }
        }

        /// <summary>
        /// Actual values are set through their own setters like the rest; nothing in this class
        /// derives them from the plain properties.
        /// </summary>
        private string _actualSelectedBackground;
        [ClientName("actualSelectedBackground")]
        public string ActualSelectedBackground
        {
            get { return this._actualSelectedBackground; }
            set { this._actualSelectedBackground = value; this.MarkDirty("ActualSelectedBackground"); }
        }

        private string _selectedTextColor;
        [ClientName("selectedTextColor")]
        public string SelectedTextColor
        {
            get { return this._selectedTextColor; }
            set { this._selectedTextColor = value; this.MarkDirty("SelectedTextColor"); }
        }

        private string _actualSelectedTextColor;
        [ClientName("actualSelectedTextColor")]
        public string ActualSelectedTextColor
        {
            get { return this._actualSelectedTextColor; }
            set { this._actualSelectedTextColor = value; this.MarkDirty("ActualSelectedTextColor"); }
        }

        private string _expansionIndicatorIconColor;
        [ClientName("expansionIndicatorIconColor")]
        public string ExpansionIndicatorIconColor
        {
            get { return this._expansionIndicatorIconColor; }
            set { this._expansionIndicatorIconColor = value; this.MarkDirty("ExpansionIndicatorIconColor"); }
        }

        private string _actualExpansionIndicatorIconColor;
        [ClientName("actualExpansionIndicatorIconColor")]
        public string ActualExpansionIndicatorIconColor
        {
            get { return this._actualExpansionIndicatorIconColor; }
            set { this._actualExpansionIndicatorIconColor = value; this.MarkDirty("ActualExpansionIndicatorIconColor"); }
        }

        /// <summary>
        /// Each padding side is a separate int with no range check, so negative values are stored
        /// as given; all four start at 0.
        /// </summary>
        private int _paddingLeft;
        [ClientName("paddingLeft")]
        public int PaddingLeft
        {
            get { return this._paddingLeft; }
            set { this._paddingLeft = value; this.MarkDirty("PaddingLeft"); }
        }

        private int _paddingTop;
        [ClientName("paddingTop")]
        public int PaddingTop
        {
            get { return this._paddingTop; }
            set { this._paddingTop = value; this.MarkDirty("PaddingTop"); }
        }

        private int _paddingRight;
        [ClientName("paddingRight")]
        public int PaddingRight
        {
            get { return this._paddingRight; }
            set { this._paddingRight = value; this.MarkDirty("PaddingRight"); }
        }

        private int _paddingBottom;
        [ClientName("paddingBottom")]
        public int PaddingBottom
        {
            get { return this._paddingBottom; }
            set { this._paddingBottom = value; this.MarkDirty("PaddingBottom"); }
        }

        /// <summary>
        /// Starts false; the metadata types it as Boolean.
        /// </summary>
        private bool _isCollapsable;
        [ClientName("isCollapsable")]
        public bool IsCollapsable
        {
            get { return this._isCollapsable; }
            set { this._isCollapsable = value; this.MarkDirty("IsCollapsable"); }
        }

        /// <summary>
        /// Uses the same exported type and five-name list in the metadata as
        /// SectionHeaderCellInfo's SummaryDisplayMode.
        /// </summary>
        private string _summaryDisplayMode;
        [ClientName("summaryDisplayMode")]
        public string SummaryDisplayMode
        {
            get { return this._summaryDisplayMode; }
            set { this._summaryDisplayMode = value; this.MarkDirty("SummaryDisplayMode"); }
        }

		#region Constructors
        /// <summary>
        /// Sets nothing, so strings start null, ints start at 0 and the flag starts false.
        /// </summary>
        public SectionHeaderDescription()
        {
        }
		#endregion Constructors
    }
}
