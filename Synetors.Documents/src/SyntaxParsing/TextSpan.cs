using System;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// Represents a range of characters in a <see cref="TextDocument"/>.
    /// </summary>
    public struct TextSpan : IEquatable<TextSpan>, IComparable<TextSpan>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSpan"/> structure.
        /// </summary>
        /// <param name="offset">Beginning position of the text range.</param>
        /// <param name="length">Length of the text range.</param>
        public TextSpan(int offset, int length)
            : this(offset, length, false)
        {
            // A negative length is allowed as long as the span does not reach before 0. Offset 10
            // with length -4 covers 6 to 10, while length -11 throws. The sum is unchecked, so
            // offset 5 with length int.MaxValue wraps negative and also throws for "length".
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset");
            }
            if (offset + length < 0)
            {
                throw new ArgumentOutOfRangeException("length");
            }
            
            this._offset = offset;
            this._length = length;
        }
        /// <summary>
        /// With allowNegativeOffset set, no range checks are made at all.
        /// </summary>
        internal TextSpan(int offset, int length, bool allowNegativeOffset) 
        {
            if (!allowNegativeOffset)
            {
                if (offset < 0)
                {
                    throw new ArgumentOutOfRangeException("offset");
                }
                if (offset + length < 0)
                {
                    throw new ArgumentOutOfRangeException("length");
                }
            }

            this._offset = offset;
            this._length = length;
        }
        #endregion //Constructor

        #region Member Variables

        private int _offset;
        private int _length;

        #endregion //Member Variables

        #region Properties

        #region Public Properties

        #region End

        /// <summary>
        /// Gets the position after the last character in the range.
        /// </summary>
        public int End
        {
            get 
            {
                // A negative length runs backward from Offset, so End is Offset and Start is
                // Offset + Length. E.g. offset 10 with length -4 gives Start 6 and End 10.
                if (this._length < 0)
                    return this._offset;

                return this._offset + this._length; 
            }
        }
        #endregion //End

        #region Length

        /// <summary>
        /// Gets the length of the range.
        /// </summary>
        public int Length { get { return this._length; } }

        #endregion //Length
        
        #region Offset

        /// <summary>
        /// Gets the offset of the first character in the range.
        /// </summary>
        public int Offset { get { return _offset; } }

        #endregion //Offset

        #region Start

        /// <summary>
        /// Gets the start position of the range.
        /// </summary>
        public int Start
        {
            get 
            {
                if (this._length < 0)
                    return this._offset + this._length;

                return this._offset;
            }
        }

        #endregion //Start

        #endregion //Public Properties

        #endregion //Properties

        #region Methods

        #region Public Methods

        #region Contains

        /// <summary>
        /// Returns whether a text range is contained in the current text range.
        /// </summary>
        /// <param name="span">The range to check.</param>
        /// <returns>True if this object contains the text range; otherwise, false.</returns>
        public bool Contains(TextSpan span)
        {
            // Compares the bounds given by Start and End, so negative-length spans are covered. A
            // span with identical bounds counts as contained.
            return span.Start >= Start && span.End <= End;
        }
    
        /// <summary>
        /// Returns whether a text position is contained in the current text range.
        /// </summary>
        /// <param name="offset">The position.</param>
        /// <returns>True if this object contains the text position; otherwise, False.</returns>
        public bool Contains(int offset)
        {
            // Half-open: Start is inside and End is not, so an empty span contains no position.
            return offset >= this.Start && offset < this.End;
        }
        #endregion //Contains
    
        #region Intersection

        /// <summary>
        /// Returns the intersection of two text ranges.
        /// </summary>
        /// <param name="span">The text range to intersect with this object.</param>
        /// <returns>The intersection of the two ranges.</returns>
        public TextSpan? Intersection(TextSpan span)
        {
            // Touching ranges yield an empty span rather than null, e.g. (0, 5) and (5, 3) give
            // (5, 0). Null comes back only when a gap separates them.
            int start = Math.Max(this.Start, span.Start);
            int end = Math.Min(this.End, span.End);
            if (start > end)
            {
                return null;
            }
            return new TextSpan(start, end - start);
        }
        #endregion //Intersection

        #region IntersectsWith

        /// <summary>
        /// Returns whether the range inersects with the specified range.
        /// </summary>
        /// <param name="span">The range to check.</param>
        /// <returns>True if the ranges intersect.</returns>
        public bool IntersectsWith(TextSpan span)
        {
            int start = Math.Max(this.Start, span.Start);
            int end = Math.Min(this.End, span.End);
            // True even for ranges that only touch, e.g. (0, 5) and (5, 3). OverlapsWith requires
            // shared characters.
            return start <= end;
        }
        #endregion //IntersectsWith

        #region Overlap

        /// <summary>
        /// Returns the maximum span that lies entirely within this range and the specified range.
        /// </summary>
        /// <param name="span">The range to overlap.</param>
        /// <returns>The maximum span within both the current range and the specified range.</returns>
        public TextSpan? Overlap(TextSpan span)
        {
            int start = Math.Max(this.Start, span.Start);
            int end = Math.Min(this.End, span.End);
            // Unlike Intersection, touching ranges give null here, so any result has a positive
            // length.
            if (start >= end)
            {
                return null;
            }
            return new TextSpan(start, end - start);
        }

        #endregion //Overlap

        #region OverlapsWith

        /// <summary>
        /// Returns whether the range overlaps with the specified range.
        /// </summary>
        /// <param name="span">The range to check.</param>
        /// <returns>True if the two ranges overlap.</returns>
        public bool OverlapsWith(TextSpan span)
        {
            int start = Math.Max(this.Start, span.Start);
            int end = Math.Min(this.End, span.End);
            // Requires at least one shared character; touching ranges do not overlap.
            return start < end;
        }
        #endregion  //OverlapsWith
        #endregion //Public Methods
        #endregion //Methods

        #region IComparable<TextSpan> Members

        /// <summary>
        /// Orders by raw offset, then by length with the shorter first, e.g. (4, 2) before (4, 5)
        /// before (6, 1). Negative lengths are compared as stored.
        /// </summary>
        int IComparable<TextSpan>.CompareTo(TextSpan other)
        {
            if( _offset < other._offset )
                return -1;
            if( _offset > other._offset )
                return 1;
            if( _length < other._length )
                return -1;
            if( _length > other._length )
                return 1;

            return 0;
        }

        #endregion
        #region Base class overrides

        /// <summary>
        /// Returns the text representation of the span.
        /// </summary>
        public override string ToString()
        {
            return string.Format("TextSpan Offset = {0}; Length = {1}; Start = {2}, End = {3}", Offset, Length, Start, End);
        }

        /// <summary>
        /// Returns the hash code for the instance.
        /// </summary>
        /// <returns>32-bit signed integer hash code</returns>
        public override int GetHashCode()
        {
            // Equal spans always share a hash. Swapped offset and length, e.g. (2, 7) and (7, 2),
            // collide.
            return _length.GetHashCode() ^ _offset.GetHashCode();
        }

        /// <summary>
        /// Returns whether the specified object is an instance of <see cref="TextSpan"/> and whether 
        /// the current instance is equivalent to the <see cref="TextSpan"/>.
        /// </summary>
        /// <param name="obj">Object to test</param>
        /// <returns>True if the object is a <see cref="TextSpan"/> and the current instance and passed in
        /// object are equivalent.</returns>
        public override bool Equals(object obj)
        {
            return (obj is TextSpan)
                && (this == (TextSpan)obj);
        }

        internal static TextSpan Empty = new TextSpan(0, 0);
        
        /// <summary>
        /// Text range that begins at 0 and extends to the maximum length.
        /// </summary>
        public static readonly TextSpan All = new TextSpan(0, int.MaxValue);

        /// <summary>
        /// Returns whether two instances of the <see cref="TextSpan"/> are equal.
        /// </summary>
        /// <param name="span1">First span.</param>
        /// <param name="span2">Second span.</param>
        public static bool operator ==(TextSpan span1, TextSpan span2)
        {
            return span1._offset == span2._offset
                && span1._length == span2._length;
        }

        /// <summary>
        /// Returns whether two instances of the <see cref="TextSpan"/> are not equal.
        /// </summary>
        /// <param name="span1">First span.</param>
        /// <param name="span2">Second span.</param>
        public static bool operator !=(TextSpan span1, TextSpan span2)
        {
            return ! (span1 == span2);
        }

        /// <summary>
        /// Returns whether a text span sorts after another text span.
        /// </summary>
        /// <param name="span">The span to compare.</param>
        /// <param name="other">The span to compare with.</param>
        /// <returns>True if the span sorts after the other span; otherwise, False.</returns>
        public static bool operator >(TextSpan span, TextSpan other)
        {
            // The relational operators follow CompareTo, so they order by offset, then length, not
            // by containment.
            return ((IComparable<TextSpan>)span).CompareTo(other) > 0;
        }

        /// <summary>
        /// Returns whether a text span sorts before another text span.
        /// </summary>
        /// <param name="span">The span to compare.</param>
        /// <param name="other">The span to compare with.</param>
        /// <returns>True if the span sorts before the other span; otherwise, False.</returns>
        public static bool operator <(TextSpan span, TextSpan other)
        {
            return ((IComparable<TextSpan>)span).CompareTo(other) < 0;
        }

        #endregion //Base class overrides

        #region Explicit Interface Implementation

        bool IEquatable<TextSpan>.Equals(TextSpan other)
        {
            return this == other;
        }
        #endregion //Explicit Interface Implementation
    }

}
