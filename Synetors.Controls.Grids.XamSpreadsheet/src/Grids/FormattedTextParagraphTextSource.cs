/*
 * Turns a formatted paragraph into a fixed list of text runs for WPF text formatting and hands
 * them out by character index. The constructor first groups neighbouring formatting runs that
 * share an underline style and measures one underline thickness per group with
 * FormattedStringTextSource.CalculateUnderlineThickness. It then walks the formatting runs again,
 * merging neighbours with the same font data, splitting at line breaks and giving each run the
 * thickness of the group it falls in. TextRunCache builds and reuses run properties, filling unset
 * font values from the workbook's normal style font through FormattedTextFontResolved, and
 * GetTextRun walks the prebuilt list with a remembered cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
    internal class FormattedTextParagraphTextSource : IGTextSource
    {
        /// <summary>
        /// Character count reported to the formatter; it starts as the string length and grows by
        /// one or two when the string ends in a line break.
        /// </summary>
        private int _length;
        /// <summary>
        /// Prebuilt runs in text order; the constructor always adds a TextEndOfParagraph of length
        /// one as the last entry.
        /// </summary>
        private List<TextRun> _runs;
        /// <summary>
        /// Cursor kept between GetTextRun calls: the index into _runs of the last run found, and
        /// the character offset where that run starts, so forward requests resume scanning there
        /// instead of from the first run.
        /// </summary>
        private int _lastRunIndex;
        private int _lastRunOffset;
        private string _unformattedString;
        private Workbook _workbook;

        #region Constructor

        internal FormattedTextParagraphTextSource(Workbook workbook, FormattedTextParagraph formattedString)
        {
            _runs = new List<TextRun>();
            _workbook = workbook;

            TextRunCache textRunCache = new TextRunCache(workbook);

            string unformattedString = formattedString.UnformattedString;

            // Formatting runs are read in order; each run's extent ends where the next run's
            // FirstFormattedCharInOwner begins, or at the string end for the last run.
            List<FormattingRunBase> formattingRuns = formattedString.GetFormattingRuns(workbook);
            

            //	Get the underline thicknesses
            FontUnderlineStyle lastUnderlineStyle = FontUnderlineStyle.None;
            FontUnderlineStyle underlineStyle = FontUnderlineStyle.None;
            List<TextRun> currentUnderlineRuns = null;
            List<UnderlineThicknessInfo> underlineThicknesses = new List<UnderlineThicknessInfo>();
            int underlineStart = 0;
            bool hasDoubleUnderline = false;

            int formattingRunCount = formattingRuns.Count;
            for (int i = 0; i < formattingRunCount; i++)
            {
                FormattingRunBase run = formattingRuns[i];
                int firstCharIndex = run.FirstFormattedCharInOwner;
                // lastCharIndex holds the run's character count rather than an index: a run
                // starting at 3 followed by one at 8 gets 5.
                int lastCharIndex;
                if (i == formattingRunCount - 1)
                    lastCharIndex = unformattedString.Length - firstCharIndex;
                else
                    lastCharIndex = formattingRuns[i + 1].FirstFormattedCharInOwner - firstCharIndex;

                // A run without its own font counts as not underlined, as does a font whose
                // underline style is Default.
                if (run.HasFont)
                {
                    WorkbookFontProxy font = run.GetFontInternal();
                    underlineStyle = font.UnderlineStyle;
                    if (underlineStyle == FontUnderlineStyle.Default)
                        underlineStyle = FontUnderlineStyle.None;
                }
                else
                {
                    underlineStyle = FontUnderlineStyle.None;
                }

                // The group list is created only on the first style change, which is always a
                // change to an underlined style because lastUnderlineStyle starts at None; if no
                // run is underlined it stays null and is never used.
                if (underlineStyle != lastUnderlineStyle && currentUnderlineRuns == null)
                    currentUnderlineRuns = new List<TextRun>();

                if (underlineStyle != lastUnderlineStyle)
                {
                    // Closing an underlined group: its thickness is measured over the runs
                    // gathered for it and recorded for the characters from underlineStart up to
                    // just before this run, so a group from 0 ending where a run at 6 begins
                    // covers 0 through 5.
                    if (lastUnderlineStyle != FontUnderlineStyle.None)
                    {
                        double thickness = FormattedStringTextSource.CalculateUnderlineThickness(lastUnderlineStyle, currentUnderlineRuns, underlineThicknesses);
                        underlineThicknesses.Add(new UnderlineThicknessInfo(underlineStart, firstCharIndex - 1, thickness, hasDoubleUnderline));
                    }

                    lastUnderlineStyle = underlineStyle;
                    currentUnderlineRuns.Clear();
                    underlineStart = firstCharIndex;
                    hasDoubleUnderline = SpreadsheetUtilities.IsDoubleUnderlineStyle(underlineStyle);
                }

                // While inside an underlined group, each run is kept with its font but with no
                // underline and zero thickness, only so CalculateUnderlineThickness can measure
                // the group's glyphs.
                if (lastUnderlineStyle != FontUnderlineStyle.None)
                {
                    // Create a run with no underline. We will then draw the underlines seperately. This ensures that the underlines are
                    // consistent across run boundries with different fonts and if the bounding box of the glyphs is different on
                    // the fonts. It also prevents problems with underlines when some fonts don't support them. e.g. With Webdings, even
                    // if you have Single Underline, Double Underline, Single Accounting and Double Accounting formats, the entire
                    // cell appears to have no underlines.
                    IGTextRunProperties runProps = textRunCache.Create(run.GetFont(_workbook), FontUnderlineStyle.None, 0);
                    currentUnderlineRuns.Add(new TextCharacters(unformattedString, firstCharIndex, lastCharIndex, runProps));
                }
            }
            // The last open group runs to the final character of the string.
            if (lastUnderlineStyle != FontUnderlineStyle.None)
            {
                double thickness = FormattedStringTextSource.CalculateUnderlineThickness(lastUnderlineStyle, currentUnderlineRuns, underlineThicknesses);
                underlineThicknesses.Add(new UnderlineThicknessInfo(underlineStart, unformattedString.Length - 1, thickness, hasDoubleUnderline));
            }


            //	Create the text runs list
            int lastCreatedRunEnd = 0;
            // Second pass: lastCreatedRunEnd marks how far text has been written into _runs; text
            // past it belongs to runs still being merged because they share font data.
            double underlineThickness = 0.0;

            int iThickness = 0;
            int thicknessCount = underlineThicknesses.Count;
            for (int i = 0; i < formattingRunCount; i++)
            {
                FormattingRunBase run = formattingRuns[i];
                int firstCharIndex = run.FirstFormattedCharInOwner;
                int lastCharIndex;
                if (i == formattingRunCount - 1)
                    lastCharIndex = unformattedString.Length - firstCharIndex;
                else
                    lastCharIndex = formattingRuns[i + 1].FirstFormattedCharInOwner - firstCharIndex;

                //	Get the thickness of underlines that are present.
                underlineThickness = 0.0;
                // The groups are in text order and iThickness never moves back, so each lookup
                // resumes where the previous run stopped. A group starting at or after this run's
                // end means no underline (thickness 0); a group ending before this run's start is
                // skipped for good; otherwise its thickness is taken and the index stays so the
                // next run can match the same group. Example: with one group 0 to 4, a run at 0 of
                // length 5 takes its thickness, and a run at 5 of length 3 skips it and gets 0.
                for (; iThickness < thicknessCount; iThickness++)
                {
                    UnderlineThicknessInfo info = underlineThicknesses[iThickness];
                    if (info.Start >= firstCharIndex + lastCharIndex)
                        break;

                    if (info.End >= firstCharIndex)
                    {
                        underlineThickness = info.Thickness;
                        break;
                    }
                }

                // Absolute index of the first line break within this run's extent, or a negative
                // value when there is none.
                int indexOfLineEnd = SpreadsheetUtilities.IndexOfCarriageReturn(unformattedString, firstCharIndex, lastCharIndex);

                // Text from earlier runs is still pending here. It is written out with the
                // previous run's font when this run must start fresh: a line break at index 0, a
                // change in HasFont, or font data that differs; otherwise the pending text simply
                // continues into this run.
                if (lastCreatedRunEnd < firstCharIndex)
                {
                    FormattingRunBase lastRun = formattingRuns[i - 1];

                    bool breakRun = 
                        // New lines should start a new run
                        indexOfLineEnd == 0 ||

                        // Different HasFont property values should start a new run
                        lastRun.HasFont != run.HasFont;

                    
                    if (!breakRun)
                    {
                        breakRun = !lastRun.GetFontInternal().Element.HasSameData(run.GetFontInternal().Element);
                    }

                    if (breakRun)
                    {
                        _runs.Add(new TextCharacters(unformattedString, lastCreatedRunEnd, firstCharIndex - lastCreatedRunEnd,
                                textRunCache.Get(lastRun.GetFont(workbook), underlineThickness)));

                        lastCreatedRunEnd = firstCharIndex;
                    }
                }

                if (indexOfLineEnd >= 0)
                {
                    // if we've reached the end of the line, add a Carriage Return				
                    TextRunProperties props = textRunCache.Get(run.GetFont(workbook), underlineThickness);

                    // handle new lines that are made up of \r\r
                    int newLine = 1;
                    // A \r followed by \n inside the same run forms one two-character break; a
                    // lone \r or \n counts as one character.
                    if (unformattedString[indexOfLineEnd] == '\r' &&
                        indexOfLineEnd < firstCharIndex + lastCharIndex - 1 &&
                        unformattedString[indexOfLineEnd + 1] == '\n')
                    {
                        newLine = 2;
                    }

                    // if we created a run perceding the new line, add it
                    if (indexOfLineEnd > 0)
                    {
                        _runs.Add(new TextCharacters(unformattedString, lastCreatedRunEnd, indexOfLineEnd - lastCreatedRunEnd, props));
                    }

                    _runs.Add(new TextEndOfParagraph(newLine, props));

                    // Written text resumes after the break, so a \r\n break at 7 sets
                    // lastCreatedRunEnd to 9.
                    lastCreatedRunEnd = indexOfLineEnd + newLine;
                }
            }

            _unformattedString = unformattedString;
            _length = unformattedString.Length;

            // create a run for the stuff left over
            if (lastCreatedRunEnd < _length)
            {
                // Trailing text uses the last formatting run's font and the thickness found for
                // the last run in the loop.
                _runs.Add(new TextCharacters(unformattedString, lastCreatedRunEnd,
                                _length - lastCreatedRunEnd,
                                textRunCache.Get(formattingRuns.Last().GetFont(workbook), underlineThickness)));
            }

            // add a new line to the end
            TextRunProperties endProperties = _runs.Count > 0
                                             ? _runs.Last().Properties
                                             : textRunCache.Get(formattingRuns.Last().GetFont(workbook), underlineThickness);
            // The closing paragraph end reuses the last run's properties, or the last formatting
            // run's font when no runs were created.
            _runs.Add(new TextEndOfParagraph(1, endProperties));

            // A trailing \r or \n adds one to the reported length and a trailing \r\n adds two, so
            // "ab\r\n" reports 6 rather than 4.
            if (_length > 0)
            {
                if (unformattedString[_length - 1] == '\r')
                {
                    _length++;
                }
                else if (_length > 1 && unformattedString[_length - 2] == '\r' && unformattedString[_length - 1] == '\n')
                {
                    _length += 2;
                }
                else if (_unformattedString[_length - 1] == '\n')
                {
                    _length++;
                }
            }
        }

        /// <summary>
        /// Builds run properties for workbook fonts. Create always builds new properties, while Get
        /// caches them per font object, so later Get calls for the same font return the first
        /// result whatever thickness they pass.
        /// </summary>
        private class TextRunCache
        {
            private Dictionary<IWorkbookFont, IGTextRunProperties> _cache;
            private Workbook _workbook;

            internal TextRunCache(Workbook workbook)
            {
                _cache = new Dictionary<IWorkbookFont, IGTextRunProperties>();
                _workbook = workbook;
            }

            public IGTextRunProperties Create(IWorkbookFont font, FontUnderlineStyle? preferredUnderlineStyle = null, double? preferredUnderlineThickness = null)
            {
                // Values the given font leaves unset are taken from the workbook's normal style
                // font.
                IWorkbookFont normalFont = _workbook.Styles.NormalStyle.StyleFormat.Font;

                return SpreadsheetUtilities.CreateTextRunProperties(
                    new FormattedTextFontResolved(font, normalFont),
                    _workbook, 
                    WorkbookBrushFactory.CachedSolidColorBrush,
                    preferredUnderlineStyle, preferredUnderlineThickness);
            }

            public TextRunProperties Get(IWorkbookFont font, double? preferredUnderlineThickness = null)
            {
                IGTextRunProperties props;
                if (_cache.TryGetValue(font, out props) == false)
                    _cache[font] = props = Create(font, preferredUnderlineThickness: preferredUnderlineThickness);

                return props;
            }
        }

        /// <summary>
        /// Read-only view that answers each font property from the wrapped font and falls back to
        /// the second font when the value is unset: Default for the defaultable and style values,
        /// null for color info and name, a negative height, or ColorsInternal.Empty for the color.
        /// Every setter, and SetFontFormatting, throws NotSupportedException.
        /// </summary>
        private class FormattedTextFontResolved : IWorkbookFont
        {
            private IWorkbookFont _fallback;
            private IWorkbookFont _font;

            internal FormattedTextFontResolved(IWorkbookFont font, IWorkbookFont fallback)
            {
                _font = font;
                _fallback = fallback;
            }

            public void SetFontFormatting(IWorkbookFont source) { throw new NotSupportedException(); }

            public ExcelDefaultableBoolean Bold
            {
                get
                {
                    ExcelDefaultableBoolean value = _font.Bold;

                    if (value == ExcelDefaultableBoolean.Default)
                        value = _fallback.Bold;

                    return value;
                }
                set { throw new NotSupportedException(); }
            }

            public WorkbookColorInfo ColorInfo
            {
                get
                {
                    WorkbookColorInfo value = _font.ColorInfo;

                    if (value == null)
                        value = _fallback.ColorInfo;

                    return value;
                }
                set { throw new NotSupportedException(); }
            }

            public int Height
            {
                get
                {
                    int value = _font.Height;

                    if (value < 0)
                        value = _fallback.Height;

                    return value;
                }
                set { throw new NotSupportedException(); }
            }

            public ExcelDefaultableBoolean Italic
            {
                get
                {
                    ExcelDefaultableBoolean value = _font.Italic;

                    if (value == ExcelDefaultableBoolean.Default)
                        value = _fallback.Italic;

                    return value;
                }
                set { throw new NotSupportedException(); }
            }

            public string Name
            {
                get
                {
                    string value = _font.Name;

                    if (value == null)
                        value = _fallback.Name;

                    return value;
                }
                set { throw new NotSupportedException(); }
            }

            public ExcelDefaultableBoolean Strikeout
            {
                get
                {
                    ExcelDefaultableBoolean value = _font.Strikeout;

                    if (value == ExcelDefaultableBoolean.Default)
                        value = _fallback.Strikeout;

                    return value;
                }
                set { throw new NotSupportedException(); }
            }

            public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
            {
                get
                {
                    FontSuperscriptSubscriptStyle value = _font.SuperscriptSubscriptStyle;

                    if (value == FontSuperscriptSubscriptStyle.Default)
                        value = _fallback.SuperscriptSubscriptStyle;

                    return value;
                }
                set { throw new NotSupportedException(); }
            }

            public FontUnderlineStyle UnderlineStyle
            {
                get
                {
                    FontUnderlineStyle value = _font.UnderlineStyle;

                    if (value == FontUnderlineStyle.Default)
                        value = _fallback.UnderlineStyle;

                    return value;
                }
                set { throw new NotSupportedException(); }
            }

            public System.Windows.Media.Color Color
            {
                get
                {
                    System.Windows.Media.Color value = _font.Color;

                    if (value == ColorsInternal.Empty)
                        value = _fallback.Color;

                    return value;
                }
                set { throw new NotSupportedException(); }
            }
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
            // The cursor only moves forward, so a request before the cursor's run restarts the
            // scan from the first run.
            if (textSourceCharacterIndex < _lastRunOffset)
            {
                _lastRunIndex = 0;
                _lastRunOffset = 0;
            }

            // Indices past _length get the final end-of-paragraph run.
            if (textSourceCharacterIndex > _length)
                return _runs.Last();

            // Advance until the index falls inside the current run, whose range runs from
            // _lastRunOffset for that run's length.
            while (textSourceCharacterIndex > _lastRunOffset + _runs[_lastRunIndex].Length - 1)
            {
                _lastRunOffset += _runs[_lastRunIndex].Length;
                _lastRunIndex++;
            }

            // An index inside a character run but after its start gets a new run over the
            // remaining characters with the same properties; for a stored run "Hello" at offset 0,
            // index 2 yields three characters from index 2. Paragraph ends, and indices at a run's
            // start, return the stored run itself.
            if (textSourceCharacterIndex > _lastRunOffset &&
                _runs[_lastRunIndex] is TextCharacters)
            {
                return new TextCharacters(
                    _unformattedString,
                    textSourceCharacterIndex,
                    _runs[_lastRunIndex].Length - (textSourceCharacterIndex - _lastRunOffset),
                    _runs[_lastRunIndex].Properties);
            }
            else
            {
                return _runs[_lastRunIndex];
            }
        }
        #endregion // GetTextRun
    }
}
