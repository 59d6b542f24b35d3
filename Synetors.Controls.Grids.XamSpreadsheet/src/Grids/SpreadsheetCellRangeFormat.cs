using System;
using System.Collections.Generic;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Represents format information that applies to active range.
    /// </summary>
    public class SpreadsheetCellRangeFormat : PropertyChangeNotifierExtended
    {
        #region Fields

        /// <summary>
        /// All property reads and writes go through this format object, so every change applies to
        /// the whole active range at once.
        /// </summary>
        private RangeWorksheetCellFormatBase _format;
        /// <summary>
        /// Kept for callers that need the ranges the format covers; it is not invoked anywhere in
        /// this class.
        /// </summary>
        private Func<IEnumerable<SpreadsheetCellRange>> _getRanges;
        /// <summary>
        /// When set, this font is reported by Font instead of the range format's own font.
        /// </summary>
        private IWorkbookFont _fontOverride;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Both arguments are required; a null format or range provider is rejected before any
        /// listener is attached.
        /// </summary>
        internal SpreadsheetCellRangeFormat(RangeWorksheetCellFormatBase format, Func<IEnumerable<SpreadsheetCellRange>> getRanges)
        {
            CoreUtilities.ValidateNotNull(format);
            CoreUtilities.ValidateNotNull(getRanges);

            // Registers this object as a listener on the format so that changes made to it are
            // re-raised as property changes here.
            PropertyChangeListenerList.ManageListenerHelper<RangeWorksheetCellFormatBase>(ref _format, format, this, true);

            _getRanges = getRanges;
        }

        #endregion // Constructor

        #region Base Class Overrides

        /// <summary>
        /// Forwards change notifications from the wrapped format under the same property name, so
        /// bindings on this object update when the range format changes.
        /// </summary>
        internal override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            if (sender == _format)
            {
                this.OnPropertyChanged(property);
            }

            base.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion // Base Class Overrides

        #region Public Properties

        /// <summary>
        /// Gets or sets the horizontal alignment of the cells.
        /// </summary>
        public HorizontalCellAlignment Alignment
        {
            get { return _format.Alignment; }
            set { _format.Alignment = value; }
        }

        /// <summary>
        /// Gets or sets the fill pattern of the cells.
        /// </summary>
        public CellFill Fill
        {
            get { return _format.Fill; }
            set { _format.Fill = value; }
        }

        /// <summary>
        /// Gets the font of the cells.
        /// </summary>
        public IWorkbookFont Font
        {
            // The override takes precedence; clearing it to null falls back to the range format's
            // font.
            get { return _fontOverride ?? _format.Font; }
        }

        /// <summary>
        /// Gets or sets the format string of the cells.
        /// </summary>
        public string FormatString
        {
            get { return _format.FormatString; }
            set { _format.FormatString = value; }
        }

        /// <summary>
        /// Gets or sets the indent level of the cells. The indent level must be an integer value from 0 to 250.
        /// </summary>
        public int Indent
        {
            get { return _format.Indent; }
            set { _format.Indent = value; }
        }
        
        /// <summary>
        /// Gets or sets if the cells should be locked. When <b>True</b> the content and format of the cells will 
        /// be locked so that they cannot be modified when the worksheet is protected. 
        /// </summary>
        public ExcelDefaultableBoolean Locked
        {
            get { return _format.Locked; }
            set { _format.Locked = value; }
        }

        /// <summary>
        /// Gets or sets the rotation in degrees of the text in the cells. This property only supports
        /// rotation values from 0 to 90 and -90. All other values are treated as <b>Vertical</b>.
        /// </summary>
        public int Rotation
        {
            get { return _format.Rotation; }
            set { _format.Rotation = value; }
        }

        /// <summary>
        /// Gets or sets if the text of the cells should be shrunk to fit within their width.
        /// </summary>
        public ExcelDefaultableBoolean ShrinkToFit
        {
            get { return _format.ShrinkToFit; }
            set { _format.ShrinkToFit = value; }
        }

        /// <summary>
        /// Gets or sets the style of the cells.
        /// </summary>
        public WorkbookStyle Style
        {
            get { return _format.Style; }
            set { _format.Style = value; }
        }

        /// <summary>
        /// Gets or sets the vertical alignment of the cells.
        /// </summary>
        public VerticalCellAlignment VerticalAlignment
        {
            get { return _format.VerticalAlignment; }
            set { _format.VerticalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets if the text of the cells is wrapped.
        /// </summary>
        public ExcelDefaultableBoolean WrapText
        {
            get { return _format.WrapText; }
            set { _format.WrapText = value; }
        }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Set the borders for the cells.
        /// </summary>
        public void SetBorders(SpreadsheetCellRangeBorders borders, WorkbookColorInfo borderColor, CellBorderLineStyle borderStyle)
        {
            _format.SetBorders(borders, borderColor, borderStyle);
        }

        #endregion // Public Methods

        #region Internal Methods

        /// <summary>
        /// Raises a Font change only when a different instance is supplied, so setting the same
        /// font twice notifies once.
        /// </summary>
        internal void SetFontOverride(IWorkbookFont font)
        {
            if (font != _fontOverride)
            {
                _fontOverride = font;
                OnPropertyChanged("Font");
            }
        }

        #endregion Internal Methods
    }
}
