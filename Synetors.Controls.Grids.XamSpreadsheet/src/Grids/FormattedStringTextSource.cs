using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using Synetors.Controls.Grids;
using Synetors.Documents.Excel;
namespace Synetors.Controls.Grids
{
    internal class FormattedStringTextSource : IGTextSource
    {
        #region Members

        // FEH is declared as a field to avoid additional memory allocations
        // during parsing.
        private FormattedString _formattedString;

        // Unformatted text is declared as a field to avoid additional memory
        // allocations during parsing.
        private string _unformattedText;

        // Length is declared as a field to avoid additional memory
        // allocations during parsing.
        private int _length;

        // Enumerator is declared as a field to avoid additional memory
        // allocations during parsing.
        private IEnumerator<FormattedStringFont> _enumerator;

        // Cache commonly used text run properties that have already been
        // generated for a particular FEH.
        private Collections.WeakDictionary<FormattedStringFont, IGTextRunProperties> _cachedRunProperties;

        private bool _forceSingleLine = false;

        private WorksheetCellFormatData _format;

        private List<UnderlineThicknessInfo> _underlineThicknesses;

        private IWorkbookBrushFactory _brushFactory;
        #endregion // Members
        #region Constructor

        internal FormattedStringTextSource(FormattedString formattedString, WorksheetCellFormatData format, bool forceSingleLine, IWorkbookBrushFactory brushFactory)
        {
            _brushFactory = brushFactory;
            _format = format;
            _formattedString = formattedString;
            _unformattedText = formattedString.UnformattedString;
            _cachedRunProperties = new Collections.WeakDictionary<FormattedStringFont, IGTextRunProperties>( true, false);
            _length = _unformattedText.Length;
            _forceSingleLine = forceSingleLine;
            // When the text ends in a line break, Length is extended by the break's size, so the
            // source reports one more break after the real text; GetTextRun serves those extra
            // indexes as an end-of-line run. Single-line mode skips this because its breaks are
            // hidden.
            if (_length > 0 && !forceSingleLine)
            {
                if (_unformattedText[_length - 1] == '\r')
                {
                    _length++;
                }
                else if (_length > 1 && _unformattedText[_length - 2] == '\r' && _unformattedText[_length - 1] == '\n')
                {
                    _length += 2;
                }
                else if (_unformattedText[_length - 1] == '\n')
                {
                    _length++;
                }
            }

            FontUnderlineStyle underlineStyle = FontUnderlineStyle.None;
            List<TextRun> currentUnderlineRuns = null;

            List<UnderlineThicknessInfo> underlineThicknesses = new List<UnderlineThicknessInfo>();
            int underlineStart = 0;
            int underlineEnd = 0;
            bool hasDoubleUnderline = false;
            // This first pass groups consecutive runs into spans that are underlined or not
            // underlined. Each underlined span gets one thickness, so the line keeps the same
            // weight across font changes inside it.
            foreach ( FormattedStringFont font in formattedString.GetFormattingRuns() )
            {
                FontUnderlineStyle style = font.UnderlineStyle;
                if (style == FontUnderlineStyle.Default)
                    style = FontUnderlineStyle.None;

                // The list is created lazily on the first style change. It is never needed while
                // every run stays un-underlined.
                if ( style != underlineStyle )
                {
                    if ( currentUnderlineRuns == null )
                    {
                        // If we need more runs, add one.
                        currentUnderlineRuns = new List<TextRun>();
                    }
                }

                if ( underlineStyle != style )
                {
                    // A span only closes when switching between underlined and not underlined.
                    // Going from single to double underline keeps the span open and only sets the
                    // double flag.
                    if ( underlineStyle == FontUnderlineStyle.None || style == FontUnderlineStyle.None )
                    {
                        // The underline thicknesses are gathered during the first pass through the text runs.
                        if (underlineStyle != FontUnderlineStyle.None)
                        {
                            double thickness = CalculateUnderlineThickness(underlineStyle, currentUnderlineRuns, underlineThicknesses);
                            // End is inclusive, so it is one less than the exclusive end of the
                            // last run in the span.
                            underlineThicknesses.Add(new UnderlineThicknessInfo(underlineStart, underlineEnd - 1, thickness, hasDoubleUnderline));
                        }

                        underlineStyle = style;
                        currentUnderlineRuns.Clear();
                        underlineStart = font.StartIndex;
                        hasDoubleUnderline = false;
                    }

                    hasDoubleUnderline = hasDoubleUnderline || SpreadsheetUtilities.IsDoubleUnderlineStyle(style);
                }

                // Runs are created with no underline and are used only to measure widths for the
                // thickness average.
                if ( underlineStyle != FontUnderlineStyle.None )
                {
                    // Create a run with no underline. We will then draw the underlines seperately. This ensures that the underlines are
                    // consistent across run boundries with different fonts and if the bounding box of the glyphs is different on
                    // the fonts. It also prevents problems with underlines when some fonts don't support them. e.g. With Webdings, even
                    // if you have Single Underline, Double Underline, Single Accounting and Double Accounting formats, the entire
                    // cell appears to have no underlines.
                    IGTextRunProperties runProps = SpreadsheetUtilities.CreateTextRunProperties(
                        new FormattedStringFontResolved(font, format),
                        formattedString.Workbook, 
                        brushFactory,
                        FontUnderlineStyle.None);
                    
                    currentUnderlineRuns.Add( new TextCharacters( _unformattedText, font.StartIndex, font.Length, runProps ) );
                }

                underlineEnd = font.StartIndex + font.Length;
            }

            // If we still have some runs left to process, do it now.
            if ( underlineStyle != FontUnderlineStyle.None )
            {
                double thickness = CalculateUnderlineThickness(underlineStyle, currentUnderlineRuns, underlineThicknesses);
                underlineThicknesses.Add(new UnderlineThicknessInfo(underlineStart, underlineEnd - 1, thickness, hasDoubleUnderline));
            }

            _underlineThicknesses = underlineThicknesses;
        }
        #endregion // Constructor

