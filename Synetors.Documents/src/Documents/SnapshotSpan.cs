using Synetors.SyntaxParsing;
using System;

namespace Synetors.Documents
{
    /// <summary>
    /// Read-only structure that represents a range of text in a <see cref="TextDocumentSnapshot"/>.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Since this is a snapshot a <b>SnapshotSpan</b> cannot modify the underlying text buffer.
    /// </para>
    /// </remarks>
    public struct SnapshotSpan : IEquatable<SnapshotSpan>
    {
        #region Private Members

        private TextSpan _span;
        private TextDocumentSnapshot _snapshot;
        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// SnapshotSpan constructor
        /// </summary>
        /// <param name="snapshot">The <see cref="TextDocumentSnapshot"/> containing this instance</param>
        /// <param name="offset">The offset into the snapshot where this instance starts</param>
        /// <param name="length">The total length of the text in this instance</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="snapshot" /> is <b>null</b>.
        /// </exception>
        public SnapshotSpan(TextDocumentSnapshot snapshot, int offset, int length) :
            this(snapshot, new TextSpan(offset, length))
        {
        }

        /// <summary>
        /// SnapshotSpan constructor
        /// </summary>
        /// <param name="snapshot">The <see cref="TextDocumentSnapshot"/> containing this instance</param>
        /// <param name="span">The TextSpan represented by this instance</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="snapshot"/> is <b>null</b>.
        /// </exception>
        public SnapshotSpan(TextDocumentSnapshot snapshot, TextSpan span)
        {
            if (snapshot == null)
                throw new ArgumentNullException("snapshot");

            _snapshot = snapshot;
            _span = span;
        }

        #endregion //Constructor

        #region Base class overrides

        #region GetHashCode
        /// <summary>
        /// Overridden. Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only the span. Equality also compares the snapshot.
            return _span.GetHashCode();
        }
        #endregion //GetHashCode

        #region Equals
        /// <summary>
        /// Returns true if obj is a SnapshotSpan that has the same Snapshot and TextSpan properties as this instance.
        /// </summary>
        /// <param name="obj">The instance to compare to this instance.</param>
        /// <returns><b>true</b> if the objects are equal; otherwise, <b>false</b>.</returns>
        public override bool Equals(object obj)
        {
            return obj is SnapshotSpan && this == (SnapshotSpan)obj;
        }
        #endregion //Equals

        #endregion //Base class overrides

        #region Operators

        #region TextSpan operator
        /// <summary>
        /// Element access operator. Equivalent to <see cref="SnapshotSpan.TextSpan"/>.
        /// </summary>
        /// <param name="span">The SnapshotSpan being accessed.</param>
        /// <returns>The TextSpan of this SnapshotSpan.</returns>
        public static implicit operator TextSpan(SnapshotSpan span)
        {
            return span._span;
        }
        #endregion //TextSpan operator

        #region operator ==
        /// <summary>
        /// Returns a value indicating whether two <see cref="SnapshotSpan"/> instances
        /// have the same <see cref="SnapshotSpan.Snapshot"/> and <see cref="SnapshotSpan.TextSpan"/>
        /// values.
        /// </summary>
        public static bool operator ==(SnapshotSpan span1, SnapshotSpan span2)
        {
            return span1._span == span2._span && span1._snapshot == span2._snapshot;
        }
        #endregion //operator ==

        #region operator !=
        /// <summary>
        /// Returns a value indicating whether two <see cref="SnapshotSpan"/> instances
        /// have different <see cref="SnapshotSpan.Snapshot"/> or <see cref="SnapshotSpan.TextSpan"/>
        /// values.
        /// </summary>
        public static bool operator !=(SnapshotSpan span1, SnapshotSpan span2)
        {
            return !(span1 == span2);
        }
        #endregion //operator !=

        #endregion //Operators

