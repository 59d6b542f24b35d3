using Synetors.SyntaxParsing;
using System;
using System.Linq;

namespace Synetors.Documents
{
    /// <summary>
    /// Read-only structure that represents a position relative to a <see cref="TextDocumentSnapshot"/>.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// You can use this class to determine a position, translate a position between 
    /// snapshots, etc. Since you cannot modify a <see cref="TextDocumentSnapshot"/> 
    /// directly it is a lightweight read-only structure.
    /// </para>
    /// </remarks>
    public struct SnapshotPoint : IEquatable<SnapshotPoint>, IComparable<SnapshotPoint>
    {
        #region Private Members
        private int _position;
        private TextDocumentSnapshot _snapshot;
        #endregion

        #region Constructor
        /// <summary>
        /// SnapshotPoint constructor
        /// </summary>
        /// <param name="snapshot">The snapshot associated with this instance (cannot be <b>null</b>)</param>
        /// <param name="position">The position [zero-based offset] in the snapshot's text buffer</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="snapshot"/> is <b>null</b>
        /// </exception>
        public SnapshotPoint(TextDocumentSnapshot snapshot, int position)
        {
            // The snapshot must not be null. The position is not range-checked, so Add can produce
            // points outside the text.
            if (snapshot == null)
                throw new ArgumentNullException("snapshot");

            _snapshot = snapshot;
            _position = position;
        }
        #endregion //Constructor

        #region Base class overrides

        #region GetHashCode
        /// <summary>
        /// Overridden. Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// Hash code for this object.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only the position. Points from different snapshots can share a hash
            // code but are not equal.
            return _position.GetHashCode();
        }
        #endregion //GetHashCode