        #region Length
        /// <summary>
        /// Returns the length of the underlying text.
        /// </summary>
        public override int Length { get { return _length; } }

        #endregion // Length

        #region GetPrecedingText
        /// <summary>
        /// This function is not used. Retrieves the preceeding text starting with the character before the given index.
        /// </summary>
        /// <param name="textSourceCharacterIndexLimit">Index of the character in the text source.</param>
        /// <returns>This function is not used. Returns null.</returns>
        public override TextSpan<CultureSpecificCharacterBufferRange> GetPrecedingText(int textSourceCharacterIndexLimit)
        {
            return null;
        }
        #endregion // GetPrecedingText

        #region GetTextEffectCharacterIndexFromTextSourceCharacterIndex
        /// <summary>
        /// Calculate the TextSource index for the TextEffect character.
        /// </summary>
        /// <param name="textSourceCharacterIndex">The character index of the first character in the text effect.</param>
        /// <returns>Returns the given index.</returns>
        public override int GetTextEffectCharacterIndexFromTextSourceCharacterIndex(int textSourceCharacterIndex)
        {
            return textSourceCharacterIndex;
        }
        #endregion // GetTextEffectCharacterIndexFromTextSourceCharacterIndex

        #region GetTextRun
        /// <summary>
        /// Provides the text run with the character index passed in.
        /// </summary>
        /// <param name="textSourceCharacterIndex">Character index for the text run being requested.</param>
        /// <returns>Text run with given index.</returns>
        public override TextRun GetTextRun(int textSourceCharacterIndex)
        {
            #region Text Run Retrieval

            // This block initializes the enumerator or set the iterator to the
            // correct location in the enumerator.
            if (this._enumerator == null || textSourceCharacterIndex < this._enumerator.Current.StartIndex)
            {
                this._enumerator = this._formattedString.GetFormattingRuns().GetEnumerator();
                if (!_enumerator.MoveNext())
                    this._enumerator = null;
            }

            if (this._enumerator != null)
            {
                // This block moves to the correct FEH object. It stops when the next
                // FEH is outside of the character index region.
                while (textSourceCharacterIndex >= this._enumerator.Current.StartIndex + this._enumerator.Current.Length)
                {
                    if (!this._enumerator.MoveNext())
                    {
                        this._enumerator = null;
                        break;
                    }
                }

                // If the iterator is functining after other iterations there may be text
                // that occoured and needs to be skipped e.g. "Always" -> "S" was already queried.
                if (this._enumerator != null)
                {
                    FormattedStringFont font = this._enumerator.Current;
                    int start = font.StartIndex;
                    int length = font.Length;

                    int lineEnd;
                    // This splits the formatting run at each line break, so a single
                    // TextCharacters run never spans a break. The loop finds the line segment that
                    // holds the requested index.
                    while ((lineEnd = SpreadsheetUtilities.IndexOfCarriageReturn(_unformattedText, start, length)) >= 0)
                    {
                        if (textSourceCharacterIndex < lineEnd)
                        {
                            length = lineEnd - start;
                            break;
                        }

                        int newLine = 1;

                        // A "\r\n" pair counts as one break only when both characters lie inside
                        // this formatting run. A pair split across two runs is treated as two
                        // separate breaks.
                        if (_unformattedText[lineEnd] == '\r' &&
                            lineEnd + 1 < start + length &&
                            _unformattedText[lineEnd + 1] == '\n')
                        {
                            newLine++;
                        }

                        if (textSourceCharacterIndex == lineEnd)
                            return CreateEndOfLine(newLine, font, textSourceCharacterIndex);

                        // The index points at the '\n' of a "\r\n" pair, so only that one
                        // character is returned as the break.
                        if (newLine > 1 && textSourceCharacterIndex == lineEnd + 1)
                            return CreateEndOfLine(1, font, textSourceCharacterIndex);

                        if ( newLine > 1 )
                            lineEnd++;

                        // If reached the length of this FormattedStringFont string
                        if (lineEnd == start + length)
                            break;

                        length -= lineEnd - start + 1;
                        start = lineEnd + 1;
                    }

                    // The caller may ask for an index in the middle of a segment, so the run
                    // starts there and is shortened by the same amount.
                    int currentRunStart = Math.Max(start, textSourceCharacterIndex);

                    return new TextCharacters(_unformattedText, currentRunStart,
                        length - (currentRunStart - start), GetTextRunProperties(font, currentRunStart));
                }
            }

            // This covers indexes past the real text, in the extra range added to Length by the
            // constructor.
            if (textSourceCharacterIndex < _length && _length > _unformattedText.Length)
            {
                int charsToDisplay = _length - _unformattedText.Length;
                // The font is taken from the trailing characters in the real text, so the extra
                // break uses the same formatting as the break it mirrors.
                FormattedStringFont font = _formattedString.GetFont(_unformattedText.Length - charsToDisplay, charsToDisplay);
                return CreateEndOfLine(charsToDisplay, font, textSourceCharacterIndex);
            } 
            #endregion

            // This block occurrs when there are no FEH objects left.
            return IGTextSource.EndOfParagraph;
        }
        #endregion // GetTextRun

