/*
 * Holds what to search for and how, compiled into one Regex, and runs finds over a snapshot. A
 * literal is escaped into a pattern, and options come either from the caller or from the case and
 * direction flags, where RightToLeft means searching backwards. InitializeRegex decides whether
 * the pattern can span lines. If it can, Find and FindAll match against the whole span text at
 * once. Otherwise FindIntraLineMatch walks the snapshot line by line. FindMatchHelper runs the
 * regex within a stop bound and applies the whole-word filter, which checks the snapshot
 * characters on each side of a match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Synetors.Shared;
using Synetors.SyntaxParsing;

namespace Synetors.Documents
{
    /// <summary>
    /// Class that supplies what is to be searched for along with criteria
    /// for the search itself.
    /// </summary>
    public class TextSearchCriteria
    {
        #region Member Variables

        private bool                _wholeWordOnly;
        /// <summary>
        /// Chooses the search path: the whole span text when true, one line at a time when false.
        /// </summary>
        private bool                _patternSpansLines;
        private RegexOptions        _regexOptions;
        /// <summary>
        /// Set only by the literal constructor. The pattern constructors leave it null.
        /// </summary>
        private string              _textToFind;
        private string              _regexPattern;
        /// <summary>
        /// Built once by InitializeRegex from _regexPattern and _regexOptions, then reused by every
        /// find.
        /// </summary>
        private Regex               _regex;

        #endregion //Member Variables

        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="TextSearchCriteria"/>
        /// </summary>
        /// <param name="wholeWordOnly">Whether to consider only whole words in the results.</param>
        /// <param name="regexPattern">The regular expression pattern to use for the search.</param>
        /// <param name="regexOptions">The options to use given the regular expression pattern.</param>
        public TextSearchCriteria(bool wholeWordOnly, string regexPattern, RegexOptions regexOptions)
        {
            #region Argument Checks

            // The caller's options are used exactly as given. This is the only constructor through
            // which Singleline, and so line-spanning matching, can be chosen directly.
            CoreUtilities.ValidateNotEmpty(regexPattern, "regexPattern");

            #endregion //Argument Checks

            _regexPattern = regexPattern;

            _regexOptions = regexOptions;

            InitializeRegex(wholeWordOnly);
        }

        /// <summary>
        /// Initializes a new <see cref="TextSearchCriteria"/>
        /// </summary>
        /// <param name="wholeWordOnly">Whether to consider only whole words in the results.</param>
        /// <param name="regexPattern">The regular expression pattern to use for the search.</param>
        /// <param name="isCaseSensitive">Whether the search should be performed in a case sensitive manner.</param>
        /// <param name="searchBackwards">Whether the search should be performed in a reverse direction.</param>
        public TextSearchCriteria(
            bool wholeWordOnly, 
            string regexPattern, 
            bool isCaseSensitive = false,
            bool searchBackwards = false)
        {
            #region Argument Checks

            CoreUtilities.ValidateNotEmpty(regexPattern, "regexPattern");

            #endregion //Argument Checks

            _regexPattern = regexPattern;

            this.InitializeRegexOptions(isCaseSensitive, searchBackwards);

            this.InitializeRegex(wholeWordOnly);
        }

        /// <summary>
        /// Initializes a new <see cref="TextSearchCriteria"/>
        /// </summary>
        /// <param name="textToFind">The text to find.</param>
        /// <param name="wholeWordOnly">Whether to consider only whole words in the results.</param>
        /// <param name="isCaseSensitive">Whether the search should be performed in a case sensitive manner.</param>
        /// <param name="searchBackwards">Whether the search should be performed in a reverse direction.</param>
        public TextSearchCriteria(
            string textToFind,
            bool wholeWordOnly = false,
            bool isCaseSensitive = false,
            bool searchBackwards = false)
        {
            #region Argument Checks

            CoreUtilities.ValidateNotEmpty(textToFind, "textToFind");

            #endregion // Argument Checks

            _textToFind = textToFind;

            // The literal is escaped, so characters such as "." or "(" match only themselves.
            _regexPattern = Regex.Escape(textToFind);

            this.InitializeRegexOptions(isCaseSensitive, searchBackwards);

            this.InitializeRegex(wholeWordOnly);
        }

        #endregion //Constructors

        #region Public properties

        /// <summary>
        /// Whether the search is caes sensitive.
        /// </summary>
        public bool IsCaseSensitive
        {
            // True exactly when IgnoreCase is absent from the options.
            get { return ( _regexOptions & RegexOptions.IgnoreCase ) == 0; }
        }

        /// <summary>
        /// The regular expression options to use given the regular expression pattern.
        /// </summary>
        public RegexOptions RegexOptions
        {
            get { return _regexOptions; }
        }

        /// <summary>
        /// The regular expression pattern to use for the search.
        /// </summary>
        public string RegexPattern
        {
            get { return _regexPattern; }
        }

        /// <summary>
        /// Whether the search should be performed in a reverse direction.
        /// </summary>
        public bool SearchBackwards
        {
            get { return ( _regexOptions & RegexOptions.RightToLeft ) == RegexOptions.RightToLeft; }
        }

        /// <summary>
        /// The text to find.
        /// </summary>
        public string TextToFind
        {
            get { return _textToFind; }
        }

        /// <summary>
        /// Whether to consider only whole words in the results.
        /// </summary>
        public bool WholeWordOnly
        {
            get { return _wholeWordOnly; }
        }
        #endregion //Public properties

        #region Internal properties

        /// <summary>
        /// Reports only the Singleline option, not the line-break detection that InitializeRegex
        /// also uses to set _patternSpansLines.
        /// </summary>
        internal bool ReexPatternSpansLines
        {
            get { return ( _regexOptions & RegexOptions.Singleline ) == RegexOptions.Singleline; }
        }

        #endregion //Internal properties

        #region Internal methods

        /// <summary>
        /// Returns at most one result: the first match from startOffset in the search direction
        /// inside span. When wrapIfNotFound is set and nothing is found, a second pass covers the
        /// part of span on the other side of startOffset.
        /// </summary>
        internal TextSearchResultInfo Find(
            TextDocumentSnapshot snapshot,
            TextSpan span,
            int startOffset,
            bool wrapIfNotFound)
        {
            TextSpan? spanFound = null;

            int snapshotLength = snapshot.Length;

            if (_patternSpansLines)
            {
                string text = snapshot.GetText(span.Offset, span.Length);

                bool searchBackwards = this.SearchBackwards;

                // The whole-span path works on the span's text, so offsets become relative. For
                // example, span offset 100 with startOffset 120 gives 20.
                int startOffsetRelative = startOffset - span.Offset;

                // The first pass runs to the span edge. Backwards the bound is -1, so a match at
                // index 0 is still accepted.
                int stopAtOffsetRelative = this.SearchBackwards ? -1 : span.Length;

                Match match = FindMatchHelper(snapshot, text, span.Offset, startOffsetRelative, stopAtOffsetRelative, snapshotLength, searchBackwards);
                if (match == null && wrapIfNotFound)
                {
                    // The wrap pass runs from the opposite edge back to where the first pass
                    // began. With span length 50 and relative start 20 going forward, it searches
                    // from 0 up to 20.
                    stopAtOffsetRelative = startOffsetRelative;

                    int wrapStartOffset = this.SearchBackwards ? span.Length : 0;
                    match = FindMatchHelper(snapshot, text, span.Offset, wrapStartOffset, stopAtOffsetRelative, snapshotLength, searchBackwards);
                }

                // The relative match index is shifted back to a snapshot offset.
                if (match != null)
                    spanFound = new TextSpan(span.Offset + match.Index, match.Length);
            }
            else
            {
                // Line-by-line path: a normal pass first, then a wrap pass only if nothing was
                // found and wrapping is allowed.
                spanFound = this.FindIntraLineMatch(snapshot, span, startOffset, snapshotLength, false);
                if (spanFound == null)
                {
                    if (wrapIfNotFound)
                        spanFound = this.FindIntraLineMatch(snapshot, span, startOffset, snapshotLength, true);
                }
            }

            // The result is empty or a single item.
            if (!spanFound.HasValue)
                return new TextSearchResultInfo(this, new TextSearchResult[0]);
            else
            {
                TextSearchResult[] result = new TextSearchResult[1] { new TextSearchResult(new SnapshotSpan(snapshot, spanFound.Value)) };

                return new TextSearchResultInfo(this, result);
            }
        }

        /// <summary>
        /// Collects every match in span in the search direction, without wrapping.
        /// </summary>
        internal TextSearchResultInfo FindAll(TextDocumentSnapshot snapshot, TextSpan span)
        {
            List<TextSearchResult> results = new List<TextSearchResult>();

            bool searchBackwards = this.SearchBackwards;
            // The limit is the span edge reached last: the start when going backwards, the end
            // when going forwards.
            int stopAtOffset = searchBackwards ? span.Start : span.End;

            int snapshotLength = snapshot.Length;

            if (_patternSpansLines)
            {
                string text = snapshot.GetText(span.Offset, span.Length);

                // A right-to-left regex starts from the end of the text, and a forward regex
                // starts from 0.
                Match match = _regex.Match(text, searchBackwards ? span.Length : 0);

                bool wholeWordOnly = this.WholeWordOnly;

                // A failed Match has length 0, so a failure and a zero-length match both end the
                // collection. This also applies to the first match.
                while (match != null && match.Length > 0)
                {
                    bool adjusts;
                    if (wholeWordOnly)
                        adjusts = IsWholeWordMatch(snapshot, match, span.Start + match.Index, snapshotLength);
                    else
                        adjusts = true;

                    if (adjusts)
                        results.Add(new TextSearchResult(new SnapshotSpan(snapshot, new TextSpan(match.Index + span.Start, match.Length))));

                    match = match.NextMatch();

                    // stopAtOffset minus span.Start turns the limit into a text-relative index: 0
                    // backwards, span.Length forwards.
                    if (match == null || match.Length == 0 || IsEndReached(stopAtOffset - span.Start, match.Index, searchBackwards))
                        break;
                }
            }
            else
            {
                // The line path starts at the span edge that matches the direction and moves the
                // start past each hit.
                int startOffset = searchBackwards ? span.End : span.Start;

                while (true)
                {
                    TextSpan? spanFound = this.FindIntraLineMatch(snapshot, span, startOffset, snapshotLength, false);
                    if (spanFound == null)
                        break;

                    results.Add(new TextSearchResult(new SnapshotSpan(snapshot, spanFound.Value)));
                    if (searchBackwards)
                    {
                        // The next pass starts at the edge of the found span; for example a forward
                        // match at 10 of length 3 continues at 13.
                        startOffset = spanFound.Value.Start;
                        // The next backward pass begins at the match start, so later hits lie to
                        // its left. The loop ends once that start falls before the span start.
                        if (startOffset < stopAtOffset)
                            break;
                    }
                    else
                    {
                        startOffset = spanFound.Value.End;
                        // Once the next start passes span.End the loop stops. A start exactly at
                        // span.End also ends it, because FindIntraLineMatch returns null for an
                        // empty range.
                        if (startOffset > stopAtOffset)
                            break;
                    }
                }
            }

            return new TextSearchResultInfo(this, results);
        }
        #endregion //Internal methods

        #region Private methods

        /// <summary>
        /// Finds the first match, line by line, between a start and a stop that depend on direction
        /// and pass. A normal pass runs from startOffset to the far span edge. A wrap pass runs
        /// from the near span edge back to startOffset.
        /// </summary>
        private TextSpan? FindIntraLineMatch(
            TextDocumentSnapshot snapshot,
            TextSpan span,
            int startOffset,
            int snapshotLength,
            bool isWrapPass)
        {
            Match match = null;

            bool searchBackwards = SearchBackwards;

            int startOffset_i;
            int stopAtOffset_i;
            if (searchBackwards)
            {
                if (isWrapPass)
                {
                    startOffset_i = span.End;
                    stopAtOffset_i = startOffset;
                }
                else
                {
                    startOffset_i = startOffset;
                    stopAtOffset_i = span.Start;
                }

                // An empty or inverted range means there is nothing to search, and null is
                // returned.
                if (startOffset_i <= stopAtOffset_i)
                    return null;
            }
            else
            {
                if (isWrapPass)
                {
                    startOffset_i = span.Start;
                    stopAtOffset_i = startOffset;
                }
                else
                {
                    startOffset_i = startOffset;
                    stopAtOffset_i = span.End;
                }

                if (startOffset_i >= stopAtOffset_i)
                    return null;
            }


            SnapshotLineInfo startLine = snapshot.LineFromOffset(startOffset_i);

            // Lines are enumerated from the line holding the start offset, with the search
            // direction passed along.
            foreach (SnapshotLineInfo lineInfo in snapshot.GetLines(startLine.LineIndex, SearchBackwards))
            {
                int overallOffset = lineInfo.OverallOffset;
                int endOffset = overallOffset + lineInfo.Length;

                // A line is tested against the stop by its trailing end when going backwards and
                // by its leading start when going forwards. The first line wholly past the stop
                // ends the walk.
                if (IsEndReached(stopAtOffset_i, searchBackwards ? endOffset : overallOffset, searchBackwards))
                    break;

                // Lines with fewer than two tokens, or with empty text, are skipped without being
                // searched.
                if (lineInfo.TokenCount < 2)
                    continue;

                String lineText = lineInfo.GetText(false);
                if (lineText.Length < 1)
                    continue;

                // The line end is recomputed from the length of the returned text, not from
                // lineInfo.Length.
                endOffset = overallOffset + lineText.Length;
                int lineStartAdjusted;
                int lineStopAdjusted;

                if (searchBackwards)
                {
                    lineStartAdjusted = Math.Min(startOffset_i, endOffset) - overallOffset;
                    lineStopAdjusted = Math.Max(stopAtOffset_i, overallOffset) - overallOffset;
                }
                else
                {
                    // The search window is clamped to this line and made line-relative. For
                    // example, a line at 200 with 30 characters, searched forward from 215 with
                    // stop 500, gives start 15 and stop 30.
                    lineStartAdjusted = Math.Max(startOffset_i, overallOffset) - overallOffset;
                    lineStopAdjusted = Math.Min(stopAtOffset_i, endOffset) - overallOffset;
                }

                if (lineStartAdjusted > lineText.Length)
                    continue;

                // overallOffset lets the whole-word check look at snapshot characters beyond the
                // line. A zero-length match is treated as no match.
                match = FindMatchHelper(snapshot, lineText, overallOffset, lineStartAdjusted, lineStopAdjusted, snapshotLength, searchBackwards);
                if (match != null && match.Length > 0)
                    return new TextSpan(overallOffset + match.Index, match.Length);
            }

            return null;
        }

        /// <summary>
        /// Runs the regex from startOffset and rejects a first match whose index is past the stop.
        /// With whole-word filtering, it keeps calling NextMatch until a match passes. It returns
        /// null once matches run out, become zero-length, or cross the stop.
        /// </summary>
        private Match FindMatchHelper(
            TextDocumentSnapshot snapshot,
            string text,
            int additionalOffset,
            int startOffset,
            int stopAtOffet,
            int snapshotLength,
            bool searchBackwards)
        {
            Match match = _regex.Match(text, startOffset);
            if (!match.Success)
                return null;

            // Only the match's start index is compared with the stop, and an index equal to the
            // stop is still accepted.
            if (IsEndReached(stopAtOffet, match.Index, searchBackwards))
                return null;

            bool wholeWordOnly = this.WholeWordOnly;

            if (wholeWordOnly)
            {
                while (match != null && match.Length > 0)
                {
                    // additionalOffset turns the text-relative index into a snapshot offset, so
                    // the neighbouring characters come from the snapshot itself.
                    if (IsWholeWordMatch(snapshot, match, additionalOffset + match.Index, snapshotLength))
                        break;

                    match = match.NextMatch();
                    if (match == null || match.Length == 0 || IsEndReached(stopAtOffet, match.Index, searchBackwards))
                        return null;
                }
            }

            return match;
        }

        private void InitializeRegex(bool wholeWordOnly)
        {
            _wholeWordOnly = wholeWordOnly;

            // Singleline alone marks the pattern as line-spanning. Otherwise the pattern text is
            // inspected.
            _patternSpansLines = (_regexOptions & RegexOptions.Singleline) != 0;
            if (!_patternSpansLines)
            {
                // The check runs on the unescaped literal when there is one, and on the pattern
                // otherwise.
                String matchPattern = _textToFind;
                if (String.IsNullOrEmpty(matchPattern))
                    matchPattern = _regexPattern;

                // A real CR or LF character splits the text into more than one piece, which makes
                // the pattern line-spanning.
                String[] lines = matchPattern.Split(new char[] { '\n', '\r' });
                _patternSpansLines = lines.Length > 1;
                if (!_patternSpansLines)
                {
                    // The two-character sequences backslash-n or backslash-r also count. A literal
                    // containing a backslash followed by n therefore takes the whole-span path as
                    // well.
                    int newLineIndex = matchPattern.IndexOf(@"\n");
                    if (newLineIndex < 0)
                        newLineIndex = matchPattern.IndexOf(@"\r");

                    _patternSpansLines = newLineIndex >= 0;
                }
            }

            // The Regex constructor throws for an invalid pattern, so a bad pattern fails while
            // the criteria are being built.
            _regex = new Regex(_regexPattern, _regexOptions);
        }

        /// <summary>
        /// Replaces any earlier options with IgnoreCase (unless the search is case sensitive), plus
        /// RightToLeft for a backward search. Singleline is never set here.
        /// </summary>
        private void InitializeRegexOptions(bool isCaseSensitive, bool searchBackwards)
        {
            if (isCaseSensitive)
            {
                _regexOptions = RegexOptions.None;
            }
            else
            {
                _regexOptions = RegexOptions.IgnoreCase;
            }

            if (searchBackwards)
            {
                _regexOptions |= RegexOptions.RightToLeft;
            }
        }

        /// <summary>
        /// An offset equal to the stop is not past it. For example, going forward with stop 50, 50
        /// is allowed and 51 is reached. Going backwards, only offsets below the stop are reached.
        /// </summary>
        private static bool IsEndReached(int stopAtOffet, int offsetToTest, bool searchBackwards)
        {
            bool reachedEnd;
            if (searchBackwards)
            {
                reachedEnd = offsetToTest < stopAtOffet;
            }
            else
            {
                reachedEnd = offsetToTest > stopAtOffet;
            }

            return reachedEnd;
        }

        private bool IsWholeWordMatch(TextDocumentSnapshot snapshot, Match match, int offset, int snapshotLength)
        {
            string matchText = match.Value;

            int length = matchText.Length;
            if (length < 1)
                return false;

            bool firstCharIsWord = IsWordChar(matchText[0]);
            bool lastCharIsWord = length > 1 ? IsWordChar(matchText[length - 1]) : firstCharIsWord;

            // A match that neither starts nor ends with a word character is accepted without any
            // boundary check.
            if (!firstCharIsWord && !lastCharIsWord)
                return true;

            // The word boundary is enforced only at an end of the match that is itself a word
            // character. For example, "cat" inside "concat" is rejected because of the preceding
            // "n", while "cat." is accepted.
            if (firstCharIsWord && offset > 0 && IsWordChar(snapshot[offset - 1]))
                return false;

            // The check against snapshotLength avoids reading past the end of the document when
            // the match ends there.
            if (lastCharIsWord && (offset + length) < snapshotLength && IsWordChar(snapshot[offset + length]))
                return false;

            return true;
        }

        /// <summary>
        /// Letters and digits only, so an underscore counts as a word boundary.
        /// </summary>
        private static bool IsWordChar(char chr)
        {
            return Char.IsLetterOrDigit(chr);
        }

        #endregion //Private methods
    }
}