        #region Equals
        /// <summary>
        /// Returns true if obj is a SnapshotPoint that has the same Snapshot and Position properties as this instance.
        /// </summary>
        /// <param name="obj">The instance to compare to this SnapshotPoint</param>
        /// <returns>
        /// <b>true</b> if the two objects are equal; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return obj is SnapshotPoint && this == (SnapshotPoint)obj;
        }
        #endregion //Equals

        #endregion //Base class overrides

        #region Operators

        #region Implicit Conversion
        /// <summary>
        /// Element access operator. Equivalent to <see cref="SnapshotPoint.Position"/>.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property allows code implicitly convert a SnapshotPoint into an integer.
        /// </para>
        /// </remarks>
        /// <param name="point">The SnapshotPoint being accessed.</param>
        /// <returns>The Position of this SnapshotPoint.</returns>
        public static implicit operator int(SnapshotPoint point)
        {
            return point._position;
        }
        #endregion //Implicit Conversion

        #region operator +
        /// <summary>
        /// Overridden. Binary-add operator (equivalent to <see cref="SnapshotPoint.Add(int)"/>)
        /// </summary>
        /// <param name="point">Point to translate</param>
        /// <param name="offset">Translation amount (can be negative)</param>
        /// <returns>
        /// A new SnapshotPoint translated from <paramref name="point"/> by <paramref name="offset"/>
        /// </returns>
        public static SnapshotPoint operator +(SnapshotPoint point, int offset)
        {
            return point.Add(offset);
        }
        #endregion //operator +

        #region operator -

        #region int operator -
        /// <summary>
        /// Overridden. Binary-subtract operator with SnapshotPoint result (equivalent to <see cref="SnapshotPoint.Subtract(int)"/>)
        /// </summary>
        /// <param name="point">Point to translate</param>
        /// <param name="offset">Translation amount (to negate)</param>
        /// <returns>
        /// A new SnapshotPoint translated from <paramref name="point"/> by <paramref name="offset"/> times -1
        /// </returns>
        public static SnapshotPoint operator -(SnapshotPoint point, int offset)
        {
            return point.Add(-offset);
        }
        #endregion //int operator -

        #region SnapshotPoint operator -
        /// <summary>
        /// Overridden. Binary-subtract operator with integer result (equivalent to <see cref="SnapshotPoint.Difference"/>).
        /// </summary>
        /// <param name="point">Point to translate</param>
        /// <param name="other">Point to translate to for difference</param>
        /// <returns>
        /// The number of positions difference as defined by <see cref="SnapshotPoint.Difference"/>
        /// </returns>
        public static int operator -(SnapshotPoint point, SnapshotPoint other)
        {
            // Differences are only meaningful inside one snapshot. Points from different versions
            // must first be mapped with TranslateTo.
            if (point._snapshot != other._snapshot)
                throw new ArgumentException(TextDocumentUtilities.GetString("SnapshotsDontMatch"));
            return point._position - other._position;
        }
        #endregion //SnapshotPoint operator -

        #endregion //operator -

        #region operator >

        /// <summary>
        /// Returns a value indicating whether the <see cref="SnapshotPoint.Position"/> of the specified <see cref="SnapshotPoint"/> is greater than (occurs after) the <b>Position</b> of another <see cref="SnapshotPoint"/>.
        /// </summary>
        public static bool operator >(SnapshotPoint point, SnapshotPoint other)
        {
            return ((IComparable<SnapshotPoint>)point).CompareTo(other) > 0;
        }

        #endregion //operator >

        #region operator <

        /// <summary>
        /// Returns a value indicating whether the <see cref="SnapshotPoint.Position"/> of the specified <see cref="SnapshotPoint"/> is less than (occurs before) the <b>Position</b> of another <see cref="SnapshotPoint"/>.
        /// </summary>
        public static bool operator <(SnapshotPoint point, SnapshotPoint other)
        {
            return ((IComparable<SnapshotPoint>)point).CompareTo(other) < 0;
        }

        #endregion //operator <        
        
        #region operator ==
        /// <summary>
        /// Returns a value indicating whether two <see cref="SnapshotPoint"/>
        /// instances have the same the <see cref="SnapshotPoint.Position"/>
        /// and <see cref="SnapshotPoint.Snapshot"/> properties.
        /// </summary>
        public static bool operator ==(SnapshotPoint point1, SnapshotPoint point2)
        {
            return point1._position == point2._position &&
                   point1._snapshot == point2._snapshot;
        }
        #endregion //operator ==

        #region operator !=
        /// <summary>
        /// Returns a value indicating whether two <see cref="SnapshotPoint"/>
        /// instances have different <see cref="SnapshotPoint.Position"/>
        /// or <see cref="SnapshotPoint.Snapshot"/> properties.
        /// </summary>
        public static bool operator !=(SnapshotPoint point1, SnapshotPoint point2)
        {
            return !(point1 == point2);
        }
        #endregion //operator !=

        #endregion //Operators

        #region ToString
        /// <summary>
        /// Returns a string represention of this object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("SnapshotPoint Position = {0}", _position);
        }
        #endregion //ToString

        #region Position
        /// <summary>
        /// Returns the zero-based offset into <see cref="SnapshotPoint.Snapshot"/>'s <see cref="TextDocumentSnapshot.Text"/>.
        /// </summary>
        public int Position { get { return _position; } }
        #endregion //Position

        #region Snapshot
        /// <summary>
        /// Returns the snapshot associated with this instance.
        /// </summary>
        public TextDocumentSnapshot Snapshot { get { return _snapshot; } }
        #endregion //Snapshot

        #region Methods

        #region Add

        /// <summary>
        /// Creates a new <see cref="SnapshotPoint"/> translated from the existing instance
        /// by the specified amount.
        /// </summary>
        /// <param name="offset">Translation amount (can be negative)</param>
        /// <returns>
        /// A new <see cref="SnapshotPoint"/> translated by the specified amount.
        /// </returns>
        public SnapshotPoint Add(int offset)
        {
            return new SnapshotPoint(_snapshot, _position + offset);
        }
        #endregion //Add

        #region Difference
        /// <summary>
        /// Returns the number of positions by which this instance
        /// trails or precedes the specified <see cref="SnapshotPoint"/>.
        /// </summary>
        /// <param name="other"><see cref="SnapshotPoint"/> to translate to for difference</param>
        /// <returns>
        /// The number of positions difference. A negative value indicates the specified point
        /// precedes this <see cref="SnapshotPoint"/>.
        /// </returns>
        public int Difference(SnapshotPoint other)
        {
            // This is other minus this: for this at 5 and other at 9 it returns 4, and for this at
            // 9 and other at 5 it returns -4.
            return other - this;
        } 
        #endregion //Difference

        #region FromTextLocation

        /// <summary>
        /// Creates a SnapshotPoint at the <see cref="TextLocation"/> specified.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The <paramref name="associatedSnapshot"/> may not be the current snapshot
        /// in which case the offset of the point in the returned object will match 
        /// the first snapshot where the text location would be valid (assuming the
        /// line and column are in range).
        /// </para>
        /// </remarks>
        /// <param name="textLocation">The text location</param>
        /// <param name="associatedSnapshot">The snapshot to associate with the point. This may not be null.</param>
        /// <returns>A SnapshotPoint at the <see cref="TextLocation"/> specified.</returns>
        public static SnapshotPoint FromTextLocation(Synetors.SyntaxParsing.TextLocation textLocation, TextDocumentSnapshot associatedSnapshot)
        {
            // Throws ArgumentException (not ArgumentNullException) when no snapshot is given.
            if (associatedSnapshot == null)
                throw new ArgumentException();

            return new SnapshotPoint(associatedSnapshot, associatedSnapshot.OffsetFromLocation(textLocation));
        }
        #endregion //FromTextLocation

        #region GetChar

        /// <summary>
        /// Returns the character at the data location indicated by this SnapshotPoint.
        /// </summary>
        public char GetChar()
        {
            return _snapshot[_position];
        }
        #endregion //GetChar

        #region GetContainingLine

        /// <summary>
        /// Returns the snapshot line the containing this point.
        /// </summary>
        public SnapshotLineInfo GetContainingLine()
        {
            return _snapshot.LineFromOffset(_position);
        }
        #endregion //GetContainingLine

        #region GetTextLocation
        /// <summary>
        /// Converts the offset to a <see cref="TextLocation"/>.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Normally you will use this method to convert a location into something 
        /// meaningful to the end user.
        /// </para>
        /// </remarks>
        public Synetors.SyntaxParsing.TextLocation GetTextLocation()
        {
            return this.Snapshot.LocationFromOffset(this.Position);
        }
        #endregion //GetTextLocation

        #region Subtract
        /// <summary>
        /// Creates a new <see cref="SnapshotPoint"/> translated backwards
        /// by the specified amount.
        /// </summary>
        /// <param name="offset">Amount to subtract from position.</param>
        /// <returns>
        /// A new <see cref="SnapshotPoint"/> translated backwards by the specified amount.
        /// </returns>
        public SnapshotPoint Subtract(int offset)
        {
            return Add(-offset);
        }
        #endregion //Subtract

        #region TranslateTo

        /// <summary>
        /// Maps a point from an older version of a snapshot to a newer one or vice versa.
        /// </summary>
        /// <param name="target">
        /// A newer or older <see cref="TextDocumentSnapshot"/> to which to translate the
        /// point.
        /// </param>
        /// <param name="mode">
        /// Controls whether the mapped point belongs to the positive or negative gap.
        /// </param>
        /// <exception cref="ArgumentException">
        /// Thrown if <paramref name="target"/> is not this point's snapshot or a newer or older version.
        /// </exception>
        /// <returns>
        /// A new <see cref="SnapshotPoint"/> equivalent to this one but in the newer or older <paramref name="target"/>
        /// </returns>
        public SnapshotPoint TranslateTo(TextDocumentSnapshot target, PointTrackingMode mode)
        {
            // The direction decides whether each change's new span or old span describes where the
            // point currently sits.
            bool translateToOlder = target.IsPredecessor(this._snapshot);

            int retVal = _position;

            // Total shift applied to the point by earlier changes in this walk, used to relate a
            // change's old offsets to the moved point.
            int runningOffset = 0;

            foreach (var version in TextDocumentUtilities.EnumerateTextChanges(_snapshot, target))
            {
                TextSpan oldTextSpan = version.OldSpan;
                TextSpan newTextSpan = version.NewSpan;

                // A change whose old and new spans are the same only moves points strictly inside
                // it. At the edge it keeps, Start for Negative and End for Positive, the point
                // stays put.
                if (oldTextSpan == newTextSpan)
                {
                    if (retVal < oldTextSpan.Start || retVal > oldTextSpan.End)
                        continue;

                    if (mode == PointTrackingMode.Negative)
                    {
                        if (retVal == oldTextSpan.Start)
                            continue;
                    }
                    // Otherwise, positively tracking point doesn't move at edge of constant span.
                    else if (retVal == oldTextSpan.End)
                        continue;
                }

                int priorPos = retVal;
                int priorOffset = 0;

                if (translateToOlder)
                {
                    // when multiple text changes are involved, there could be 
                    // intermediate steps were text came in from nothing and
                    // was replaced for the original position causing the
                    // connection to no offset to be lost so we lookback to the prior
                    // offset
                    int offset;
                    // A point inside or at the end of the inserted text is first pulled back to
                    // where that text starts.
                    if (newTextSpan.Length > 0)
                    {
                        offset = newTextSpan.Offset;
                        if (newTextSpan.Contains(retVal) || newTextSpan.End == retVal)
                            retVal = offset;
                    }
                    else
                    {
                        offset = oldTextSpan.Offset;
                        // With nothing inserted, the change's old offset is shifted by the
                        // movement already applied.
                        priorOffset = runningOffset;
                    }

                    if (retVal < offset + priorOffset)
                        continue;
                    if (retVal == offset + priorOffset)
                    {
                        // A point exactly at the change: Positive moves it past the old text and
                        // Negative leaves it at the start.
                        if (mode == PointTrackingMode.Positive)
                            retVal = offset + priorOffset + oldTextSpan.Length;
                        // else, use start of new text (no change; we're already there)
                    }
                    else
                    {
                        // A point after the change moves back by the length delta and is clamped
                        // to the old text. For example, if 3 characters were inserted and the
                        // point is at 10, it moves to 7.
                        retVal -= version.LengthDelta;
                        retVal = Math.Min(retVal, version.OldLength);
                        retVal = Math.Max(retVal, 0);
                    }
                }
                else
                {
                    // when multiple text changes are involved, there could be 
                    // intermediate steps were text came in from nothing and
                    // was replaced for the original position causing the
                    // connection to no offset to be lost so we lookback to the prior
                    // offset
                    int offset;
                    if (oldTextSpan.Length > 0)
                    {
                        offset = oldTextSpan.Offset;
                        priorOffset = runningOffset;
                        // A point inside or at the end of the replaced old text collapses to the
                        // change's start before the edge rule is applied.
                        if (oldTextSpan.Contains(retVal - priorOffset) || oldTextSpan.End == retVal - priorOffset)
                            retVal = offset + priorOffset;
                    }
                    else
                        offset = newTextSpan.Offset;

                    if (retVal < offset + priorOffset)
                        continue;
                    if (retVal == offset + priorOffset)
                    {
                        if (mode == PointTrackingMode.Positive)
                            retVal = offset + priorOffset + newTextSpan.Length;
                        // else, use start of new text (no change; we're already there)
                    }
                    else
                    {
                        // A point after the change moves forward by the delta and is clamped to
                        // the new length. For example, if 2 characters were deleted and the point
                        // is at 10, it moves to 8.
                        retVal += version.LengthDelta;
                        retVal = Math.Min(retVal, version.NewLength);
                        retVal = Math.Max(retVal, 0);
                    }
                }

                // Records how far this change moved the point, for the priorOffset lookback in
                // later changes.
                runningOffset += (retVal - priorPos);
            }

            return new SnapshotPoint(target, retVal);
        }
        #endregion //TranslateTo

        #endregion //Methods

        #region IEquatable<SnapshotPoint> Members

        bool IEquatable<SnapshotPoint>.Equals(SnapshotPoint other)
        {
            return this == other;
        }

        #endregion // IEquatable<SnapshotPoint> Members

        #region IComparable<SnapshotPoint> Members

        int IComparable<SnapshotPoint>.CompareTo(SnapshotPoint other)
        {
            // The operators < and > throw for points of different snapshots, in the same way as
            // subtraction.
            if (_snapshot != other._snapshot)
                throw new ArgumentException(TextDocumentUtilities.GetString("SnapshotsDontMatch"));
            return _position.CompareTo(other._position);
        }

        #endregion // IComparable<SnapshotPoint> Members
    }
}
