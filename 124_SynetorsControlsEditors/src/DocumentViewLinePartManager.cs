/*
 * Builds the visual content of one document view line from a sequence of text and whitespace runs,
 * and answers hit-testing queries against it. AddText and AddWhitespace append part records to
 * PartInfoList, each starting at the running pixel length, and grow the running line width and
 * height. FinalizeContent merges adjacent compatible parts into a separate list and draws that
 * list into DocumentViewLineVisual, which must be assigned before the call. The offset and index
 * conversions walk the unmerged PartInfoList and re-measure text one character at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using SyntaxParsing = Synetors.SyntaxParsing;
using Synetors.Documents;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Synetors.Controls.Editors
{
    internal class DocumentViewLinePartManager
    {
        #region Member Variables

        private List<DocumentViewLinePartInfo> _partInfoList;
        private readonly char TABCHAR = '\t';
        private readonly char SPACECHAR = ' ';
        /// <summary>
        /// Matches the first character that is not a space; AddWhitespace uses it to find where a
        /// run of spaces ends.
        /// </summary>
        private static Regex s_firstNonSpaceRegex = SyntaxParsing.Utilities.CreateRegexCompiled(@"[^\x20]");
        /// <summary>
        /// Matches the first space or tab; AddWhitespace uses it to find where a run of other
        /// whitespace characters ends.
        /// </summary>
        private static Regex s_firstSpaceOrTabRegex = SyntaxParsing.Utilities.CreateRegexCompiled(@"[ \t]");

        private CultureInfo _cultureInfo;
        private FlowDirection _flowDirection;
        private double _tabExtent;
        /// <summary>
        /// Running x position in pixels, equal to the sum of the widths of all parts added so far.
        /// It becomes the Left of the next part and is reported as LineWidth.
        /// </summary>
        private double _currentPixelLength;
        /// <summary>
        /// Height of the tallest part measured so far; it starts at 0.
        /// </summary>
        private double _currentHeight;
        private double _averageCharacterHeight;
        private TextDocumentAppearance _defaultAppearance;

        private DocumentViewLine _viewLine;
        private DocumentViewLineVisual _documentViewLineVisual;

        #endregion Member Variables

        #region Constructor

        internal DocumentViewLinePartManager(DocumentViewLine viewLine, CultureInfo cultureInfo, FlowDirection flowDirection, double tabExtent, TextDocumentAppearance defaultAppearance)
        {
            _viewLine = viewLine;
            _cultureInfo = cultureInfo;
            _flowDirection = flowDirection;
            _tabExtent = tabExtent;
            _defaultAppearance = defaultAppearance;
            // Measured once here and used as the lower bound for LineHeight.
            _averageCharacterHeight = defaultAppearance.GetStringSize("W", true).Height;
        }

        #endregion Constructor 

        #region Properties

        #region CultureInfo

        internal CultureInfo CultureInfo
        {
            get { return _cultureInfo; }
        }

        #endregion CultureInfo

        #region DefaultAppearance

        internal TextDocumentAppearance DefaultAppearance
        {
            get { return _defaultAppearance; }
        }

        #endregion DefaultAppearance

        #region DocumentViewLineVisual

        internal DocumentViewLineVisual DocumentViewLineVisual
        {
            get { return _documentViewLineVisual; }
            set { _documentViewLineVisual = value; }
        }

        #endregion DocumentViewLineVisual

        #region FlowDirection

        internal FlowDirection FlowDirection
        {
            get { return _flowDirection; }
        }

        #endregion FlowDirection

        #region GetParts

        /// <summary>
        /// Yields the unmerged parts in the order they were added, not the merged list built in
        /// FinalizeContent.
        /// </summary>
        internal IEnumerable<IDocumentViewLinePart> GetParts()
        {
            foreach (var part in PartInfoList)
            {
                yield return part;
            }
        }

        #endregion GetParts

        #region LineHeight

        internal double LineHeight
        {
            // An empty line, or one holding only short parts, still gets at least the height of a
            // W in the default appearance.
            get { return Math.Max(_currentHeight, _averageCharacterHeight); }
        }

        #endregion LineHeight

        #region LineWidth

        internal double LineWidth
        {
            get { return _currentPixelLength; }
        }

        #endregion LineWidth

        #region TabExtent

        internal double TabExtent
        {
            get { return _tabExtent; }
        }

        #endregion TabExtent

        #region ViewLine

        internal DocumentViewLine ViewLine
        {
            get { return _viewLine; }
        }

        #endregion ViewLine

        #region Private Properties

        #region PartInfoList

        private List<DocumentViewLinePartInfo> PartInfoList
        {
            get 
            {
                if (_partInfoList == null)
                    _partInfoList = new List<DocumentViewLinePartInfo>();

                return _partInfoList;
            }
        }

        #endregion PartInfoList

        #endregion Private Properties

        #endregion Properties

        #region Methods

        #region Internal Methods

        /// <summary>
        /// Measures the text with the given appearance and records it as one Text part at the
        /// current x position, with a FormattedText built from the same appearance. It then
        /// advances the running width by the measured width and raises the running height if this
        /// text is taller.
        /// </summary>
        internal void AddText(string text, TextDocumentAppearance appearance)
        {
            // the size is calculated from the metrics of the appearance
            Size textSize = appearance.GetStringSize(text, true);

            DocumentViewLinePartInfo partInfo = null;
            partInfo = new DocumentViewLinePartInfo(_viewLine, DocumentViewLinePartType.Text, text, _currentPixelLength, appearance);

            FormattedText formattedText = this.GetFormattedTextHelper(partInfo);
            partInfo.FormattedText = formattedText;
            // The width comes from GetStringSize rather than from the FormattedText, so all later
            // offsets use the appearance's own metrics.
            partInfo.Width = textSize.Width;
            PartInfoList.Add(partInfo);

            _currentPixelLength = _currentPixelLength + partInfo.Width;

            double textHeight = textSize.Height;
            _currentHeight = Math.Max(_currentHeight, textHeight);
        }

        /// <summary>
        /// Splits a whitespace string into single tabs, runs of spaces and runs of other
        /// characters, and appends each in order. It returns the width of the last part added, or 0
        /// for an empty string.
        /// </summary>
        internal double AddWhitespace(string whitespace, TextDocumentAppearance appearance)
        {
            int count = whitespace.Length;
            int i = 0;
            Size size = appearance.GetStringSize(" ");
            double spaceExtent = size.Width;

            // the width actually taken by the last processed portion is returned
            double actualTabWidth = 0;

            while (i < count)
            {
                if (whitespace[i] == this.TABCHAR)
                {
                    // we need to inline the tab and offset it so it uses the tab extent even if the previous characters are
                    // larger (since we combine the whitespace)
                    double tabLength = spaceExtent * _tabExtent;
                    // The offset is the distance to the next tab stop. Example: a space 7 wide and
                    // a tab extent of 4 give tabLength 28; at x = 35 the remainder is 7, so this
                    // tab is 21 wide and x becomes 56. At x = 56 the remainder is 0, so the tab
                    // takes a full 28.
                    double offset = tabLength - ModDoubles(_currentPixelLength, tabLength);

                    // Each tab becomes its own Whitespace part whose width is the computed offset
                    // rather than a measured string.
                    DocumentViewLinePartInfo tabPart = new DocumentViewLinePartInfo(_viewLine, DocumentViewLinePartType.Whitespace, whitespace.Substring(i, 1), _currentPixelLength, appearance, offset);                    
                    
                    PartInfoList.Add(tabPart);
                    _currentPixelLength = _currentPixelLength + offset;
                    i = i + 1;
                    actualTabWidth = offset;
                }
                else if (whitespace[i] == this.SPACECHAR)
                {
                    // space chars in the whitespace should be combined and measured like all the other whitespace portions.
                    int countSpaces = 0;
                    // A run of spaces ends at the first non-space at or after i, or at the end of
                    // the string; for a string of two spaces and then a tab, i = 0 gives 2 spaces.
                    Match nextNonSpaceMatch = s_firstNonSpaceRegex.Match(whitespace, i);
                    if (nextNonSpaceMatch.Success)
                        countSpaces = nextNonSpaceMatch.Index - i;
                    else
                        countSpaces = count - i;


                    // The space run is added as a Text part of the same length, so it is measured
                    // like text and is hit-tested character by character.
                    this.AddText("".PadRight(countSpaces), appearance);       

                    // increment for the loop
                    i += countSpaces;

                    actualTabWidth = PartInfoList[PartInfoList.Count - 1].Width;
                }
                else
                {
                    int countOtherWhitespace = 0;
                    // Characters that are neither space nor tab are grouped up to the next space
                    // or tab and are also added as text.
                    Match nextSpaceOrTabMatch = s_firstSpaceOrTabRegex.Match(whitespace, i);
                    if (nextSpaceOrTabMatch.Success)
                        countOtherWhitespace = nextSpaceOrTabMatch.Index - i;
                    else
                        countOtherWhitespace = count - i;

                    this.AddText(whitespace.Substring(i, countOtherWhitespace), appearance);

                    // increment for the loop
                    i = i + countOtherWhitespace;

                    actualTabWidth = PartInfoList[PartInfoList.Count - 1].Width;
                }

                // update the height;
                double height = size.Height;
                // Each pass also raises the line height to at least the height of one space in
                // this appearance.
                _currentHeight = Math.Max(_currentHeight, height);
            }

            return actualTabWidth;
        }

        #endregion Internal Methods

        #region Private Methods

        #region CompressPartInfoList

        /// <summary>
        /// Merges consecutive parts that IsCompatibleWith accepts into new part records, leaving
        /// the input list and its records unchanged. A merged Text part carries the concatenated
        /// text and the summed widths; a merged Whitespace part keeps only the first part's text
        /// and sums the widths. A record is flushed when an incompatible part arrives and once more
        /// after the loop, and each flushed record gets a fresh FormattedText. An empty input gives
        /// an empty list.
        /// </summary>
        private List<DocumentViewLinePartInfo> CompressPartInfoList(List<DocumentViewLinePartInfo> partInfoList)
        {
            List<DocumentViewLinePartInfo> compressedPartInfoList = new List<DocumentViewLinePartInfo>(partInfoList.Count);
            bool newStringShouldBeAdded = false;
            DocumentViewLinePartInfo lastPartInfo = null;
            foreach (DocumentViewLinePartInfo currentPartInfo in partInfoList)
            {
                switch (currentPartInfo.PartType)
                {
                    case DocumentViewLinePartType.Text:
                        {
                            newStringShouldBeAdded = false;
                            if (lastPartInfo == null)
                                newStringShouldBeAdded = true;
                            else
                                if (lastPartInfo.IsCompatibleWith(currentPartInfo) == false)
                                    newStringShouldBeAdded = true;

                            if (newStringShouldBeAdded)
                            {
                                //add the last string info to the compressedInfo list
                                if (lastPartInfo != null)
                                {
                                    //update the formatted text
                                    UpdatePartInfoFormattedText(lastPartInfo);
                                    compressedPartInfoList.Add(lastPartInfo);
                                }

                                //create a new partInfo
                                lastPartInfo = new DocumentViewLinePartInfo(currentPartInfo.ViewLine, currentPartInfo.PartType, currentPartInfo.Text, currentPartInfo.Left, currentPartInfo.Appearance);
                                lastPartInfo.Width = currentPartInfo.Width;
                            }
                            else
                            {
                                //append the new character   
                                // Append the text without recomputing the width. We already know it
                                // since we will just add it on to the width which is calculated in 
                                // the line below.
                                //
                                lastPartInfo.AppendText(currentPartInfo.Text);
                                
                                lastPartInfo.Width = lastPartInfo.Width + currentPartInfo.Width;
                            }

                            break;
                        }
                    case DocumentViewLinePartType.Whitespace:
                        {
                            newStringShouldBeAdded = false;
                            if (lastPartInfo == null)
                                newStringShouldBeAdded = true;
                            else
                                if (lastPartInfo.IsCompatibleWith(currentPartInfo) == false)
                                    newStringShouldBeAdded = true;

                            if (newStringShouldBeAdded)
                            {
                                //add the last string info to the compressedInfo list
                                if (lastPartInfo != null)
                                {
                                    //update the formatted text
                                    UpdatePartInfoFormattedText(lastPartInfo);
                                    compressedPartInfoList.Add(lastPartInfo);
                                }

                                //create a new partInfo
                                lastPartInfo = new DocumentViewLinePartInfo(currentPartInfo.ViewLine, currentPartInfo.PartType, currentPartInfo.Text, currentPartInfo.Left, currentPartInfo.Appearance, currentPartInfo.Width);
                            }
                            else
                            {
                                lastPartInfo.Width = lastPartInfo.Width + currentPartInfo.Width;
                            }
                            break;
                        }
                }
            }

            if (lastPartInfo != null)
            {
                //update the formatted text
                UpdatePartInfoFormattedText(lastPartInfo);
                compressedPartInfoList.Add(lastPartInfo);
            }
            return compressedPartInfoList;
        }

        #endregion CompressPartInfoList

        #region FinalizeContent

        /// <summary>
        /// Draws the merged parts from left to right into DocumentViewLineVisual, starting at x = 0
        /// and advancing by each part's width. PartInfoList is not replaced, so the hit-testing
        /// methods keep working on the unmerged parts.
        /// </summary>
        internal void FinalizeContent()
        {
            List<DocumentViewLinePartInfo> compressedPartInfoList = CompressPartInfoList(this.PartInfoList);


            DrawingContext dc = this.DocumentViewLineVisual.RenderOpen();

            double left = 0;
            foreach (DocumentViewLinePartInfo info in compressedPartInfoList)
            {
                switch (info.PartType)
                {
                    case DocumentViewLinePartType.Text:
                        FormattedText formattedText = info.FormattedText;

                        // The background rectangle spans the part's width and the visual's height
                        // without margins, and it is drawn before the text so the glyphs stay on
                        // top of it.
                        if (info.Appearance.IsBackgroundSet)
                        {
                            dc.DrawRectangle(info.Appearance.Background, null, new Rect(left, 0, info.Width, this.DocumentViewLineVisual.HeightWithoutMargins));
                        }

                        dc.DrawText(formattedText, new Point(left, 0));
                        left += info.Width;
                        break;
                    
                    case DocumentViewLinePartType.Whitespace:
                        {
                            // whitespace is not rendered here
                            left += info.Width;
                            break;
                        }
                    }
                }

            // Closing the context commits the drawing to the visual; nothing drawn above takes
            // effect until this call.
            dc.Close();
        }

        #endregion FinalizeContent

        #region GetCharacterIndexFromXOffset

        /// <summary>
        /// Returns the character index nearest to xOffset by walking the parts in order and
        /// re-measuring each text character individually. An index is returned once xOffset lies
        /// left of that character's midpoint. Example: with characters 8 wide and xOffset 11, the
        /// first midpoint at 4 is passed and the second at 12 is not, so the result is 1. Each
        /// Whitespace part counts as one character, and an offset past the end returns the total
        /// character count.
        /// </summary>
        internal int GetCharacterIndexFromXOffset(double xOffset)
        {
            double totalLength = 0;
            int currentIndex = 0;

            foreach (DocumentViewLinePartInfo partInfo in this.PartInfoList)
            {
                TextDocumentAppearance appearance = partInfo.Appearance;

                switch (partInfo.PartType)
                {
                    case DocumentViewLinePartType.Text:
                        string text = partInfo.Text;
                        int textLength = text.Length;

                        for (int i = 0; i < textLength; i++)
                        {
                            double charLength = appearance.GetStringSize(text.Substring(i, 1)).Width;
                            if (totalLength + charLength / 2 > xOffset)
                                return currentIndex;

                            currentIndex++;
                            totalLength += charLength;

                            // For proportional fonts, the pair kerning between this character and
                            // the previous one in the same part is taken off the running length.
                            // Kerning across a part boundary is not applied.
                            if (appearance.IsFontFixedSize == false && i > 0)
                                totalLength -= appearance.GetCharacterPairKerningAdjustment(text[i - 1], text[i]);
                        }
                        break;
                    
                    case DocumentViewLinePartType.Whitespace:
                        if (totalLength + partInfo.Width / 2 > xOffset)
                            return currentIndex;

                        currentIndex++;
                        totalLength += partInfo.Width;
                        break;
                }
            }

            return currentIndex;
        }

        #endregion GetCharacterIndexFromXOffset

        #region GetFormattedTextHelper

        /// <summary>
        /// Builds a FormattedText for the part's text using this manager's culture and flow
        /// direction and the appearance's typeface, size and foreground. Italic and bold are then
        /// applied across the whole text when the appearance flags ask for them.
        /// </summary>
        private FormattedText GetFormattedTextHelper(DocumentViewLinePartInfo partInfo)
        {
            TextDocumentAppearance appearance = partInfo.Appearance;

            FormattedText formattedText = new FormattedText(
                partInfo.Text,
                _cultureInfo,
                _flowDirection,
                appearance.Typeface,
                appearance.FontSize,
                appearance.Foreground);

            if (appearance.FontItalic)
                formattedText.SetFontStyle(FontStyles.Italic);

            if (appearance.FontBold)
                formattedText.SetFontWeight(FontWeights.Bold);

            return formattedText;
        }

        #endregion GetFormattedTextHelper

        #region GetXOffsetFromCharacterIndex

        /// <summary>
        /// Inverse of GetCharacterIndexFromXOffset: sums the widths of all characters before
        /// characterIndex, using the same per-character measuring and kerning and counting each
        /// Whitespace part as one character. Example: with characters 8 wide, index 2 gives 16. An
        /// index of 0 or less gives 0, and an index past the last character gives the full measured
        /// length.
        /// </summary>
        internal double GetXOffsetFromCharacterIndex(int characterIndex)
        {
            double totalLength = 0;
            int currentIndex = 0;

            foreach (DocumentViewLinePartInfo partInfo in this.PartInfoList)
            {
                TextDocumentAppearance appearance = partInfo.Appearance;

                switch (partInfo.PartType)
                {
                    case DocumentViewLinePartType.Text:
                        string text = partInfo.Text;
                        int textLength = text.Length;
                        for (int i = 0; i < textLength; i++)
                        {
                            if (currentIndex >= characterIndex)
                                return totalLength;

                            double charLength = appearance.GetStringSize(text.Substring(i, 1)).Width;
                            currentIndex++;
                            totalLength = totalLength + charLength;

                            if (appearance.IsFontFixedSize == false && i > 0)
                                totalLength -= appearance.GetCharacterPairKerningAdjustment(text[i - 1], text[i]);

                        }
                        break;
                    
                    case DocumentViewLinePartType.Whitespace:
                        if (currentIndex >= characterIndex)
                            return totalLength;

                        currentIndex++;
                        totalLength = totalLength + partInfo.Width;
                        break;
                }
            }
            return totalLength;
        }

        #endregion GetXOffsetFromCharacterIndex

        #region ModDoubles

        /// <summary>
        /// Returns the remainder of value1 divided by value2. A remainder equal to value2, or one
        /// that CoreUtilities.AreClose reports as close to it, is returned as 0, so a position just
        /// below a tab stop through floating point drift counts as lying on that stop.
        /// </summary>
        private double ModDoubles(double value1, double value2)
        {
            double result = value1 % value2;

            if (result == value2)
                return 0;

            if (Synetors.CoreUtilities.AreClose(result, value2))
                return 0;

            return result;
        }

        #endregion ModDoubles

        #region PointFromCharacterIndex

        /// <summary>
        /// X comes from GetXOffsetFromCharacterIndex and Y is the top of the view line's bounds, so
        /// the point marks the top-left edge of the character position.
        /// </summary>
        internal Point PointFromCharacterIndex(int characterIndex)
        {
            return new Point(this.GetXOffsetFromCharacterIndex(characterIndex), this.ViewLine.Bounds.Top);
        }

        #endregion PointFromCharacterIndex

        #region TextLocationFromPoint

        /// <summary>
        /// Only point.X is used; the line index always comes from this view line's snapshot line,
        /// whatever point.Y is.
        /// </summary>
        internal SyntaxParsing.TextLocation TextLocationFromPoint(Point point)
        {
            return new SyntaxParsing.TextLocation(
                _viewLine.SnapshotLineInfo.LineIndex, 
                GetCharacterIndexFromXOffset(point.X));
        }

        #endregion TextLocationFromPoint

        #region UpdatePartInfoFormattedText

        /// <summary>
        /// Whitespace parts are skipped because FinalizeContent never draws them. Text parts get a
        /// FormattedText rebuilt from their current, possibly merged, text.
        /// </summary>
        private void UpdatePartInfoFormattedText(DocumentViewLinePartInfo partInfo)
        {
            if (partInfo.PartType != DocumentViewLinePartType.Text )
                return;

            partInfo.FormattedText = GetFormattedTextHelper(partInfo);
        }

        #endregion UpdatePartInfoFormattedText

        #endregion Private Methods

        #endregion Methods
    }
}