        #region Methods

        #region CalculateUnderlineThickness

        /// <summary>
        /// The result is the em-scaled underline thickness averaged over the span and weighted by
        /// each run's rendered width. For example, thicknesses 1.0 and 2.0 with widths 30 and 10
        /// give (30 + 20) / 40 = 1.25. When all runs share one font and size, no measuring is done.
        /// </summary>
        internal static double CalculateUnderlineThickness(FontUnderlineStyle underlineStyle, List<TextRun> textRuns, List<UnderlineThicknessInfo> thicknesses)
        {
            double thickness = 0;
            if ( HasMultipleFonts( textRuns ) )
            {
                double[] fractionsOfFullRun = new double[textRuns.Count];
                double fullRunWidth = 0;
                for ( int i = 0; i < fractionsOfFullRun.Length; i++ )
                {
                    SingleRunTextSource source = new SingleRunTextSource( textRuns[i] );

                    TextRunProperties props = textRuns[i].Properties;
                    IGTextParagraphProperties paraProps = new IGTextParagraphProperties( FlowDirection.LeftToRight, props, TextWrapping.NoWrap, IGTextAlignment.Left );
                    SingleLineFormattedText formattedText = new SingleLineFormattedText(source, props as IGTextRunProperties, paraProps, 0);

                    fullRunWidth += formattedText.WidthIncludingTrailingWhitespace;
                    thickness += props.Typeface.UnderlineThickness * props.FontRenderingEmSize * formattedText.WidthIncludingTrailingWhitespace;
                }

                if ( fullRunWidth > 0 )
                {
                    thickness /= fullRunWidth;
                }
                else
                {
                    // When every run has zero width, the sum stays unscaled and is returned as it
                    // is. The style is only changed locally.
                    underlineStyle = FontUnderlineStyle.None;
                }
            }
            else
            {
                // This needs at least one run. The callers always add the current run before
                // computing.
                TextRunProperties props = textRuns[0].Properties;
                thickness = props.Typeface.UnderlineThickness * props.FontRenderingEmSize;
            }

            return thickness;
        }

        #endregion //CalculateUnderlineThickness

        #region CreateEndOfLine
        /// <summary>
        /// In single-line mode the break characters are hidden instead of ending the line. They
        /// still take up their length, so the indexes stay aligned.
        /// </summary>
        private TextRun CreateEndOfLine(int length, FormattedStringFont font, int textSourceCharacterIndex)
        {
            if (_forceSingleLine)
                return new TextHidden(length);

            return new TextEndOfLine(length, this.GetTextRunProperties(font, textSourceCharacterIndex));
        }
        #endregion // CreateEndOfLine

