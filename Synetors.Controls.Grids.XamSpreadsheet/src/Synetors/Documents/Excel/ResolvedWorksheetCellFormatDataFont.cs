/*
 * Exposes a WorksheetCellFormatData through the workbook format interfaces as read-only views of
 * its resolved values. ReadOnlyResolvedWorksheetCellFormatData forwards each format getter to the
 * matching ...Resolved member of the wrapped data. It also hands out a
 * ResolvedWorksheetCellFormatDataFont, which does the same for the font members. Every setter, as
 * well as SetFormatting and SetFontFormatting, throws NotSupportedException. Nothing is cached:
 * each read asks the wrapped data again, and the color and fill-pattern properties are computed
 * from the resolved info on every call. Initialize points an existing wrapper at other data, and
 * the outer wrapper updates its font wrapper in the same step.
 */
using System;
using Synetors.Documents.Excel.BIFF8;
using System.Windows.Media;

namespace Synetors.Documents.Excel
{
    /// <summary>
    /// Font view whose getters return the wrapped data's resolved font values and whose setters all
    /// throw, so callers can read the effective font but never change it through this object.
    /// </summary>
    internal class ResolvedWorksheetCellFormatDataFont : IWorkbookFont
    {
        /// <summary>
        /// The data every getter reads from; Initialize replaces it, so one instance can serve
        /// another format without a new allocation.
        /// </summary>
        WorksheetCellFormatData _format;

        /// <summary>
        /// Shares Initialize with later reuse, so both paths set the same state.
        /// </summary>
        internal ResolvedWorksheetCellFormatDataFont(WorksheetCellFormatData format)
        {
            this.Initialize(format);
        }

        /// <summary>
        /// Called by the constructor and by ReadOnlyResolvedWorksheetCellFormatData.Initialize when
        /// that wrapper is pointed at other data, so the two views always read the same data.
        /// </summary>
        internal void Initialize(WorksheetCellFormatData format)
        {
            _format = format;
        }

        #region IWorkbookFont Members

