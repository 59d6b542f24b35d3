using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Synetors.Collections;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents;
using Synetors.Documents.Lexing;
using Synetors.Documents.Parsing;
using Synetors.Documents.Tagging;

namespace Synetors.Controls.Editors {
	#region VisibleLinesManager

	/// <summary>
	///   The component in the <see cref="XamSyntaxEditor"/> which is responsible for creating, loading, updating visible lines information for the display.
	/// </summary>
	internal class VisibleLinesManager {
		#region Data Members

		/// <summary>
		/// Upper bound on the widest-line cache; once a new entry pushes the count past this, the
		/// narrowest entry at index 0 is dropped.
		/// </summary>
		private const int  MAX_LONGESTLINESTOCACHE = 10;

		private int													_visibleLinesFirstLineNumber;
		private DocumentViewLineCollection							_visibleLinesReadOnly;
		private ObservableCollectionExtended<DocumentViewLine>		_visibleLines;
		private bool												_forceVisibleLinesRebuildOnNextLayoutPass;
		/// <summary>
		/// Each entry pairs a measured line width with the start of that line; entries are kept in
		/// ascending width order, so the last one is the widest.
		/// </summary>
		private List<Tuple<double, SnapshotPoint>>					_longestLinesCache;

		#endregion Data Members

		#region Constructor

		internal VisibleLinesManager(DocumentViewBase documentView) {
			CoreUtilities.ValidateNotNull(documentView, "documentView");
			CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

			this.DocumentView		= documentView;
			this.SyntaxEditor		= documentView.SyntaxEditor;

			_visibleLines			= new ObservableCollectionExtended<DocumentViewLine>( );
            _visibleLinesReadOnly	= new DocumentViewLineCollection(_visibleLines);
        }

		#endregion Constructor

		#region Internal members

		/// <summary>
		///   The <see cref="DocumentView"/> which owns this component.  This is never null.
		/// </summary>
		internal DocumentViewBase DocumentView {
			get;
			private set;
		}

		/// <summary>
		///   The <see cref="XamSyntaxEditor"/> that created this component.  This is never null.
		/// </summary>
		/// <remarks>
		///   <para class="body">
		///     This member is for convenience.  It avoids getting <see cref="DocumentView"/> and getting it's <see cref="DocumentViewBase.SyntaxEditor"/> 
		///     property.
		///   </para>
		/// </remarks>
		internal XamSyntaxEditor SyntaxEditor {
			get;
			private set;
		}

		/// <summary>
		///   A collection of the visible lines to display.  These are the lines of the document which are currently scrolled into view and able to be seen by the user.
		/// </summary>
		internal DocumentViewLineCollection VisibleLines {
			get {
				return _visibleLinesReadOnly;
			}
		}

		List<Tuple<double, SnapshotPoint>> LongestLinesCache {
			get {
				if (null == _longestLinesCache){
					// Created on first use with room for the full cache size, so it never has to
					// grow.
					_longestLinesCache = new List<Tuple<double, SnapshotPoint>>(MAX_LONGESTLINESTOCACHE);
				}
				return _longestLinesCache;
			}
		}

		#endregion Internal members

		#region Methods

		internal void ForceVisibleLinesRebuildOnNextLayoutPass()
		{
			_forceVisibleLinesRebuildOnNextLayoutPass = true;
		}