        private TextRunProperties GetTextRunProperties(FormattedStringFont font, int startingIndex)
        {
            IGTextRunProperties runProps;
            if (!_cachedRunProperties.TryGetValue(font, out runProps))
            {
                // The font underlines come from the data structures which were calculated during the first pass
                // through the text runs.
                if (_underlineThicknesses != null && _underlineThicknesses.Count > 0)
                {
                    FontUnderlineStyle underlineStyle = font.UnderlineStyle;
                    if (underlineStyle != FontUnderlineStyle.None && underlineStyle != FontUnderlineStyle.Default)
                    {
                        double thickness = 0;
                        bool hasMultipleUnderlines = false;
                        for (int i = 0; i < _underlineThicknesses.Count; i++)
                        {
                            // Spans are searched in order, and the first span containing the index
                            // gives the thickness and the double flag. No match leaves the
                            // thickness at 0.
                            if (_underlineThicknesses[i].Contains(startingIndex))
                            {
                                thickness = _underlineThicknesses[i].Thickness;
                                hasMultipleUnderlines = _underlineThicknesses[i].HasDoubleUnderline;
                                break;
                            }
                        }

                        return SpreadsheetUtilities.CreateTextRunProperties(
                            new FormattedStringFontResolved(font, _format),
                            _formattedString.Workbook,
                            _brushFactory,
                            underlineStyle,
                            thickness,
                            hasMultipleUnderlines);
                    }
                }

                _cachedRunProperties[font] = runProps = SpreadsheetUtilities.CreateTextRunProperties(
                    new FormattedStringFontResolved(font, _format),
                    _formattedString.Workbook,
                    _brushFactory);
            }

            return runProps;
        }

        #region HasMultipleFonts

        private static bool HasMultipleFonts( List<TextRun> textRuns )
        {
            if ( textRuns.Count > 1 )
            {
                for ( int i = 1; i < textRuns.Count; i++ )
                {
                    if ( HasSameFont( textRuns[i].Properties, textRuns[i - 1].Properties ) == false )
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion //HasMultipleFonts

        #region HasSameFont

        /// <summary>
        /// Fonts count as the same only when both size and typeface match. Two fonts that differ in
        /// size get the weighted average.
        /// </summary>
        private static bool HasSameFont( TextRunProperties runProps1, TextRunProperties runProps2 )
        {
            return runProps1.FontRenderingEmSize == runProps2.FontRenderingEmSize && runProps1.Typeface == runProps2.Typeface;
        }

        #endregion //HasSameFont	
        #endregion // Methods
    }


    #region SingleRunTextSource

    /// <summary>
    /// This wraps one run as a full text source, so the run can be measured on its own for the
    /// underline average.
    /// </summary>
    internal class SingleRunTextSource : IGTextSource
    {
        private TextRun _run;

        internal SingleRunTextSource( TextRun run )
        {
            _run = run;
        }

        public override int Length
        {
            get { return _run.Length; }
        }

        public override TextSpan<CultureSpecificCharacterBufferRange> GetPrecedingText( int textSourceCharacterIndexLimit )
        {
            return null;
        }

        public override int GetTextEffectCharacterIndexFromTextSourceCharacterIndex( int textSourceCharacterIndex )
        {
            return textSourceCharacterIndex;
        }

        public override TextRun GetTextRun( int textSourceCharacterIndex )
        {
            if ( textSourceCharacterIndex < _run.Length )
            {
                return _run;
            }
            else
            {
                return IGTextSource.EndOfParagraph;
            }
        }
    }

    #endregion SingleRunTextSource

    #region UnderlineThicknessInfo

    /// <summary>
    /// It describes a span of characters with its underline thickness. Start and End are both
    /// inclusive.
    /// </summary>
    internal struct UnderlineThicknessInfo
    {
        internal readonly int Start;
        internal readonly int End;
        internal readonly double Thickness;
        internal readonly bool HasDoubleUnderline;

        internal UnderlineThicknessInfo(int start, int end, double thickness, bool hasDoubleUnderline)
        {
            this.Start = start;
            this.End = end;
            this.Thickness = thickness;
            this.HasDoubleUnderline = hasDoubleUnderline;
        }

        internal bool Contains(int index)
        {
            return this.Start <= index && index <= this.End;
        }
    }

    #endregion //UnderlineThicknessInfo	
}