        /// <summary>
        /// Copying formatting into this view is refused in the same way as the setters.
        /// </summary>
        public void SetFontFormatting(IWorkbookFont source)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each font getter from here through UnderlineStyle forwards to the same-named
        /// Font...Resolved member of the wrapped data, and each setter throws; only Color below
        /// does extra work.
        /// </summary>
        public ExcelDefaultableBoolean Bold
        {
            get
            {
                return _format.FontBoldResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public WorkbookColorInfo ColorInfo
        {
            get
            {
                return _format.FontColorInfoResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public int Height
        {
            get
            {
                return _format.FontHeightResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ExcelDefaultableBoolean Italic
        {
            get
            {
                return _format.FontItalicResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string Name
        {
            get
            {
                return _format.FontNameResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ExcelDefaultableBoolean Strikeout
        {
            get
            {
                return _format.FontStrikeoutResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
        {
            get
            {
                return _format.FontSuperscriptSubscriptStyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public FontUnderlineStyle UnderlineStyle
        {
            get
            {
                return _format.FontUnderlineStyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IFont Members

        /// <summary>
        /// Computed rather than forwarded: GetResolvedColor turns the resolved ColorInfo into a
        /// Color using the wrapped data's Workbook, so the result depends on that workbook as well
        /// as on the color info.
        /// </summary>
        public Color Color
        {
            get
            {
                return this.ColorInfo.GetResolvedColor(_format.Workbook);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }

    /// <summary>
    /// Read-only cell format view whose font is exposed through a
    /// ResolvedWorksheetCellFormatDataFont that tracks the same data.
    /// </summary>
    internal class ReadOnlyResolvedWorksheetCellFormatData : IWorksheetCellFormat
    {
        /// <summary>
        /// Source for every getter below; Initialize keeps it in step with the font wrapper's data.
        /// </summary>
        WorksheetCellFormatData _format;
        /// <summary>
        /// Created on the first Initialize and reused after that.
        /// </summary>
        ResolvedWorksheetCellFormatDataFont _font;

        /// <summary>
        /// Goes through Initialize, whose null check on _font makes this first call create the font
        /// wrapper.
        /// </summary>
        internal ReadOnlyResolvedWorksheetCellFormatData(WorksheetCellFormatData format)
        {
            this.Initialize(format);
        }

        internal void Initialize(WorksheetCellFormatData format)
        {
            _format = format;

            // Reusing the font wrapper keeps Font returning the same object across Initialize
            // calls. A caller still holding that object after the view is repointed therefore
            // reads the new data, not the old.
            if (null == _font)
                _font = new ResolvedWorksheetCellFormatDataFont(format);
            else
                _font.Initialize(format);
        }

        #region IWorksheetCellFormat Members

        /// <summary>
        /// Formatting cannot be copied into this view; it throws like every setter.
        /// </summary>
        public void SetFormatting(IWorksheetCellFormat source)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Alignment and every property through WrapText follow one pattern: the getter returns the
        /// same-named ...Resolved member of the wrapped data, and the setter throws
        /// NotSupportedException.
        /// </summary>
        public HorizontalCellAlignment Alignment
        {
            get
            {
                return _format.AlignmentResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public WorkbookColorInfo BottomBorderColorInfo
        {
            get
            {
                return _format.BottomBorderColorInfoResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public CellBorderLineStyle BottomBorderStyle
        {
            get
            {
                return _format.BottomBorderStyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public WorkbookColorInfo DiagonalBorderColorInfo
        {
            get
            {
                return _format.DiagonalBorderColorInfoResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public DiagonalBorders DiagonalBorders
        {
            get
            {
                return _format.DiagonalBordersResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public CellBorderLineStyle DiagonalBorderStyle
        {
            get
            {
                return _format.DiagonalBorderStyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The Fill returned here is also the input for FillPattern and for both fill pattern
        /// colors below, which derive their values from it on each read.
        /// </summary>
        public CellFill Fill
        {
            get
            {
                return _format.FillResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Get-only, and it returns the same wrapper instance every time.
        /// </summary>
        public IWorkbookFont Font
        {
            get
            {
                return _font;
            }
        }

        public WorksheetCellFormatOptions FormatOptions
        {
            get
            {
                return _format.FormatOptionsResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string FormatString
        {
            get
            {
                return _format.FormatStringResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public int Indent
        {
            get
            {
                return _format.IndentResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public WorkbookColorInfo LeftBorderColorInfo
        {
            get
            {
                return _format.LeftBorderColorInfoResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public CellBorderLineStyle LeftBorderStyle
        {
            get
            {
                return _format.LeftBorderStyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ExcelDefaultableBoolean Locked
        {
            get
            {
                return _format.LockedResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public WorkbookColorInfo RightBorderColorInfo
        {
            get
            {
                return _format.RightBorderColorInfoResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public CellBorderLineStyle RightBorderStyle
        {
            get
            {
                return _format.RightBorderStyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public int Rotation
        {
            get
            {
                return _format.RotationResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ExcelDefaultableBoolean ShrinkToFit
        {
            get
            {
                return _format.ShrinkToFitResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public WorkbookStyle Style
        {
            get
            {
                return _format.StyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public WorkbookColorInfo TopBorderColorInfo
        {
            get
            {
                return _format.TopBorderColorInfoResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public CellBorderLineStyle TopBorderStyle
        {
            get
            {
                return _format.TopBorderStyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public VerticalCellAlignment VerticalAlignment
        {
            get
            {
                return _format.VerticalAlignmentResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ExcelDefaultableBoolean WrapText
        {
            get
            {
                return _format.WrapTextResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region ICellFormat Members

        /// <summary>
        /// The ICellFormat color members are derived: each border color passes its resolved color
        /// info to the wrapped data's GetColor. DiagonalBorderColor, LeftBorderColor,
        /// RightBorderColor and TopBorderColor work the same way.
        /// </summary>
        public Color BottomBorderColor
        {
            get
            {
                return _format.GetColor(this.BottomBorderColorInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Color DiagonalBorderColor
        {
            get
            {
                return _format.GetColor(this.DiagonalBorderColorInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Not stored separately; on every read, the wrapped data's GetFillPattern maps the
        /// resolved Fill to a pattern style.
        /// </summary>
        public FillPatternStyle FillPattern
        {
            get
            {
                return _format.GetFillPattern(this.Fill);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Color FillPatternBackgroundColor
        {
            get
            {
                // Takes two steps: GetFileFormatFillPatternColor picks a color info from the
                // resolved Fill, and GetColor turns it into a Color. The background and foreground
                // properties differ only in the second argument, which is true here and false for
                // the foreground.
                return _format.GetColor(_format.GetFileFormatFillPatternColor(this.Fill, true, false));
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Color FillPatternForegroundColor
        {
            get
            {
                // Same two steps as the background color, with false as the second argument.
                return _format.GetColor(_format.GetFileFormatFillPatternColor(this.Fill, false, false));
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Color LeftBorderColor
        {
            get
            {
                return _format.GetColor(this.LeftBorderColorInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Color RightBorderColor
        {
            get
            {
                return _format.GetColor(this.RightBorderColorInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Color TopBorderColor
        {
            get
            {
                return _format.GetColor(this.TopBorderColorInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }
}