		/// <summary>
		/// Rebuilds the visible lines from the first visible line until their measured heights fill
		/// availableSize.Height. Lines already shown are reused, and the three ref lists are filled
		/// with the lines that were removed, moved or newly built, for animation.
		/// </summary>
		internal Size LoadLinesForDisplay(TextAdornmentLayer textAdornmentLayer, Size availableSize, 
			ref List<DocumentViewLine> deletedLines, ref List<DocumentViewLine> newOrReformattedLines, ref List<DocumentViewLine> translatedLines) {

			CoreUtilities.ValidateNotNull(textAdornmentLayer, "textAdornmentLayer");
			CoreUtilities.ValidateNotNull(availableSize, "availableSize");

			XamSyntaxEditor						editor						= this.SyntaxEditor;
			TextDocument						textDocument				= editor.Document;
			DocumentViewBase					documentView				= this.DocumentView;
			IEnumerator<SnapshotLineInfo>		e							= null;
			ObservableCollectionExtended<DocumentViewLine>	visibleLines	= _visibleLines;
			DocumentViewLineCollection			visibleLinesReadOnly		= _visibleLinesReadOnly;
			// Clamped into the current snapshot, so the line enumerator below never starts past
			// the last line.
			int									firstVisibleLineNumber		= GetValidLineNumber(documentView.FirstVisibleLineNumber);														// this can't be null nor can it point to an unexisting line
			// Taken before the collection is cleared, so old lines can be matched to new ones and
			// their old Bounds compared.
			Dictionary<SnapshotLineInfo, DocumentViewLine>
												snapshotLineInfoMap			= GetDictionaryOfLinesFromCollection(visibleLines);
			List<DocumentViewLine>				currentVisibleLines			= new List<DocumentViewLine>(visibleLines);


			visibleLinesReadOnly.HeightOfVisibleLineArea = availableSize.Height;

			// A forced rebuild drops every element, so each line has its element rebuilt in the
			// loop below.
			Boolean useUglyDataLoadMethod = textDocument == null || this._forceVisibleLinesRebuildOnNextLayoutPass;
			if (useUglyDataLoadMethod) {

				//
				//	Data load method:
				//	Total re-generation of lines for display
				//	-Clear lines collection as clear, clear visual children and reset line mappings along the way
				visibleLines.Clear();
				textAdornmentLayer.ClearChildren();
				foreach (DocumentViewLine line in currentVisibleLines) { line.AssociatedElement = null; }

				//
				//	-If document is empty, return
				if (textDocument == null) return new Size(0, 0);

				this._forceVisibleLinesRebuildOnNextLayoutPass = false;
			}


			SnapshotLineInfo							lineInformation;
			Token										token;
			ClassificationAppearanceMap					appearanceMap;
			ClassificationType							classificationType;
			TextDocumentAppearance						appearance;
			string										tokenText;




			TextDocumentSnapshot textDocumentSnapshot = textDocument.CurrentSnapshot;
			if (textDocumentSnapshot == null) { throw new InvalidOperationException(SyntaxEditorUtilities.GetString("LE_CurrentSnapshotIsEmpty")); }


			//
			//	Lay them out
			//		Establish start line index
			//		Get an enumerator for these lines from the snapshot
			this._visibleLinesFirstLineNumber = firstVisibleLineNumber;
			documentView.ScrollManager.UpdateScrollBarValuesFromFirstLineLocation();
			if (textDocumentSnapshot != null) { e = textDocumentSnapshot.GetLines(firstVisibleLineNumber, false).GetEnumerator(); }


			// Everything in here is batched, so observers see a single change when EndUpdate runs.
			visibleLines.BeginUpdate();
			visibleLines.Clear();
			Boolean isMoreLines = e.MoveNext();

			double											visibleLayoutHeight		= 0;
			double											visibleLayoutWidth		= 0;
			// Uses the same IsSameAs comparer as the old map, so a line from a newer snapshot can
			// still match its earlier entry.
			Dictionary<SnapshotLineInfo, DocumentViewLine>	newSnapshotLineInfoMap	= new Dictionary<SnapshotLineInfo, DocumentViewLine>(Math.Max(30, currentVisibleLines.Count), new SnapshotLineInfoComparer());
			DocumentTagAggregator<IClassificationTag>		tagAggregator			= textDocument.CreateTagAggregator<IClassificationTag>();
			ClassificationAppearanceMap						resolvedAppearanceMap	= editor.ClassificationAppearanceMapResolved;
			// Height of "W" in the Keyword appearance, used below as the lowest total when working
			// out the average line height.
			double											minimumDefault			= resolvedAppearanceMap.GetAppearance(ClassificationType.Keyword).GetStringSize("W", true).Height;
			Dictionary<Token, List<ITagSpan<IClassificationTag>>> tokensAndTags		= new Dictionary<Token, List<ITagSpan<IClassificationTag>>>(20);
			Size											desiredDisplaySize		= new Size(0, 0);

			this.SyncLongestLinesCacheWithCurrentSnapshot();

			// A line that only partly fits is still added, since the check runs before that line
			// is measured.
			while (isMoreLines && visibleLayoutHeight < availableSize.Height) {

				//
				//	Get line information for the next line
				//		Reuse data if it exists
				lineInformation = e.Current;
				DocumentViewLine line;
				if (snapshotLineInfoMap.ContainsKey(lineInformation)) {
					line = snapshotLineInfoMap[lineInformation];
					// Moves the reused line onto the current snapshot's line info while keeping
					// its existing element.
					line.SnapshotLineInfo = lineInformation;
				} else {
					line = new DocumentViewLine(lineInformation, documentView);
				}
				visibleLines.Add(line);
				newSnapshotLineInfoMap.Add(line.SnapshotLineInfo, line);
				
				//
				//	Create a UI element to visually represent the line
				LineElementProxy lineProxy;
				if (null == line.AssociatedElement) {

					//
					//	-Add token by token to the TextBlock
					lineProxy = new LineElementProxy(line, CultureInfo.CurrentUICulture, editor.FlowDirection, textDocument.TabExtent, resolvedAppearanceMap.GetAppearance(ClassificationType.Keyword));
					int tokenCount = lineInformation.TokenCount;
					// A line holding only a newline still gets an empty run, so it is measured at
					// its proper height instead of collapsing.
					if (1 == tokenCount && SyntaxEditorUtilities.ContainsOnlyNewLineChars(lineInformation.GetTokenAtIndex(0, true))) {

						//
						//	If the last token contains only nwe line chars, render a "null" or empty
						//	This is needed since the presenter will not render the line in the visual tree
						//	if the element is null and measure will essentially not have an available space
						//	for rendering.  Rendering an empty element will at least cause the line height to be
						//	measured correctly
						lineProxy.AddText(string.Empty, resolvedAppearanceMap.GetAppearance(ClassificationType.Whitespace));

					} else {

						//
						//	Get line's tokens' tags using a tag aggregator.
						//	this tagging stuff should return the line text for that exact line, so the actual passed snapshot span should contain the entire visual line even though 
						//	this line doesn't know that
						SnapshotSpan span = new SnapshotSpan(textDocumentSnapshot, lineInformation.OverallOffset, lineInformation.TextLength);
						NormalizedSnapshotSpanCollection normalizedSnapshotSpanCollection = new NormalizedSnapshotSpanCollection(new List<SnapshotSpan>(1) { span });
						foreach (var tag in tagAggregator.GetTags(normalizedSnapshotSpanCollection)) {

							int deltaIndex = tag.Span.Offset - lineInformation.OverallOffset;
							// A tag that starts before this line is clamped to the line's first
							// token.
							if (0 > deltaIndex) { deltaIndex = 0; }

							token = lineInformation.GetTokenAtOffset(deltaIndex, includeNewLineTokens: true);

							//
							//	Apply the appearance to the token
							if (!SyntaxEditorUtilities.ContainsOnlyNewLineChars(token) && !token.TerminalSymbol.IsEndOfStream) {

								// Tags are grouped by token, so a token covered by several tags
								// gets one text run with merged appearances.
								if (tokensAndTags.ContainsKey(token)) { tokensAndTags[token].Add(tag); } else {

								tokensAndTags.Add(token, new List<ITagSpan<IClassificationTag>>(2) { tag });
								}
							}

						}

						//
						//	Apply appearances to each token
						foreach (Token mappedToken in tokensAndTags.Keys) {

							appearanceMap = resolvedAppearanceMap;
							classificationType = ClassificationType.Keyword;
							appearance = appearanceMap.GetAppearance(classificationType);
							tokenText = mappedToken.Text;

							LexerToken lexerToken = mappedToken.LexerToken;
							// Removes the trailing newline characters, so they are not rendered as
							// text.
							if (0 != lexerToken.NewLineCharCount) { tokenText = tokenText.Substring(0, mappedToken.Length - mappedToken.LexerToken.NewLineCharCount); }

							int appearanceMapCount = tokensAndTags[mappedToken].Count;
							if (1 == appearanceMapCount) {

								IClassificationTag singleTag = tokensAndTags[mappedToken][0].Tag;
								classificationType = ResolveClassificationType(singleTag, appearanceMap);
								appearanceMap = resolvedAppearanceMap;
								appearance = appearanceMap.GetAppearance(classificationType);
								if (singleTag is ClassificationAppearanceTag) {
									appearanceMap = (singleTag as ClassificationAppearanceTag).ClassificationAppearanceMap;
									if (appearance != null) {
										appearance = appearance.MergeAppearance(appearanceMap.GetAppearance(classificationType));
									} else {
										appearance = appearanceMap.GetAppearance(classificationType);
									}
								}

							} else {

								// Tags are applied in the order given; for each
								// ClassificationAppearanceTag, its own map's appearance is merged
								// over the resolved appearance.
								foreach (ITagSpan<IClassificationTag> tag in tokensAndTags[mappedToken]) {

									appearanceMap = resolvedAppearanceMap;
									classificationType = ResolveClassificationType(tag.Tag, appearanceMap);
									appearance = appearanceMap.GetAppearance(classificationType);
									if (tag.Tag is ClassificationAppearanceTag) {
										appearanceMap = (tag.Tag as ClassificationAppearanceTag).ClassificationAppearanceMap;
										if (appearance != null) {
											appearance = appearance.MergeAppearance(appearanceMap.GetAppearance(classificationType));
										} else {
											appearance = appearanceMap.GetAppearance(classificationType);
										}
									}

								}

							}

							lineProxy.AddText(tokenText, appearance);

						}

					}
					lineProxy.FinalizeContent();

					//
					//	Housekeeping
					textAdornmentLayer.AddChild(lineProxy.Element);
					line.AssociatedElement = lineProxy.Element;
					line.ElementProxy = lineProxy;

				} else {
					lineProxy = line.ElementProxy;
				}

				//
				//	Measure the line, producing the DesiredSize for it
				//		Consume the entire available size, but quantify the height apart from the incoming available height
				Size lineSize = lineProxy.GetElementSize(new Size(double.PositiveInfinity, availableSize.Height));
				
				visibleLayoutHeight += lineSize.Height;
				visibleLayoutWidth = Math.Max(visibleLayoutWidth, lineSize.Width);


				//
				//	Update documents view statistics information
				this.UpdateLongestLinesCacheWithNewLine(lineInformation, lineSize.Width);
				// The cache is width-sorted ascending, and the current line was just added to it,
				// so this is the widest known line and the cache is never empty here.
				visibleLinesReadOnly.WidthOfLongestLine = this.LongestLinesCache[this.LongestLinesCache.Count - 1].Item1; ;
				// For example, three lines totalling 45 give 15; the total is never taken below
				// minimumDefault.
				visibleLinesReadOnly.AverageVisibleLineHeight = Math.Max(minimumDefault, visibleLayoutHeight) / visibleLines.Count;
				visibleLinesReadOnly.TotalLength += lineInformation.Length;
				visibleLinesReadOnly.TotalTextLength += lineInformation.TextLength;

				desiredDisplaySize = new Size(Math.Max(1, visibleLayoutWidth), visibleLayoutHeight);
				// Cleared for each line because the dictionary is reused throughout the loop.
				tokensAndTags.Clear();

				isMoreLines = e.MoveNext();
			}




			//	Create lists of lines by change type
			deletedLines = new List<DocumentViewLine>(currentVisibleLines.Count);
			// A previous line with no match among the new lines has scrolled out or gone away, so
			// its element is taken off the layer.
			foreach (DocumentViewLine line in currentVisibleLines) { if (!newSnapshotLineInfoMap.ContainsKey(line.SnapshotLineInfo)) {
				
				deletedLines.Add(line);
				textAdornmentLayer.RemoveChild(line.AssociatedElement);

				line.AssociatedElement = null;
				line.ElementProxy = null;
				line.LayoutChangeType = EditorDocumentViewLayoutChangeType.Deleted;
				line.LayoutTranslationOffset = 0;
			} }


			translatedLines = new List<DocumentViewLine>(visibleLines.Count);
			for (int i = 0; i < visibleLines.Count; ++i) { var line = visibleLines[i];
				// A reused line at a new index counts as moved; its offset is the old Bounds top
				// subtracted from the new one.
				if (snapshotLineInfoMap.ContainsKey(line.SnapshotLineInfo) && i != currentVisibleLines.IndexOf(line)) {
					
					translatedLines.Add(line);
					line.LayoutChangeType = EditorDocumentViewLayoutChangeType.Translated;
					line.LayoutTranslationOffset = line.Bounds.Top - snapshotLineInfoMap[line.SnapshotLineInfo].Bounds.Top;
				}
			}


			newOrReformattedLines = new List<DocumentViewLine>(visibleLines.Count);
			for (int i = 0; i < visibleLines.Count; ++i) { var line = visibleLines[i];
				// Every line that did not move, whether new or reused in place, is marked
				// NewOrReformatted.
				if (!translatedLines.Contains(line)) {

					newOrReformattedLines.Add(line);
					line.LayoutChangeType = EditorDocumentViewLayoutChangeType.NewOrReformatted;
					line.LayoutTranslationOffset = 0;
				}
			}

			visibleLines.EndUpdate();
			e = null;


			//
			//	Recalculate document view statistics information: (that aren't calculated incrementally as part of the display loading logic)
			documentView.ScrollManager.UpdateScrollBarRanges();
			// Scroll ranges are updated only after the widest-line cache and line totals have been
			// refreshed.
			SyntaxEditor.ParseDocumentAsync();

			//
			//	Return the desired display size
			return desiredDisplaySize;
		}

