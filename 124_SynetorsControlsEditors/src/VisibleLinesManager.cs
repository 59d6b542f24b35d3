#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Linq;
using System.Text;

using Synetors.Documents;
using Synetors.Collections;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents.Tagging;
using Synetors.SyntaxParsing;

#endregion // Using directives

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Keeps the visible lines collection for a document view and a small cache of the widest lines
    /// seen, which sets WidthOfLongestLine.
    /// </summary>
    internal class VisibleLinesManager
    {
        #region Constants

        // 12.2 CR.229107 Text should appear to have horizonal scroll bar when intelisense
        // is up, not only when a word wraps into the scroll bar's area, which used to be the
        // case when you only know the actual widths of the lines on screen.
        private const int MAX_LONGESTLINESTOCACHE = 10;

        #endregion // Constants

        #region Members

        private int _visibleLinesFirstLineNumber;

        private DocumentViewLineCollection _visibleLinesReadOnly;
        private ObservableCollectionExtended<DocumentViewLine> _visibleLines;

        private bool _forceVisibleLinesRebuildOnNextLayoutPass = false;

        /// <summary>
        /// Each entry is a measured width and the start point of its line in the snapshot it was
        /// measured in; the cache holds at most MAX_LONGESTLINESTOCACHE entries.
        /// </summary>
        private List<Tuple<double/*length*/, SnapshotPoint>> _longestLinesCache;

        #endregion // Members

        #region Constructor

        internal VisibleLinesManager(DocumentViewBase documentView)
        {
            CoreUtilities.ValidateNotNull(documentView, "documentView");
            CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

            this.DocumentView = documentView;
            this.SyntaxEditor = documentView.SyntaxEditor;

            _visibleLines = new ObservableCollectionExtended<DocumentViewLine>();

            _visibleLinesReadOnly = new DocumentViewLineCollection(_visibleLines);
        }

        #endregion // Constructor

        #region Properties

        internal DocumentViewBase DocumentView { get; private set; }

        internal XamSyntaxEditor SyntaxEditor { get; private set; }

        internal DocumentViewLineCollection VisibleLines
        {
            get { return _visibleLinesReadOnly; }
        }

        private List<Tuple<double/*length*/, SnapshotPoint>> LongestLinesCache
        {
            get
            {
                if (null == _longestLinesCache)
                {
                    _longestLinesCache = new List<Tuple<double, SnapshotPoint>>(MAX_LONGESTLINESTOCACHE);
                }

                return _longestLinesCache;
            }
        }

        #endregion // Properties

        #region Methods

        #region Public

        internal void ForceVisibleLinesRebuildOnNextLayoutPass()
        {
            _forceVisibleLinesRebuildOnNextLayoutPass = true;
        }

        /// <summary>
        /// Lays out lines from the first visible line until the available height is filled, then
        /// fills the three out lists. Every line is in exactly one of translated or
        /// new/reformatted, and old lines not shown again are in deleted.
        /// </summary>
        internal Size LoadLinesForDisplay( TextAdornmentLayer textAdornmentLayer, Size availableSize, ref List<DocumentViewLine> deletedLines, ref List<DocumentViewLine> newOrReformattedLines, ref List<DocumentViewLine> translatedLines)
        {
            CoreUtilities.ValidateNotNull(textAdornmentLayer, "textAdornmentLayer");
            CoreUtilities.ValidateNotNull(availableSize, "availableSize");

            XamSyntaxEditor syntaxEditor = this.SyntaxEditor;
            TextDocument document = syntaxEditor.Document;
            DocumentViewBase documentView = this.DocumentView;

            IEnumerator<SnapshotLineInfo> snapshotLineEnumerator = null;

            ObservableCollectionExtended<DocumentViewLine> visibleLines = _visibleLines;

            DocumentViewLineCollection visibleLinesRO = _visibleLinesReadOnly;

            int firstLineNumber = this.GetValidLineNumber(documentView.FirstVisibleLineNumber);

            // For tracking deleted items in the collection
            Dictionary<SnapshotLineInfo, DocumentViewLine> soonToBeDeletedLines = this.GetDictionaryOfLinesFromCollection(visibleLines);

            List<DocumentViewLine> visibleLinesBeforeOperation = new List<DocumentViewLine>(visibleLines);

            // Prepare for new rendering
            visibleLinesRO.HeightOfVisibleLineArea = availableSize.Height;

            // A forced rebuild drops every element so all lines get new proxies below. With no
            // document the view is emptied and a zero size is returned, and the force flag stays
            // set.
            if (null == document || _forceVisibleLinesRebuildOnNextLayoutPass)
            {
                visibleLines.Clear();

                textAdornmentLayer.ClearChildren();
                foreach (DocumentViewLine oldLine in visibleLinesBeforeOperation)
                {
                    oldLine.AssociatedElement = null;
                }

                if (null == document)
                {
                    return new Size(0, 0);
                }

                _forceVisibleLinesRebuildOnNextLayoutPass = false;
            }

            TextDocumentSnapshot snapshot = document.CurrentSnapshot;
            if (snapshot == null)
            {
                throw new InvalidOperationException(SyntaxEditorUtilities.GetString("LE_CurrentSnapshotIsEmpty"));
            }

            _visibleLinesFirstLineNumber = firstLineNumber;
            documentView.ScrollManager.UpdateScrollBarValuesFromFirstLineLocation();

            // Always true here, because a null snapshot has already thrown.
            if (snapshot != null)
            {
                snapshotLineEnumerator = snapshot.GetLines(firstLineNumber, false).GetEnumerator();
            }

            visibleLines.BeginUpdate();
            visibleLines.Clear();

            // The loop stops when the snapshot runs out of lines or the summed line heights reach
            // the available height, so the last line added can be partly cut off.
            bool shouldContinueRendering = snapshotLineEnumerator.MoveNext();

            double heightOfAvailableArea = availableSize.Height;

            // Add our lines
            double cumulativeHeight = 0;
            double longestWidth = 0;

            // Find all deleted lines
            Dictionary<SnapshotLineInfo, DocumentViewLine> theNewLines =
                new Dictionary<SnapshotLineInfo, DocumentViewLine>(
                Math.Max(30, visibleLinesBeforeOperation.Count),
                new SnapshotLineInfoComparer());

            // The aggregator is created once and used for every line.
            var aggregator = document.CreateTagAggregator<IClassificationTag>();

            ClassificationAppearanceMap theClassificationAppearanceMap = syntaxEditor.ClassificationAppearanceMapResolved;
            // The height of "W" in the keyword appearance is a lower bound for the average, so a
            // first line that measures shorter still gives a usable average.
            double averageVisibleLineHeight = theClassificationAppearanceMap.GetAppearance(ClassificationType.Keyword).GetStringSize("W", true).Height;

            // TFS28921
            // Gather all the tags for all the tokens that appear on the line so the color segments
            // won't be inconsistent.
            Dictionary<Token, List<ITagSpan<IClassificationTag>>> tokenToAppearances = new Dictionary<Token, List<ITagSpan<IClassificationTag>>>(20);

            int tabExtent = document.TabExtent;

            Size size = new Size(0, 0);

            // Update the longest lines cache
            this.SyncLongestLinesCacheWithCurrentSnapshot();

            DocumentViewLine currentLineInVisibleLinesCollection;
            SnapshotLineInfo lineInfo;
            while (shouldContinueRendering && cumulativeHeight < heightOfAvailableArea)
            {
                lineInfo = snapshotLineEnumerator.Current;

                // Get the DocumentViewLine object from the dictionary if it's there we can
                // avoid generating a lot of garbage because we can keep the elements from being recreated.
                if (soonToBeDeletedLines.ContainsKey(lineInfo) == false)
                {
                    currentLineInVisibleLinesCollection = new DocumentViewLine(lineInfo, documentView);
                }
                else
                {
                    currentLineInVisibleLinesCollection = soonToBeDeletedLines[lineInfo];
                    currentLineInVisibleLinesCollection.SnapshotLineInfo = lineInfo;
                }

                visibleLines.Add(currentLineInVisibleLinesCollection);
                theNewLines.Add(currentLineInVisibleLinesCollection.SnapshotLineInfo, currentLineInVisibleLinesCollection);

                // There is a chance that we could have reused one of the DocumentViewLine objects,
                // and this will avoid recreating its associated element.
                LineElementProxy proxy;
                // Reused lines keep their element and proxy, so tokens are only styled and
                // measured again for new lines or after a forced rebuild, which clears
                // AssociatedElement.
                if (currentLineInVisibleLinesCollection.AssociatedElement == null)
                {
                    proxy = new LineElementProxy(
                        currentLineInVisibleLinesCollection, CultureInfo.CurrentUICulture,
                        syntaxEditor.FlowDirection, tabExtent,
                        theClassificationAppearanceMap.GetAppearance(
                        ClassificationType.Keyword));

                    // If we only have one token in this snapshot line, and that token is a new line char,
                    // we can short circuit a lot of the following code.
                    int numberOfTokensInThisLine = lineInfo.TokenCount;

                    if (numberOfTokensInThisLine == 1 && lineInfo.GetTokenAtIndex(0).TerminalSymbol.IsNewLine)
                    {
                        proxy.AddText(string.Empty, theClassificationAppearanceMap.GetAppearance(ClassificationType.Whitespace));
                    }
                    else
                    {
                        // TFS28921
                        // We will query from the very beginning of the line to the end of the line so we only enumerate 
                        // through all the classifications once for the line.
                        SnapshotSpan lineSpan = new SnapshotSpan(snapshot, lineInfo.OverallOffset, lineInfo.TextLength);
                        NormalizedSnapshotSpanCollection spans = new NormalizedSnapshotSpanCollection(new List<SnapshotSpan>(1) { lineSpan });

                        // Tags are queried once for the whole line span. Tags that start before
                        // the line are clamped to column 0 so they apply to the first token.
                        foreach (var tagInstance in aggregator.GetTags(spans))
                        {
                            int columnInLine = tagInstance.Span.Offset - lineInfo.OverallOffset;

                            if (columnInLine < 0)
                                columnInLine = 0;

                            var token = lineInfo.GetTokenAtOffset(columnInLine, false);

                            // New line and end of stream tokens are not styled.
                            if (token.TerminalSymbol.IsNewLine || token.TerminalSymbol.IsEndOfStream)
                                continue;

                            // TFS28921
                            // Aggregate the tags for each token instead of just setting the tag.
                            if (tokenToAppearances.ContainsKey(token))
                                tokenToAppearances[token].Add(tagInstance);
                            else
                                tokenToAppearances.Add(token, new List<ITagSpan<IClassificationTag>>(2) { tagInstance });
                        }

                        // The dictionary is cleared after each line, so it only ever holds tokens
                        // of the current line.
                        foreach (var token in tokenToAppearances.Keys)
                        {
                            // TFS75689
                            // The tags are based on the classification settings but we defer to the 
                            // classification appearance map of the editor.
                            ClassificationAppearanceMap appearanceMap = theClassificationAppearanceMap;
                            ClassificationType classification = ClassificationType.Keyword;
                            TextDocumentAppearance appearance = appearanceMap.GetAppearance(classification);

                            string tokenText = token.Text;
                            LanguageElement languageElement = token.TerminalSymbol.LanguageElement;

                            // Whitespace, error, end of file and byte order mark tokens are rendered as whitespace.
                            bool isWhitespace = false;
                            if (token.TerminalSymbol.IsWhitespace ||
                                languageElement == LanguageElement.WsChars ||
                                languageElement == LanguageElement.WsChar ||
                                languageElement == LanguageElement.ErrorToken ||
                                languageElement == LanguageElement.EndOfFile ||
                                languageElement == LanguageElement.Bom)
                            {
                                isWhitespace = true;
                            }

                            // With one tag the token takes that classification's appearance from
                            // the editor's map. With several, each tag's own
                            // ClassificationAppearanceTag map is merged onto the editor's
                            // appearance for that tag, and the token keeps the result of the last
                            // tag.
                            if (tokenToAppearances[token].Count == 1)
                            {
                                classification = tokenToAppearances[token][0].Tag.ClassificationType;
                                appearanceMap = theClassificationAppearanceMap;
                                appearance = appearanceMap.GetAppearance(classification);
                            }
                            else
                            {
                                foreach (var tagInstance in tokenToAppearances[token])
                                {
                                    // TFS75689
                                    // We shouldn't just be overwriting it with each tag. Rather, we should be
                                    // merging the appearances that are set for each classification.
                                    classification = tagInstance.Tag.ClassificationType;
                                    appearanceMap = theClassificationAppearanceMap;
                                    appearance = appearanceMap.GetAppearance(classification);

                                    var appearanceTag = tagInstance.Tag as ClassificationAppearanceTag;
                                    if (appearanceTag != null)
                                    {
                                        appearanceMap = appearanceTag.ClassificationAppearanceMap;

                                        if (appearance != null)
                                            appearance = appearance.MergeAppearance(appearanceMap.GetAppearance(classification));
                                        else
                                            appearance = appearanceMap.GetAppearance(classification);
                                    }
                                }
                            }

                            if (isWhitespace)
                            {
                                proxy.AddWhitespace(tokenText, appearance);
                            }
                            else
                            {
                                proxy.AddText(tokenText, appearance);
                            }
                        }
                    }

                    proxy.FinalizeContent();

                    textAdornmentLayer.AddChild(proxy.Element);
                    currentLineInVisibleLinesCollection.AssociatedElement = proxy.Element;
                    currentLineInVisibleLinesCollection.ElementProxy = proxy;
                }
                else // Line already has an element
                {
                    proxy = currentLineInVisibleLinesCollection.ElementProxy;
                }

                // Width is measured with unlimited space so long lines are not wrapped, giving the
                // full width for the scroll range.
                size = proxy.GetElementSize(new Size(double.PositiveInfinity, availableSize.Height));
                cumulativeHeight += size.Height;
                longestWidth = Math.Max(longestWidth, size.Width);

                // 12.2 CR.229107 Text should appear to have horizonal scroll bar when intelisense
                // is up, not only when a word wraps into the scroll bar's area, which used to be the
                // case when you only know the actual widths of the lines on screen.
                this.UpdateLongestLinesCacheWithNewLine(lineInfo, size.Width);
                // The cache is ordered by ascending width after
                // UpdateLongestLinesCacheWithNewLine, so the last entry is the widest line seen,
                // on or off screen; this keeps the horizontal scroll range from shrinking to just
                // the visible widths.
                visibleLinesRO.WidthOfLongestLine = this.LongestLinesCache[this.LongestLinesCache.Count - 1].Item1;

                visibleLinesRO.AverageVisibleLineHeight = (Math.Max(averageVisibleLineHeight, cumulativeHeight)) / visibleLines.Count;

                visibleLinesRO.TotalLength += lineInfo.Length;
                visibleLinesRO.TotalTextLength += lineInfo.TextLength;

                // Set the return size
                size = new Size(Math.Max(1, longestWidth), cumulativeHeight);

                // TFS28921
                // Make sure to clear the dictionary for the next line.
                tokenToAppearances.Clear();

                shouldContinueRendering = snapshotLineEnumerator.MoveNext();
            }

            // Calculate lines that have been deleted
            deletedLines = new List<DocumentViewLine>(visibleLinesBeforeOperation.Count);
            foreach (DocumentViewLine oldLine in visibleLinesBeforeOperation)
            {
                // Old lines whose snapshot line did not come back in this pass lose their element
                // and proxy so a later pass cannot reuse them.
                if (theNewLines.ContainsKey(oldLine.SnapshotLineInfo) == false)
                {
                    deletedLines.Add(oldLine);

                    textAdornmentLayer.RemoveChild(oldLine.AssociatedElement);
                    oldLine.AssociatedElement = null;
                    oldLine.ElementProxy = null;

                    oldLine.LayoutChangeType = EditorDocumentViewLayoutChangeType.Deleted;
                    oldLine.LayoutTranslationOffset = 0;
                }
            }

            // Calculate lines that have been translated
            translatedLines = new List<DocumentViewLine>(visibleLines.Count);
            for (int i = 0; i < visibleLines.Count; i++)
            {
                DocumentViewLine line = visibleLines[i];
                // A line counts as moved only when it was reused from the previous layout and now
                // sits at a different index. Its offset is measured against the bounds of the same
                // reused object, so it is only non-zero if Bounds has already changed by this
                // point.
                if (soonToBeDeletedLines.ContainsKey(line.SnapshotLineInfo) && i != visibleLinesBeforeOperation.IndexOf(line))
                {
                    translatedLines.Add(line);

                    line.LayoutChangeType = EditorDocumentViewLayoutChangeType.Translated;
                    line.LayoutTranslationOffset = line.Bounds.Top - soonToBeDeletedLines[line.SnapshotLineInfo].Bounds.Top;
                }
            }

            // Calculate new or reformatted lines
            newOrReformattedLines = new List<DocumentViewLine>(visibleLines.Count);
            for (int i = 0; i < visibleLines.Count; i++)
            {
                DocumentViewLine line = visibleLines[i];
                // Everything that was not moved, including reused lines that kept their index, is
                // reported as new or reformatted.
                if (translatedLines.Contains(line) == false)
                {
                    newOrReformattedLines.Add(line);

                    line.LayoutChangeType = EditorDocumentViewLayoutChangeType.NewOrReformatted;
                    line.LayoutTranslationOffset = 0;
                }
            }
            // END Calculations

            visibleLines.EndUpdate();
            snapshotLineEnumerator = null;

            documentView.ScrollManager.UpdateScrollBarRanges();

            // Runs after layout, so parsing and any new classifications are picked up on a later
            // pass.
            syntaxEditor.ParseDocumentAsync();

            return size;
        }

        // 12.2 CR.229107 Text should appear to have horizonal scroll bar when intelisense
        // is up, not only when a word wraps into the scroll bar's area, which used to be the
        // case when you only know the actual widths of the lines on screen.
        internal void ResetLongestLinesCache()
        {
            this.LongestLinesCache.Clear();
        }

        #endregion // Public

        #region Private

        /// <summary>
        /// Keys use SnapshotLineInfoComparer, so matching goes by IsSameAs and not by reference.
        /// Two lines that are the same would make Add throw.
        /// </summary>
        private Dictionary<SnapshotLineInfo, DocumentViewLine> GetDictionaryOfLinesFromCollection(ObservableCollectionExtended<DocumentViewLine> lines)
        {
            Dictionary<SnapshotLineInfo, DocumentViewLine> returnValue = new Dictionary<SnapshotLineInfo, DocumentViewLine>(lines.Count, new SnapshotLineInfoComparer());
            foreach (DocumentViewLine item in lines)
            {
                returnValue.Add(item.SnapshotLineInfo, item);
            }
            return returnValue;
        }

        // When we scroll up to the end of the buffer and delete text, we can get down to a point where the 
        // visible line number we request can be out of data, which will throw an exception when here we try
        // to reference a line number that doesn't exist. This method ensures that the given line number actually exists.
        private int GetValidLineNumber(int line)
        {
            TextDocumentSnapshot snapshot = this.DocumentView.CurrentSnapshot;
            if (snapshot == null)
            {
                return line;
            }

            if (line > 0)
            {
                // Ensure that this line can still actually exist so we don't get out of range
                // exceptions later when we try to access the line span.
                int lineCount = snapshot.LineCount;
                if (line >= lineCount)
                {
                    return lineCount - 1;
                }
				else
				{
                   return line;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Brings every cached longest line up to the current snapshot, then orders by position and
        /// drops entries that now share a start position.
        /// </summary>
        private void SyncLongestLinesCacheWithCurrentSnapshot()
        {
            List<Tuple<double/*length*/, SnapshotPoint>> longestLinesCache = this.LongestLinesCache;

            int count = longestLinesCache.Count;

            TextDocumentSnapshot currentSnapshot = this.DocumentView.CurrentSnapshot;

            for (int i = 0; i < count; i++)
            {
                Tuple<double, SnapshotPoint> currentTuple = longestLinesCache[i];

                SnapshotPoint lineStartPoint = currentTuple.Item2;
                // Cached start points belong to the snapshot they were measured in; each is moved
                // to the current snapshot so positions can be compared with the lines being laid
                // out now.
                SnapshotPoint translatedPoint = lineStartPoint.TranslateTo(currentSnapshot, PointTrackingMode.LeftInclusiveRightInclusive);

                // If the translated point for the line no longer exists, because the line was deleted, we will get an exception here.
                currentSnapshot.LineFromOffset(translatedPoint.Position);

                longestLinesCache[i] = new Tuple<double, SnapshotPoint>(currentTuple.Item1, translatedPoint);
            }

            // Sort by position
            longestLinesCache.Sort(new LongestLinesPositionComparer());

            // Remove duplicates
            for (int i = 0; i < count - 1; i++)
            {
                Tuple<double, SnapshotPoint> currentTuple = longestLinesCache[i];
                Tuple<double, SnapshotPoint> nextTuple = longestLinesCache[i + 1];

                if (currentTuple.Item2.Position == nextTuple.Item2.Position)
                {
                    longestLinesCache.RemoveAt(i + 1);
                    count--;
                }
            }
        }

        private void UpdateLongestLinesCacheWithNewLine(SnapshotLineInfo lineInfo, double lineWidth)
        {
            SnapshotPoint lineStartPoint = new SnapshotPoint(lineInfo.Snapshot, lineInfo.OverallOffset);

            // Sorting by width first is needed because SyncLongestLinesCacheWithCurrentSnapshot
            // leaves the cache ordered by position, and the insertion loop below assumes ascending
            // width.
            this.LongestLinesCache.Sort(new LongestLinesLengthComparer());

            Tuple<double, SnapshotPoint> newTuple = new Tuple<double, SnapshotPoint>(lineWidth, lineStartPoint);

            List<Tuple<double/*length*/, SnapshotPoint>> longestLinesCache = this.LongestLinesCache;
            int count = longestLinesCache.Count;
            TextDocumentSnapshot currentSnapshot = this.DocumentView.CurrentSnapshot;
            
            bool addedTuple = false;
            // Walks from the widest entry down. A line already cached by start position has its
            // width replaced in place; otherwise the new tuple is inserted just above the first
            // narrower entry, keeping ascending width order.
            for (int i = count - 1; i > -1; i--)
            {
                Tuple<double, SnapshotPoint> currentTuple = longestLinesCache[i];
                if (newTuple.Item2.Position == currentTuple.Item2.Position)
                {
                    longestLinesCache[i] = new Tuple<double, SnapshotPoint>(newTuple.Item1, currentTuple.Item2);
                    addedTuple = true;
                    break;
                }
                else if (newTuple.Item1 > currentTuple.Item1)
                {
                    longestLinesCache.Insert(i + 1, newTuple);
                    addedTuple = true;
                    break;
                }
            }
            
            // A line narrower than every cached entry is only kept while the cache has room; it
            // goes to the front as the new narrowest.
            if (addedTuple == false && longestLinesCache.Count < MAX_LONGESTLINESTOCACHE)
            {
                longestLinesCache.Insert(0, newTuple);
            }
            
            // At most one entry is added per call, so removing the single narrowest entry at index
            // 0 restores the limit of MAX_LONGESTLINESTOCACHE.
            if (longestLinesCache.Count > MAX_LONGESTLINESTOCACHE)
            {
                longestLinesCache.RemoveAt(0);
            }
        }

        #endregion // Private

        #endregion // Methods

        #region SnapshotLineInfoComparer

        /// <summary>
        /// Equality goes through IsSameAs, while hashing uses the object's own GetHashCode; lookups
        /// only match when equal lines also give equal hash codes.
        /// </summary>
        private class SnapshotLineInfoComparer : EqualityComparer<SnapshotLineInfo>
        {
            public override bool Equals(SnapshotLineInfo x, SnapshotLineInfo y)
            {
                return x.IsSameAs(y);
            }

            public override int GetHashCode(SnapshotLineInfo obj)
            {
                return obj.GetHashCode();
            }
        }

        #endregion // SnapshotLineInfoComparer
    }

    #region LongestLinesLengthComparer

    internal class LongestLinesLengthComparer : IComparer<Tuple<double/*length*/, SnapshotPoint>>
    {
        int IComparer<Tuple<double, SnapshotPoint>>.Compare(Tuple<double, SnapshotPoint> x, Tuple<double, SnapshotPoint> y)
        {
            // Width difference is truncated to int, so widths less than one unit apart compare
            // equal; for example 120.7 and 120.2 give 0, and their relative order is left to
            // List.Sort.
            return (int)(x.Item1 - y.Item1);
        }
    }

    #endregion // LongestLinesLengthComparer

    #region LongestLinesPositionComparer

    internal class LongestLinesPositionComparer : IComparer<Tuple<double/*length*/, SnapshotPoint>>
    {
        int IComparer<Tuple<double, SnapshotPoint>>.Compare(Tuple<double, SnapshotPoint> x, Tuple<double, SnapshotPoint> y)
        {
            if (x.Item2.Position == y.Item2.Position)
            {
                return (int)(x.Item1 - y.Item1);
            }

            // Positions are ints within one snapshot, so the difference keeps the sign of the
            // comparison; equal positions fall back to width so duplicates sit next to each other.
            return x.Item2.Position - y.Item2.Position;
        }
    }

    #endregion // LongestLinesPositionComparer
}
