/*
 * Builds and draws one editor view line from pieces of text and supports hit testing along it.
 * AddText splits incoming text into tab parts, runs of spaces and words, measures each with its
 * appearance and places it at a running pixel offset, while the tallest part sets the line height.
 * FinalizeContent needs DocumentViewLineVisual to be assigned first; it merges neighbouring
 * compatible parts and draws them into that visual. GetCharacterIndexFromXOffset and
 * GetXOffsetFromCharacterIndex walk the unmerged part list character by character to convert
 * between a horizontal offset and a character index, and the point and location helpers wrap them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Documents.Parsing;

namespace Synetors.Controls.Editors{
    /// <summary>
    /// Represents a manager for building a list of <see cref="DocumentViewLinePartInfo"/>'s for a given <see cref="DocumentViewLine"/>
    /// and then rendering the <see cref="DocumentViewLinePartInfo"/>'s to the <see cref="DocumentViewLine.Visual"/>.
    /// </summary>
    internal class DocumentViewLinePartManager {
        const char TABCHAR = '\t';
        const char SPACECHAR = ' ';

        #region Member Variables

        private List<DocumentViewLinePartInfo> _partInfoList;
        private CultureInfo _cultureInfo;
        private FlowDirection _flowDirection;
        private double _tabExtent;
        /// <summary>
        /// X position where the next part starts; AddText and AddTextHelper advance it by every
        /// part's width, and it is also reported as LineWidth.
        /// </summary>
        private double _currentPixelLength;
        /// <summary>
        /// Tallest part measured so far; starts at 0.
        /// </summary>
        private double _currentHeight;
        /// <summary>
        /// Height of "W" in the default appearance, used as the minimum line height.
        /// </summary>
        private double _averageCharacterHeight;
        private TextDocumentAppearance _defaultAppearance;
        private DocumentViewLine _viewLine;
        private DocumentViewLineVisual _documentViewLineVisual;

        #endregion Member Variables

        #region Constructors

        internal DocumentViewLinePartManager(
            DocumentViewLine viewLine,
            CultureInfo cultureInfo, 
            FlowDirection flowDirection, 
            double tabExtent,
            TextDocumentAppearance defaultAppearance) {

            _viewLine = viewLine;
            _cultureInfo = cultureInfo;
            _flowDirection = flowDirection;
            _tabExtent = tabExtent;
            _defaultAppearance = defaultAppearance;

            _averageCharacterHeight = defaultAppearance.GetStringSize("W", true).Height;
        }

        #endregion Constructors

        #region Properties

        #region Internal Properties 

        #region CultureInfo
        internal CultureInfo CultureInfo {
            get {
                return _cultureInfo;
            }
        }
        #endregion CultureInfo

        #region DefaultAppearance
        internal TextDocumentAppearance DefaultAppearance {
            get { return _defaultAppearance; }
        }
        #endregion DefaultAppearance

        #region DocumentViewLineVisual
        internal DocumentViewLineVisual DocumentViewLineVisual {
            get {
                return _documentViewLineVisual;
            }
            set {
                _documentViewLineVisual = value;
            }
        }
        #endregion DocumentViewLineVisual

        #region FlowDirection
        internal FlowDirection FlowDirection {
            get {
                return _flowDirection;
            }
        }
        #endregion FlowDirection

        #region LineHeight

        internal double LineHeight {
            // An empty line still gets the height of "W"; AddText also raises _currentHeight to a
            // space's height even when given an empty string.
            get { return Math.Max(_currentHeight, _averageCharacterHeight); }
        }
        #endregion LineHeight

        #region LineWidth

        internal double LineWidth {
            get { return _currentPixelLength; }
        }
        #endregion LineWidth

        #region TabExtent

        internal double TabExtent {
            get { return _tabExtent; }
        }
        #endregion TabExtent

        #region ViewLine
        internal DocumentViewLine ViewLine {
            get {
                return _viewLine;
            }
        }
        #endregion ViewLine

        #endregion Internal Properties

        #region Private Properties

        #region PartInfoList
        private List<DocumentViewLinePartInfo> PartInfoList {
            get {
                if (_partInfoList == null) {
                    _partInfoList = new List<DocumentViewLinePartInfo>();
                }

                return _partInfoList;
            }
        }
        #endregion PartInfoList

        #endregion Private Properties



        #endregion Properties

        #region Methods

        #region Internal Methods

        #region GetParts

        /// <summary>
        /// Yields the parts as added, before FinalizeContent's merging, so callers see one part per
        /// tab, space run or word.
        /// </summary>
        internal IEnumerable<IDocumentViewLinePart> GetParts() {
            foreach (DocumentViewLinePartInfo partInfo in this.PartInfoList) {
                yield return partInfo;
            }
        }
        #endregion GetParts

        #region AddText

        internal void AddText(string whitespace, TextDocumentAppearance appearance) {
            int length = whitespace.Length;
            int index = 0;

            Size spaceSize = appearance.GetStringSize(SPACECHAR.ToString());
            // Tab stops fall every TabExtent space widths of the current appearance; with a
            // 7-pixel space and TabExtent 4 they are 28 pixels apart.
            double tabWidth = spaceSize.Width * this.TabExtent;

            // for tracking mod changes to line height
            _currentHeight = Math.Max(_currentHeight, spaceSize.Height);
            
            while (index < length) {
                switch (whitespace[index]) {
                    case TABCHAR:
                        // A tab fills only up to the next stop. At x = 7 the remainder is 7, so
                        // the tab is 21 wide and the next part starts at 28; at x = 28 the
                        // remainder is 0 and the tab is a full 28 wide.
                        double tabLength = tabWidth - ModDoubles(_currentPixelLength, tabWidth);
                        // Each tab is its own part holding its single character, so every tab
                        // counts as one character in hit testing.
                        this.PartInfoList.Add(new DocumentViewLinePartInfo(
                            this.ViewLine, DocumentViewLinePartType.Tab, whitespace.Substring(index, 1), _currentPixelLength, appearance, tabLength));
                        _currentPixelLength += tabLength;
                        index++;
                        break;
                    case SPACECHAR:
                        int spaceCount = 1;
                        index++;

                        // A whole run of spaces becomes one text part, measured in one call.
                        while (index < length && whitespace[index] == SPACECHAR) {
                            spaceCount++;
                            index++;
                        }

                        this.AddTextHelper(GetSpaces(spaceCount), appearance);
                        break;
                    default:
                        int startIndex = index;
                        int wordLength = 1;
                        index++;

                        // Any character other than a tab or space, including other whitespace such
                        // as a carriage return, is gathered into the word.
                        while (index < length && !IsWhitespace(whitespace[index])) {
                            wordLength++;
                            index++;
                        }

                        this.AddTextHelper(whitespace.Substring(startIndex, wordLength), appearance);
                        break;
                }
            }
        }
        #endregion AddText 

        #region FinalizeContent

        internal void FinalizeContent() {
            // Compressing a line of many words and spaces can speed up Formatting time by at least 30%
            List<DocumentViewLinePartInfo> compressedPartInfoList = this.CompressPartInfoList(this.PartInfoList);

            // RenderOpen replaces whatever the visual held before, so calling FinalizeContent
            // again redraws the line rather than adding to it.
            DrawingContext context = this.DocumentViewLineVisual.RenderOpen();

            // Positions come from the summed widths of the merged parts, not from their stored
            // Left values.
            double xOffset = 0;

            foreach (DocumentViewLinePartInfo partInfo in compressedPartInfoList) {
                switch (partInfo.PartType) {
                    case DocumentViewLinePartType.Text:
                        FormattedText ft = partInfo.FormattedText;

                        if (partInfo.Appearance.IsBackgroundSet) {
                            // The background band spans the line's height without margins so
                            // adjacent parts form a continuous strip; tabs get no background.
                            context.DrawRectangle(partInfo.Appearance.Background, null, new Rect(xOffset, 0, partInfo.Width, this.DocumentViewLineVisual.HeightWithoutMargins));
                        }

                        context.DrawText(ft, new Point(xOffset, 0));
                        xOffset += partInfo.Width;
                        break;
                    case DocumentViewLinePartType.Tab:
                        xOffset += partInfo.Width;
                        break;
                }
            }

            // Closing the context commits the drawing to the visual.
            context.Close();
        }
        #endregion FinalizeContent

        #region GetCharacterIndexFromXOffset
        /// <summary>
        /// Uses the unmerged PartInfoList, so FinalizeContent need not have run.
        /// </summary>
        internal int GetCharacterIndexFromXOffset(double xOffset) {
            double currentXOffset = 0;
            int characterIndex = 0;

            foreach (DocumentViewLinePartInfo partInfo in this.PartInfoList) {
                TextDocumentAppearance appearance = partInfo.Appearance;

                switch (partInfo.PartType) {
                    case DocumentViewLinePartType.Text:
                        string text = partInfo.Text;
                        int length = text.Length;

                        for (int index = 0; index < length; index++) {
                            double charLength = appearance.GetStringSize(text.Substring(index, 1)).Width;

                            // A character counts as before the point only when the point lies past
                            // its midpoint. With 8-pixel characters and x = 11, the first midpoint
                            // (4) is passed and the second (12) is not, so index 1 is returned.
                            if (currentXOffset + (charLength / 2) > xOffset) {
                                return characterIndex;
                            }

                            characterIndex++;
                            currentXOffset += charLength;

                            // Character pair kerning
                            if (!appearance.IsFontFixedSize && index > 0) {
                                // Kerning between the previous and current character is subtracted
                                // after the current width is added, only for proportional fonts
                                // and only within one part.
                                currentXOffset -= appearance.GetCharacterPairKerningAdjustment(text[index - 1], text[index]);
                            }
                        }
                        break;
                    case DocumentViewLinePartType.Tab:
                        // A tab is treated like one wide character and is hit at its midpoint.
                        if (currentXOffset + (partInfo.Width / 2) > xOffset) {
                            return characterIndex;
                        }

                        characterIndex++;
                        currentXOffset += partInfo.Width;
                        break;
                }
            }

            // An offset beyond the last midpoint returns the total character count, the position
            // after the last character.
            return characterIndex;
        }
        #endregion GetCharacterIndexFromXOffset

        #region GetXOffsetFromCharacterIndex
        /// <summary>
        /// Returns the left edge of the given character. An index of 0 or less gives 0, and an
        /// index past the end gives the offset after the last character; with 8-pixel characters,
        /// index 1 gives 8.
        /// </summary>
        internal double GetXOffsetFromCharacterIndex(int characterIndex) {
            double currentXOffset = 0;
            int currentCharacterIndex = 0;

            foreach (DocumentViewLinePartInfo partInfo in this.PartInfoList) {
                TextDocumentAppearance appearance = partInfo.Appearance;

                switch (partInfo.PartType) {
                    case DocumentViewLinePartType.Text:
                        string text = partInfo.Text;
                        int length = text.Length;

                        for (int index = 0; index < length; index++) {

                            if (currentCharacterIndex >= characterIndex) {
                                return currentXOffset;
                            }

                            double charLength = appearance.GetStringSize(partInfo.Text.Substring(index, 1)).Width;
                            currentCharacterIndex++;
                            currentXOffset += charLength;

                            // Character pair kerning
                            if (!appearance.IsFontFixedSize && index > 0) {
                                currentXOffset -= appearance.GetCharacterPairKerningAdjustment(text[index - 1], text[index]);
                            }
                        }
                        break;
                    case DocumentViewLinePartType.Tab:
                        if (currentCharacterIndex >= characterIndex) {
                            return currentXOffset;
                        }

                        currentCharacterIndex++;
                        currentXOffset += partInfo.Width;
                        break;
                }
            }

            return currentXOffset;
        }
        #endregion GetXOffsetFromCharacterIndex

        #region PointFromCharacterIndex

        internal Point PointFromCharacterIndex(int characterIndex) {
            // Only the x coordinate comes from the line's parts; y is the top of the line's
            // bounds.
            return new Point(this.GetXOffsetFromCharacterIndex(characterIndex), ViewLine.Bounds.Top);
        }
        #endregion PointFromCharacterIndex        

        #region TextLocationFromPoint

        internal TextLocation TextLocationFromPoint(Point point) {
            // Only point.X is used; the line index always comes from this manager's snapshot line,
            // whatever point.Y is.
            return new TextLocation(this._viewLine.SnapshotLineInfo.LineIndex, this.GetCharacterIndexFromXOffset(point.X));
        }
        #endregion TextLocationFromPoint

        #endregion Internal Methods

        #region Private Methods

        #region GetFormattedTextHelper
        private FormattedText GetFormattedTextHelper(DocumentViewLinePartInfo partInfo) {
            TextDocumentAppearance appearance = partInfo.Appearance;

            // Italic and bold are applied over the whole text after construction, on top of the
            // appearance's typeface.
            FormattedText ft = new FormattedText(
                partInfo.Text, this._cultureInfo, this._flowDirection, appearance.Typeface, appearance.FontSize, appearance.Foreground);

            if (appearance.FontItalic) {
                ft.SetFontStyle(FontStyles.Italic);
            }

            if (appearance.FontBold) {
                ft.SetFontWeight(FontWeights.Bold);
            }

            return ft;
        }
        #endregion GetFormattedTextHelper

        #region GetSpaces
        private static string GetSpaces(int spaceCount) {
            // Counts 1 through 10 return literals, so common indent widths need no new string;
            // longer runs allocate one.
            switch (spaceCount) {
                case 1:
                    return " ";
                case 2:
                    return "  ";
                case 3:
                    return "   ";
                case 4:
                    return "    ";
                case 5:
                    return "     ";
                case 6:
                    return "      ";
                case 7:
                    return "       ";
                case 8:
                    return "        ";
                case 9:
                    return "         ";
                case 10:
                    return "          ";
                default:
                    return new string(SPACECHAR, spaceCount);
            }
        }
        #endregion GetSpaces

        #region ModDoubles
        private double ModDoubles(double value1, double value2) {
            // Returns the remainder, but snaps a remainder close to the divisor to 0. A position
            // drifting just below a tab stop then counts as on it and gets a full-width tab.
            double temp = value1 % value2;

            if (temp == value2) {
                return 0;
            } else if (CoreUtilities.AreClose(temp, value2)) {
                return 0;
            } else {
                return temp;
            }
        }
        #endregion ModDoubles

        #region IsWhitespace
        private static bool IsWhitespace(char c) {
            // Only tab and space split words here.
            switch (c) {
                case TABCHAR:
                case SPACECHAR:
                    return true;
                default:
                    return false;
            }
        }
        #endregion IsWhitespace

        #region UpdatePartInfoFormattedText
        private void UpdatePartInfoFormattedText(DocumentViewLinePartInfo partInfo) {
            // Tab parts carry no formatted text, so they are skipped.
            if (partInfo.PartType != DocumentViewLinePartType.Text)
                return;

            // Rebuilt because a merged part's text differs from the pieces it was made from.
            partInfo.FormattedText = this.GetFormattedTextHelper(partInfo);
        }
        #endregion UpdatePartInfoFormattedText

        #region CompressPartInfoList

        private List<DocumentViewLinePartInfo> CompressPartInfoList(List<DocumentViewLinePartInfo> partInfoList) {
            // Each kept part is a new copy, so merging never changes the entries in PartInfoList
            // that hit testing still reads.
            List<DocumentViewLinePartInfo> compressed = new List<DocumentViewLinePartInfo>(partInfoList.Count);
            DocumentViewLinePartInfo previousInfo = null;
            bool appendToPrevious = false;

            foreach (DocumentViewLinePartInfo info in partInfoList) {
                switch(info.PartType) {
                    case DocumentViewLinePartType.Text:
                       
                        appendToPrevious = false; // default to false           
                        // first the appearance has to be compatible
                        if (previousInfo == null || !previousInfo.IsCompatibleWith(info)) {
                            appendToPrevious = true;
                        }
    
                        if (appendToPrevious || previousInfo.PartType != info.PartType) {
                            if (previousInfo != null) {
                                this.UpdatePartInfoFormattedText(previousInfo);
                                compressed.Add(previousInfo);
                            }

                            previousInfo = new DocumentViewLinePartInfo(info.ViewLine, info.PartType, info.Text, info.Left, info.Appearance);
                            // For text parts the width is copied after construction, while the tab
                            // branch passes it to the constructor.
                            previousInfo.Width = info.Width;
                        } else {
                            // Only text parts merge here, so the merged text covers the width.
                            previousInfo.AppendText(info.Text);
                            previousInfo.Width += info.Width;
                        }
    
                        break;
                    case DocumentViewLinePartType.Tab:
                        // A tab merges only into a preceding tab part, and text only into text,
                        // when IsCompatibleWith allows it.
                        appendToPrevious = false; // default to false           
                        // first the appearance has to be compatible
                        if (previousInfo == null || !previousInfo.IsCompatibleWith(info)) {
                            appendToPrevious = true;
                        }

                        // Consecutive compatible tabs collapse into one part whose width is their
                        // sum; its Text stays the first tab's character.
                        if (appendToPrevious || previousInfo.PartType != info.PartType) {
                            if (previousInfo != null) {
                                this.UpdatePartInfoFormattedText(previousInfo);
                                compressed.Add(previousInfo);
                            }

                            previousInfo = new DocumentViewLinePartInfo(info.ViewLine, info.PartType, info.Text, info.Left, info.Appearance, info.Width);
                        } else {
                            previousInfo.Width += info.Width;
                        }
                        break;
                }
                
            }

            // Add the last one that we stored
            if (previousInfo != null) {
                this.UpdatePartInfoFormattedText(previousInfo);
                compressed.Add(previousInfo);
            }

            // Empty input gives an empty list, and FinalizeContent then draws nothing.
            return compressed;
        }
        #endregion CompressPartInfoList

        #region AddTextHelper
        private void AddTextHelper(string text, TextDocumentAppearance appearance) {
            // Measured once here; both width and height feed the running line metrics below.
            Size partSize = appearance.GetStringSize(text, true);

            DocumentViewLinePartInfo newPartInfo = null;

            // The part starts at the current running offset, so its Left is the sum of all earlier
            // widths.
            newPartInfo = new DocumentViewLinePartInfo(this.ViewLine, DocumentViewLinePartType.Text, text, _currentPixelLength, appearance);

            FormattedText ft = this.GetFormattedTextHelper(newPartInfo);
            newPartInfo.FormattedText = ft;
            
            newPartInfo.Width = partSize.Width;
            this.PartInfoList.Add(newPartInfo);
            _currentPixelLength += newPartInfo.Width;
            _currentHeight = Math.Max(_currentHeight, partSize.Height);
        }
        #endregion AddTextHelper 
        #endregion Private Methods

        #endregion Methods

        
    }
}
