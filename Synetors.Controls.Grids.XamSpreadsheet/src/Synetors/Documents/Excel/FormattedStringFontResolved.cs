/*
 * Presents the font of one formatted string run as fully resolved values, falling back to a cell
 * format wherever the run leaves a property unset. Each getter reads the run's own value; when
 * that value holds the unset marker, it returns the matching resolved font value from the
 * WorksheetCellFormatData instead. The markers differ by type: Default for the bold, italic,
 * strikeout, script and underline enums, null for the name and color info, any negative number for
 * the height, and ColorsInternal.Empty for the media color. The object is read-only: every setter
 * and SetFontFormatting throw NotSupportedException.
 */
using System.Windows.Media;
using Synetors.Documents.Excel.Serialization;

namespace Synetors.Documents.Excel
{
    #region FormattedStringFontResolved

    internal class FormattedStringFontResolved : IWorkbookFont
    {
        #region Member Variables

        /// <summary>
        /// Must be non-null whenever the run leaves a property unset, because the fallback reads
        /// from it.
        /// </summary>
        private WorksheetCellFormatData _format;
        /// <summary>
        /// Read on every get and nothing is cached, so each access resolves again against both
        /// sources.
        /// </summary>
        private FormattedStringFont _font;

        #endregion // Member Variables

        #region Constructor

        internal FormattedStringFontResolved( FormattedStringFont font, WorksheetCellFormatData format )
        {
            _font = font;
            _format = format;
        }

        #endregion Constructor

        #region IWorkbookFont Members

        #region SetFontFormatting

        public void SetFontFormatting( IWorkbookFont source )
        {
            throw new System.NotSupportedException();
        }

        #endregion // SetFontFormatting

        #region Bold

        public ExcelDefaultableBoolean Bold
        {
            get
            {
                ExcelDefaultableBoolean value = _font.Bold;

                // Example: a run with Bold set to Default takes the format's resolved bold, while
                // True or False on the run is returned unchanged.
                if ( value == ExcelDefaultableBoolean.Default )
                    value = _format.FontBoldResolved;

                return value;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion // Bold

        #region ColorInfo

        public WorkbookColorInfo ColorInfo
        {
            get
            {
                WorkbookColorInfo value = _font.ColorInfo;

                // Only a null color info falls back; this check is separate from the Empty test
                // the Color getter uses.
                if ( value == null )
                    value = _format.FontColorInfoResolved;

                return value;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion // ColorInfo

        #region Height

        public int Height
        {
            get
            {
                int value = _font.Height;

                // Any negative height counts as unset, while zero and positive heights are
                // returned as stored. Example: -1 falls back to the format's resolved height, and
                // 220 is kept.
                if ( value < 0 )
                    value = _format.FontHeightResolved;

                return value;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion // Height

        #region Italic

        public ExcelDefaultableBoolean Italic
        {
            get
            {
                ExcelDefaultableBoolean value = _font.Italic;

                if ( value == ExcelDefaultableBoolean.Default )
                    value = _format.FontItalicResolved;

                return value;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion // Italic

        #region Name

        public string Name
        {
            get
            {
                string value = _font.Name;

                if ( value == null )
                    value = _format.FontNameResolved;

                return value;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion // Name

        #region Strikeout

        public ExcelDefaultableBoolean Strikeout
        {
            get
            {
                ExcelDefaultableBoolean value = _font.Strikeout;

                if ( value == ExcelDefaultableBoolean.Default )
                    value = _format.FontStrikeoutResolved;

                return value;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion // Strikeout

        #region SuperscriptSubscriptStyle

        public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
        {
            get
            {
                FontSuperscriptSubscriptStyle value = _font.SuperscriptSubscriptStyle;

                if ( value == FontSuperscriptSubscriptStyle.Default )
                    value = _format.FontSuperscriptSubscriptStyleResolved;

                return value;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion // SuperscriptSubscriptStyle

        #region UnderlineStyle

        public FontUnderlineStyle UnderlineStyle
        {
            get
            {
                FontUnderlineStyle value = _font.UnderlineStyle;

                if ( value == FontUnderlineStyle.Default )
                    value = _format.FontUnderlineStyleResolved;

                return value;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion // UnderlineStyle

        #region Color

        public System.Windows.Media.Color Color
        {
            get
            {
                System.Windows.Media.Color value = _font.Color;

                // The fallback takes the format's resolved color info and converts it to a
                // concrete color using the format's workbook.
                if ( value == ColorsInternal.Empty )
                    value = _format.FontColorInfoResolved.GetResolvedColor(_format.Workbook);

                return value;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion // Color

        #endregion // IWorkbookFont Members
    }
    #endregion FormattedStringFontResolved
}