		internal void ResetLongestLinesCache() {
			this.LongestLinesCache.Clear();
		}

		#region Private

		private Dictionary<SnapshotLineInfo, DocumentViewLine> GetDictionaryOfLinesFromCollection(ObservableCollectionExtended<DocumentViewLine> lines) {

			Dictionary<SnapshotLineInfo, DocumentViewLine> retVal = new Dictionary<SnapshotLineInfo, DocumentViewLine>(lines.Count, new SnapshotLineInfoComparer());
			foreach (DocumentViewLine line in lines) {
				retVal.Add(line.SnapshotLineInfo, line);
			}

			return retVal;
		}

		/// <summary>
		///  Returns the specified line number, unless the line number is not a valid line number for the document view's snapshot.
		///  In that case, the closest valid line number is given 
		/// </summary>
		private int GetValidLineNumber(int line) {

			TextDocumentSnapshot documentSnapshot = this.DocumentView.CurrentSnapshot;
			// With no snapshot, the number is returned unclamped.
			if (null == documentSnapshot) { return line; }

			if (line > 0) {

				int documentLineCount = documentSnapshot.LineCount;
				if (line < documentLineCount) {
					return line;
				} else {
					// A number past the end is clamped to the last line, e.g. 120 in a 100-line
					// snapshot gives 99.
					return documentLineCount - 1;
				}

			} else {
				// Zero and negative values map to the first line.
				return 0;
			}
		}