        #region ToString
        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("SnapshotSpan Offset = {0}; Length = {1}; Text = {2}", this.Offset, this.Length, this.GetText());
        }
        #endregion //ToString

        #region Properties

        #region End
        /// <summary>
        /// Returns the <see cref="SnapshotPoint"/> for the end of the span.
        /// </summary>
        public SnapshotPoint End { get { return new SnapshotPoint(_snapshot, _span.End); } }
        #endregion //End

        #region EndLocation
        /// <summary>
        /// Returns the <see cref="TextLocation"/> for the end of the span.
        /// </summary>
        public Synetors.SyntaxParsing.TextLocation EndLocation { get { return _snapshot.LocationFromOffset((int)this.End); } }
        #endregion //EndLocation

        #region IsEmpty
        /// <summary>
        /// Returns <b>true</b> if the span is empty.
        /// </summary>
        public bool IsEmpty { get { return _span.Length == 0; } }
        #endregion //IsEmpty

        #region Length

        /// <summary>
        /// Returns the length of this span.
        /// </summary>
        public int Length { get { return _span.Length; } }
        #endregion //Length

        #region Offset
        /// <summary>
        /// Returns the offset where this span starts.
        /// </summary>
        public int Offset { get { return _span.Offset; } }
        #endregion //Offset

        #region Start
        /// <summary>
        /// Returns the <see cref="SnapshotPoint"/> for the start of the span.
        /// </summary>
        public SnapshotPoint Start { get { return new SnapshotPoint(_snapshot, _span.Start); } }
        #endregion //Start

        #region StartLocation

        /// <summary>
        /// Returns the <see cref="TextLocation"/> for the start of the span.
        /// </summary>
        public Synetors.SyntaxParsing.TextLocation StartLocation { get { return _snapshot.LocationFromOffset((int)this.Start); } }
        #endregion //StartLocation

        #region Snapshot
        /// <summary>
        /// Returns the snapshot this span is associated with.
        /// </summary>
        public TextDocumentSnapshot Snapshot { get { return _snapshot; } }
        #endregion //Snapshot

        #region TextSpan
        /// <summary>
        /// Returns the text span represented by this SnapshotSpan.
        /// </summary>
        public TextSpan TextSpan { get { return _span; } }
        #endregion //TextSpan

        #endregion //Properties

        #region Methods

        #region GetText
        /// <summary>
        /// Returns the string represented by this instance.
        /// </summary>
        public string GetText()
        {
            return _snapshot.GetText((TextSpan)this);
        }
        #endregion //GetText

        #region Intersection

        /// <summary>
        /// Get the intersection of two spans (must have same snapshot)
        /// </summary>
        public SnapshotSpan? Intersection(SnapshotSpan span)
        {
            ValidateSameSnapshot(span._snapshot);
            return this.Intersection(span._span);
        }

        /// <summary>
        /// Get the intersection of this instance with <see cref="TextSpan"/> 
        /// </summary>
        public SnapshotSpan? Intersection(TextSpan span)
        {
            // A null result from the TextSpan means no intersection, and this method then returns
            // null as well.
            TextSpan? ts = _span.Intersection(span);

            if (ts == null)
                return null;

            return new SnapshotSpan(_snapshot, ts.Value);
        }
        #endregion //Intersection

        #region IntersectsWith

        /// <summary>
        /// Returns true if this SnapshotSpan has a non-zero intersection with the specified instance.
        /// </summary>
        public bool IntersectsWith(SnapshotSpan span)
        {
            ValidateSameSnapshot(span._snapshot);
            return _span.IntersectsWith(span._span);
        }

        /// <summary>
        /// Returns true if this SnapshotSpan has a non-zero intersection with the specified text span.
        /// </summary>
        public bool IntersectsWith(TextSpan span)
        {
            // The TextSpan overloads skip the snapshot check; the caller must give offsets from
            // this span's snapshot.
            return _span.IntersectsWith(span);
        }
        #endregion //IntersectsWith

        #region Overlap

        /// <summary>
        /// Gets the overlap of two spans (must have same snapshot)
        /// </summary>
        public SnapshotSpan? Overlap(SnapshotSpan span)
        {
            ValidateSameSnapshot(span._snapshot);
            return this.Overlap(span._span);
        }

        /// <summary>
        /// Gets the overlap of this instance with <see cref="TextSpan"/>.
        /// </summary>
        public SnapshotSpan? Overlap(TextSpan span)
        {
            TextSpan? ts = _span.Overlap(span);

            if (ts == null)
                return null;

            return new SnapshotSpan(_snapshot, ts.Value);
        }
        #endregion //Overlap

        #region OverlapsWith

        /// <summary>
        /// Returns <b>true</b> if two spans overlap.
        /// </summary>
        /// <param name="span">The span to test.</param>
        public bool OverlapsWith(SnapshotSpan span)
        {
            ValidateSameSnapshot(span._snapshot);
            return _span.OverlapsWith(span._span);
        }


        /// <summary>
        /// Returns <b>true</b> if two object overlap.
        /// </summary>
        /// <param name="span">The span to test.</param>
        public bool OverlapsWith(TextSpan span)
        {
            return _span.OverlapsWith(span);
        }
        #endregion //OverlapsWith

        #region TranslateTo

        /// <summary>
        /// Maps a span from an older snapshot to a newer one, or vice versa.
        /// </summary>
        /// <param name="target">
        /// A newer or older <see cref="TextDocumentSnapshot"/> to which to translate the
        /// span.
        /// </param>
        /// <param name="mode">
        /// Controls whether the mapped span belongs to the positive or negative gap at
        /// empty spans (edges are not empty in a positive or negative sense).
        /// </param>
        /// <exception cref="ArgumentException">
        /// Thrown if <paramref name="target"/> is not this point's snapshot or a newer or older version.
        /// </exception>
        /// <returns>
        /// A new <see cref="SnapshotSpan"/> equivalent to this one but in the newer or older <paramref name="target"/>
        /// </returns>
        public SnapshotSpan TranslateTo(TextDocumentSnapshot target, SpanTrackingMode mode)
        {
            PointTrackingMode startMode;
            PointTrackingMode endMode;
            // Each span mode is built from two point modes. Inclusive grows the span when text is
            // inserted at either edge, and Exclusive keeps such text outside.
            switch (mode)
            {
                case SpanTrackingMode.EdgePositive:
                    startMode = PointTrackingMode.Positive;
                    endMode = PointTrackingMode.Positive;
                    break;

                case SpanTrackingMode.EdgeNegative:
                    startMode = PointTrackingMode.Negative;
                    endMode = PointTrackingMode.Negative;
                    break;

                case SpanTrackingMode.EdgeExclusive:
                    startMode = PointTrackingMode.Positive;
                    endMode = PointTrackingMode.Negative;
                    break;

                case SpanTrackingMode.EdgeInclusive:
                    startMode = PointTrackingMode.Negative;
                    endMode = PointTrackingMode.Positive;
                    break;

                default:
                    System.Diagnostics.Debug.Fail(TextDocumentUtilities.GetString("InvalidEnumValue", "SpanTrackingMode"));
                    throw new ArgumentException(TextDocumentUtilities.GetString("InvalidEnumValue", "SpanTrackingMode"));
            }

            SnapshotPoint priorPoint = this.Start;
            SnapshotPoint newPoint = priorPoint.TranslateTo(target, startMode);
            SnapshotPoint newPointEnd = this.End.TranslateTo(target, endMode);

            // If the translated end falls before the translated start, the length is clamped to 0,
            // giving an empty span at the new start.
            return new SnapshotSpan(target, newPoint.Position, Math.Max(newPointEnd.Position - newPoint.Position, 0));
        }
        #endregion //TranslateTo

        #endregion //Methods

        #region Private methods

        private void ValidateSameSnapshot(TextDocumentSnapshot snapshot)
        {
            if (_snapshot != snapshot)
                throw new ArgumentException(TextDocumentUtilities.GetString("SnapshotsDontMatch"));
        }
        #endregion //Private methods

        #region IEquatable<SnapshotSpan> Members

        bool IEquatable<SnapshotSpan>.Equals(SnapshotSpan other)
        {
            return this == other;
        }

        #endregion // IEquatable<SnapshotSpan> Members
    }
}
