using Synetors.SyntaxParsing;
using System;

namespace Synetors.Documents
{
    /// <summary>
    /// Describes the results of a word search.
    /// </summary>
    public struct Word : IEquatable<Word>
    {
        #region Private Members
        private SnapshotSpan _span;
        private String _text;
        #endregion //Private Members

        #region Constructor
        /// <summary>
        /// Word constructor
        /// </summary>
        internal Word(SnapshotSpan span, String text)
        {
            _span = span;
            _text = text;
        }
        #endregion //Constructor

        #region Base class overrides

        #region GetHashCode
        /// <summary>
        /// Overridden. Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return _span.GetHashCode();
        }
        #endregion //GetHashCode

        #region Equals

        /// <summary>
        /// Overridden - Returns true if <paramref name="obj"/> is a Word that has the same SnapshotSpan properties as this instance.
        /// </summary>
        /// <param name="obj">The instance to compare to this Word</param>
        public override bool Equals(object obj)
        {
            return obj is Word && this == (Word)obj;
        }
        #endregion //Equals

        #region operator ==
        /// <summary>
        /// Returns a value indicating whether two <see cref="Word"/>
        /// instances are equal.
        /// </summary>
        public static bool operator ==(Word word1, Word word2)
        {
            // Only the span is compared. Two Words with the same span but different text are
            // equal.
            return word1._span == word2._span;
        }
        #endregion //operator ==

        #region operator !=
        /// <summary>
        /// Returns a value indicating whether two <see cref="Word"/>
        /// instances are different.
        /// </summary>
        public static bool operator !=(Word word1, Word word2)
        {
            return !(word1 == word2);
        }
        #endregion //operator !=

        #endregion //Base class overrides

        #region ToString

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", _text, this.Span);
        }
        #endregion //ToString

        #region Span

        /// <summary>
        /// Returns the span where the word was found.
        /// </summary>
        public SnapshotSpan Span
        {
            get { return _span; }
        }
        #endregion //Span

        #region Text

        /// <summary>
        /// Returns the matched text.
        /// </summary>
        public String Text
        {
            get { return _text; }
        }
        #endregion //Text

        #region IEquatable<Word> Members

        bool IEquatable<Word>.Equals(Word other)
        {
            return this == other;
        }

        #endregion // IEquatable<Word> Members
    }
}