		private ClassificationType ResolveClassificationType(IClassificationTag tag, ClassificationAppearanceMap resolvedMap) {

			//
			//	Sometimes the tag won't have a ClassificationType applied to it,
			//	In this case, we use the string to lookup a type from this instance's resolved map
			//	If that fails, we'll get Undefined which is fine, since the appearance retrieval would
			//	fail and transform to undefined anyway, and at least we won't get an unhandled exception here.
			var ct = tag.ClassificationType;
			// A tag that carries a type directly takes priority over its string key.
			if (ct != null) return ct;

			string s = tag.ClassificationTypeKey;
			if (s != null) ct = resolvedMap.GetClassificationType(s);

			return ct ?? ClassificationType.Undefined;
		}

		private void SyncLongestLinesCacheWithCurrentSnapshot() {

			List<Tuple<double, SnapshotPoint>> cache = this.LongestLinesCache;
			int cacheCount = cache.Count;
			TextDocumentSnapshot currentSnapshot = this.DocumentView.CurrentSnapshot;

			//
			//	Translate to current snapshot
			for (int i = 0; i < cacheCount; i++) {

				Tuple<double, SnapshotPoint> item = cache[i];
				SnapshotPoint previousSnapshotLocation = item.Item2;
				// Negative tracking keeps a point at an edit position from moving forward past the
				// inserted text.
				SnapshotPoint snapshotLocationCurrent = previousSnapshotLocation.TranslateTo(currentSnapshot, PointTrackingMode.Negative);

				SnapshotLineInfo line = currentSnapshot.LineFromOffset(snapshotLocationCurrent.Position);
				cache[i] = new Tuple<double, SnapshotPoint>(item.Item1, snapshotLocationCurrent);
			}

			//
			//	Sort by location
			cache.Sort(new LongestLinesPositionComparer());

			//
			//	Remove any duplicates, after translation, for multi-snapshot locations
			for (int i = 0; i < cacheCount - 1; i++) {

				Tuple<double, SnapshotPoint> item = cache[i], next = cache[i + 1];
				SnapshotPoint itemLocation = item.Item2;

				if (itemLocation.Position == next.Item2.Position) {
					cache.RemoveAt(i + 1);
					cacheCount--;
				}
			}
		}

