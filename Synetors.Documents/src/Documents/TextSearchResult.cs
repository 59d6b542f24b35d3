using System;
using Synetors.SyntaxParsing;

namespace Synetors.Documents
{
    /// <summary>
    /// A structure containing the span of text found and possibly
    /// the span of text replaced.
    /// </summary>
    public struct TextSearchResult : IEquatable<TextSearchResult>
    {
        private SnapshotSpan    _spanFound;
        private SnapshotSpan?   _spanReplaced;

        /// <summary>
        /// A replaced span is given only when a replacement took place; searches leave it null.
        /// </summary>
        internal TextSearchResult(SnapshotSpan spanFound, SnapshotSpan? spanReplaced = null)
        {
            _spanFound = spanFound;
            _spanReplaced = spanReplaced;
        }

        /// <summary>
        /// Override of the Equals method.
        /// </summary>
        /// <param name="obj">The object to compre against.</param>
        /// <returns>Whether the instances are considered equal.</returns>
        public override bool Equals(object obj)
        {
            return obj is TextSearchResult && this == (TextSearchResult)obj;
        }

        /// <summary>
        /// Override of the GetHashCode method.
        /// </summary>
        /// <returns>The hashcode of the TextSearchResult.</returns>
        public override int GetHashCode()
        {
            // Hashes the found span only; this is consistent with equality, because equal results
            // share that span.
            return _spanFound.GetHashCode();
        }

        /// <summary>
        /// The operator used to compare two TextSearchResults
        /// </summary>
        /// <param name="result1">The first result to test.</param>
        /// <param name="result2">The second result to compare.</param>
        /// <returns>Two result instances are considered equal by value.</returns>
        public static bool operator ==(TextSearchResult result1, TextSearchResult result2)
        {
            return result1._spanFound == result2._spanFound &&
                result1._spanReplaced == result2._spanReplaced;
        }

        /// <summary>
        /// Compares the two results objects for inequality.
        /// </summary>
        /// <param name="result1">The first result to test.</param>
        /// <param name="result2">The second result to compare.</param>
        /// <returns>Two result instances are not equal by value.</returns>
        public static bool operator !=(TextSearchResult result1, TextSearchResult result2)
        {
            return !(result1 == result2);
        }

        /// <summary>
        /// Returns a string representation for debugging purposes.
        /// </summary>
        /// <returns>A representation of the result</returns>
        public override string ToString()
        {
            if (_spanReplaced != null)
                return string.Format("TetxtSearchResult: Found: '{0}', Replaced: '{1}'", _spanFound, _spanReplaced);
            else
                return string.Format("TetxtSearchResult: Found '{0}'", _spanFound);
        }

        /// <summary>
        /// Returns the span found in a search operation.
        /// </summary>
        public SnapshotSpan SpanFound
        {
            get
            {
                return _spanFound;
            }
        }

        /// <summary>
        /// Returns the span of text that was replaced.
        /// </summary>
        public SnapshotSpan? SpanReplaced
        {
            get
            {
                return _spanReplaced;
            }
        }

        bool IEquatable<TextSearchResult>.Equals(TextSearchResult other)
        {
            return this == other;
        }
    }
}