		private void UpdateLongestLinesCacheWithNewLine(SnapshotLineInfo lineInfo, double lineWidth) {

			SnapshotPoint	currentLinePosition = new SnapshotPoint(lineInfo.Snapshot, lineInfo.OverallOffset);
			// The loop below depends on ascending width order, scanning from the widest entry
			// down.
			this.LongestLinesCache.Sort(new LongestLinesLengthComparer());

			Tuple<double, SnapshotPoint> currentLineInfo = new Tuple<double, SnapshotPoint>(lineWidth, currentLinePosition);

			List<Tuple<double, SnapshotPoint>> cache = this.LongestLinesCache;
			int cacheCount = cache.Count, cacheCountMinus1 = cacheCount - 1;
			TextDocumentSnapshot currentSnapshot = this.DocumentView.CurrentSnapshot;

			bool didAdd = false;
			for (int i = cacheCountMinus1; i > -1; i--) {
				
				Tuple<double, SnapshotPoint> cachedValue = cache[i];
					
				// A line already in the cache gets its width replaced in place, with no re-sort,
				// even if it became narrower.
				if (currentLineInfo.Item2.Position == cachedValue.Item2.Position) {

					cache[i] = new Tuple<double, SnapshotPoint>(currentLineInfo.Item1, cachedValue.Item2);
					didAdd = true;
					break;
				}

				// Inserted just above the first entry it is wider than, which keeps the list
				// ascending.
				if (currentLineInfo.Item1 > cachedValue.Item1) {
					cache.Insert(i + 1, currentLineInfo);
					didAdd = true;
					break;
				}
			}

			//
			//	Add if needed
			if (!didAdd && cache.Count < VisibleLinesManager.MAX_LONGESTLINESTOCACHE) {
				// A line narrower than every entry is kept only while the cache has room.
				cache.Insert(0, currentLineInfo);
			}

			//
			//	Trim down to the max size
			if (cache.Count > VisibleLinesManager.MAX_LONGESTLINESTOCACHE) {
				cache.RemoveAt(0);
			}

		}

		#endregion Private

		#endregion Methods


		#region SnapshotLineInfoComparer

		private class SnapshotLineInfoComparer : EqualityComparer<SnapshotLineInfo> {

			public override bool Equals(SnapshotLineInfo x, SnapshotLineInfo y) {
				return x.IsSameAs(y);
			}

			public override int GetHashCode(SnapshotLineInfo obj) {
				return obj.GetHashCode();
			}
		}

		#endregion SnapshotLineInfoComparer
	}

	#endregion VisibleLinesManager


}
