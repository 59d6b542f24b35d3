using System;
using System.Collections.Generic;
using System.Text;
using Synetors.Controls.Primitives;
using Synetors.Shared;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Represents a rectangelar regions of cells in the <see cref="XamSpreadsheet"/> control.
	/// </summary>
    /// <seealso cref="SpreadsheetCellRange"/>
	/// <seealso cref="XamSpreadsheet"/>
    [Serializable()]
	public struct SpreadsheetCellRange : IEquatable<SpreadsheetCellRange>
	{
		#region Member Variables

		/// <summary>
		/// After construction, first is never greater than last on either axis. All four fields are
		/// 0 or greater, except in Empty, where all are -1.
		/// </summary>
		private int _firstColumn;
		private int _lastColumn;
		private int _firstRow;
		private int _lastRow;

		/// <summary>
		/// The hash is computed once in the constructor because the fields never change afterwards.
		/// </summary>
		private int _hashCode;

		#endregion //Member Variables

		#region Static Fields

        /// <summary>
        /// An empty cell range.
        /// </summary>
		public static readonly SpreadsheetCellRange Empty;
		
		static SpreadsheetCellRange()
		{
			// All four values at -1 is the only negative combination the constructor accepts.
			Empty = new SpreadsheetCellRange( -1, -1, -1, -1 );
		}

		#endregion // Static Fields

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		/// <param name="firstRow">The zero-based index of the first row in the range.</param>
		/// <param name="firstColumn">The zero-based index of the first column in the range.</param>
		public SpreadsheetCellRange( int firstRow, int firstColumn )
			: this( firstRow, firstColumn, firstRow, firstColumn ) { } 

		/// <summary>
		/// Initializes a new <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		/// <param name="firstRow">The zero-based index of the first row in the range.</param>
		/// <param name="firstColumn">The zero-based index of the first column in the range.</param>
		/// <param name="lastRow">The zero-based index of the last row in the range.</param>
		/// <param name="lastColumn">The zero-based index of the last column in the range.</param>
		public SpreadsheetCellRange( int firstRow, int firstColumn, int lastRow, int lastColumn )
		{
			// Any other combination containing a negative index throws. For example (-1,-1,-1,0)
			// throws.
			if ( firstRow != -1 || lastRow != -1 || firstColumn != -1 || lastColumn != -1 )
			{
				VerifyIndex( firstRow, "firstRow" );
				VerifyIndex( lastRow, "lastRow" );
				VerifyIndex( firstColumn, "firstColumn" );
				VerifyIndex( lastColumn, "lastColumn" );
			}

			// Corners are normalized, so the arguments may be given in either order: (5,3,2,1)
			// gives rows 2–5 and columns 1–3.
			_firstRow = Math.Min( firstRow, lastRow );
			_lastRow = Math.Max( firstRow, lastRow );
			_firstColumn = Math.Min( firstColumn, lastColumn );
			_lastColumn = Math.Max( firstColumn, lastColumn );
			// Shifts bind tighter than XOR, so each field is shifted before combining. Example:
			// single cell row 1, column 2 gives 1 ^ 32 ^ 2048 ^ 65536 = 67617.
			_hashCode = _firstRow ^ _lastRow << 5 ^ _firstColumn << 10 ^ _lastColumn << 15;
		} 
		#endregion // Constructor

		#region Methods
		/// <summary>
		/// Returns a value indicating if the instance is equal to the specified object.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>True if the two objects are equal; otherwise, false.</returns>
		public override bool Equals( object obj )
		{			
			return obj is SpreadsheetCellRange && this.Equals( (SpreadsheetCellRange)obj );
		}

		/// <summary>
		/// Returns a value indicating if the instance is equal to the specified <see cref="SpreadsheetCellRange"/>.
		/// </summary>
		/// <param name="other">The range to compare to.</param>
		/// <returns>True if the two ranges are equal; otherwise, false.</returns>
		public bool Equals( SpreadsheetCellRange other )
		{
			return other._firstRow == _firstRow && other._lastRow == _lastRow &&
				other._firstColumn == _firstColumn && other._lastColumn == _lastColumn;
		}

        /// <summary>
        /// Returns a hash code for the instance.
        /// </summary>
        /// <returns>A 32-bit signed integer containing the hash code value of the instance.</returns>
        public override int GetHashCode()
		{
			return _hashCode;
		}

        /// <summary>
        /// Returns a string representation of the current <see cref="SpreadsheetCellRange"/>.
        /// </summary>
        /// <returns>A string representation of the current <see cref="SpreadsheetCellRange"/>.</returns>
		public override string ToString()
		{
            return this.ToString(Documents.Excel.CellReferenceMode.A1);
		} 
		#endregion // Methods

		#region Operators
        /// <summary>
        /// Returns a value indicating if the two <see cref="SpreadsheetCellRange"/> structures are equal.
        /// </summary>
        /// <param name="d1">The first <see cref="SpreadsheetCellRange"/> to compare.</param>
        /// <param name="d2">The second <see cref="SpreadsheetCellRange"/> to compare.</param>
        /// <returns>True if the instances are equal; otherwise, false.</returns>
		public static bool operator ==( SpreadsheetCellRange d1, SpreadsheetCellRange d2 )
		{
			return d1.Equals( d2 );
		}

        /// <summary>
        /// Returns a value indicating if the two <see cref="SpreadsheetCellRange"/> are not equal.
        /// </summary>
        /// <param name="d1">The first <see cref="SpreadsheetCellRange"/> to compare.</param>
        /// <param name="d2">The second <see cref="SpreadsheetCellRange"/> to compare.</param>
        /// <returns>False if the instances are equal; otherwise, true.</returns>
		public static bool operator !=( SpreadsheetCellRange d1, SpreadsheetCellRange d2 )
		{
			return !( d1 == d2 );
		}
		#endregion // Operators

		#region Properties
		#region Public
		/// <summary>
		/// Gets the zero-based index of the first column.
		/// </summary>
		public int FirstColumn
		{
			get { return _firstColumn; }
		}

		/// <summary>
		/// Gets the zero-based index of the first row.
		/// </summary>
		public int FirstRow
		{
			get { return _firstRow; }
		}

		#region Height
		/// <summary>
		/// Inclusive count: rows 2–5 give 4. Empty also yields 1, so callers must check IsEmpty
		/// first.
		/// </summary>
		internal int Height
		{
			get { return _lastRow - _firstRow + 1; }
		} 
		#endregion // Height

        /// <summary>
        /// Gets a value indicating whether this cell range represents a single cell.
        /// </summary>
        public bool IsSingleCell
		{
			get { return ( _firstColumn == _lastColumn && _firstRow == _lastRow ); }
		}

        /// <summary>
        /// Gets a value indicating if this instance is empty.
        /// </summary>
		public bool IsEmpty
		{
			get { return this == SpreadsheetCellRange.Empty; }
		} 

        /// <summary>
        /// Gets the zero-based index of the last column.
        /// </summary>
        public int LastColumn
		{
			get { return _lastColumn; }
		}

        /// <summary>
        /// Gets the zero-based index of the last row.
        /// </summary>
        public int LastRow
		{
			get { return _lastRow; }
		}

        #region LowerRight
        /// <summary>
        /// On Empty this throws, because SpreadsheetCell rejects the -1 indexes. The same applies
        /// to UpperLeft.
        /// </summary>
        internal SpreadsheetCell LowerRight
		{
			get { return new SpreadsheetCell( _lastRow, _lastColumn ); }
        } 
        #endregion // LowerRight 		

        #region UpperLeft
        internal SpreadsheetCell UpperLeft
		{
			get { return new SpreadsheetCell( _firstRow, _firstColumn ); }
        } 
        #endregion // UpperLeft 
		
        #region Width
        internal int Width
        {
            get { return _lastColumn - _firstColumn + 1; }
        } 
        #endregion // Width
        #endregion // Public

		#endregion // Properties

		#region Methods
        #region Public
        /// <summary>
        /// Gets a value indicating if this range contains the cell specified by the zero-based row and column index.
        /// </summary>
        /// <param name="row">The zero-based row index of the cell.</param>
        /// <param name="column">The zero-based column index of the cell.</param>
        /// <returns>True if this range contains the specified cell; otherwise, returns false.</returns>
        public bool Contains( int row, int column )
		{
			// Both bounds are inclusive on each axis.
			return column >= _firstColumn && column <= _lastColumn && row >= _firstRow &&
				row <= _lastRow;
		}

        /// <summary>
        /// Gets a value indicating if this range contains the specified <see cref="SpreadsheetCell"/>.
        /// </summary>
        /// <param name="cell">The <see cref="SpreadsheetCell"/> to search for.</param>
        /// <returns>True if this instance contains the specified <see cref="SpreadsheetCell"/>; otherwise, returns false.</returns>
        public bool Contains( SpreadsheetCell cell )
		{
			return Contains( cell.Row, cell.Column );
		}

        /// <summary>
        /// Gets a value indicating if this range contains the specfied <see cref="SpreadsheetCellRange"/>.
        /// </summary>
        /// <param name="range">The <see cref="SpreadsheetCellRange"/> to search for.</param>
        /// <returns>True if this instance contains the specified <see cref="SpreadsheetCellRange"/>; otherwise, returns false.</returns>
        public bool Contains( SpreadsheetCellRange range )
		{
			return range.FirstColumn >= _firstColumn && range.LastColumn <= _lastColumn &&
				range.FirstRow >= _firstRow && range.LastRow <= _lastRow;
		}

		#region Intersect
        /// <summary>
        /// Gets the intersection between this instance and the specified <see cref="SpreadsheetCellRange"/>.
        /// </summary>
        /// <param name="range">The <see cref="SpreadsheetCellRange"/> to intersect with this instance.</param>
        /// <returns>The intersection between this instance and the specified <see cref="SpreadsheetCellRange"/>.</returns>
        public SpreadsheetCellRange Intersect( SpreadsheetCellRange range )
		{
			// Keeps the larger first indexes and the smaller last ones. Example: rows 1–5, columns
			// 1–5 with rows 3–8, columns 0–2 gives rows 3–5, columns 1–2. Disjoint ranges give
			// Empty.
			if ( !IntersectsWith( range ) )
				return SpreadsheetCellRange.Empty;

			return new SpreadsheetCellRange(
				_firstRow < range._firstRow ? range._firstRow : _firstRow,
				_firstColumn < range._firstColumn ? range._firstColumn : _firstColumn,
				_lastRow > range._lastRow ? range._lastRow : _lastRow,
				_lastColumn > range._lastColumn ? range._lastColumn : _lastColumn
				);
		} 
		#endregion // Intersect

        /// <summary>
        /// Gets a value indicating if the region intersects with the specified <see cref="SpreadsheetCellRange"/>.
        /// </summary>
        /// <param name="range">The <see cref="SpreadsheetCellRange"/> to compare with this instance.</param>
        /// <returns>True if this instance intersects with the specified <see cref="SpreadsheetCellRange"/>; otherwise, returns false.</returns>
        public bool IntersectsWith( SpreadsheetCellRange range )
		{
			return range._firstRow <= _lastRow && range._lastRow >= _firstRow &&
				range._firstColumn <= _lastColumn && range._lastColumn >= _firstColumn;
		} 

		#region Union
        /// <summary>
        /// Gets the union of this region with the specified region.
        /// </summary>
        /// <param name="range">The <see cref="SpreadsheetCellRange"/> to perform the union with.</param>
        /// <returns>A <see cref="SpreadsheetCellRange"/> containing the union of the two.</returns>
        public SpreadsheetCellRange Union( SpreadsheetCellRange range )
		{
			// Empty is the identity. The result is the bounding box, not a set union, so A1 with
			// C3 gives A1:C3, which includes cells in neither range.
			if ( this.IsEmpty )
				return range;

			if ( range.IsEmpty )
				return this;

			return new SpreadsheetCellRange(
				_firstRow > range._firstRow ? range._firstRow : _firstRow,
				_firstColumn > range._firstColumn ? range._firstColumn : _firstColumn,
				_lastRow < range._lastRow ? range._lastRow : _lastRow,
				_lastColumn < range._lastColumn ? range._lastColumn : _lastColumn
				);
		} 
        #endregion // Union

        /// <summary>
        /// Gets a string representation of this range.
        /// </summary>
		/// <param name="mode">Indicates the cell reference mode to use.</param>
        /// <returns>A string representation of this range.</returns>
        public string ToString( Documents.Excel.CellReferenceMode mode )
		{
			// References are relative only in A1 mode; any other mode produces absolute
			// references.
			return this.ToString( mode, mode == Documents.Excel.CellReferenceMode.A1 );
		} 
        #endregion // Public

        #region Internal

        #region HasAnyOverlappingRanges
		// Returns true as soon as it finds the first intersection.
		internal static bool HasAnyOverlappingRanges(IList<SpreadsheetCellRange> cellRanges)
		{
			// Pairwise check in O(n²) time. An empty list or a single range returns false.
			int count = cellRanges.Count;
			
			for (int i = 0; i < count; i++)
			{
				SpreadsheetCellRange item = cellRanges[i];

				// Starting j at i+1 checks each pair once and never compares a range with itself.
				for (int j = i + 1; j < count; j++)
				{
					var otherItem = cellRanges[j];
					if (otherItem.IntersectsWith(item))
					{
						return true;
					}
				}
			}

			return false;
		}
        #endregion // HasAnyOverlappingRanges

        #region ToString
        internal string ToString( Documents.Excel.CellReferenceMode mode, bool isRelative )
        {
			string first = Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString( _firstRow, _firstColumn, Documents.Excel.WorkbookFormat.Excel2007, isRelative, isRelative, -1, -1, false, mode );

			if ( this.IsSingleCell )
				return first;

			string last = Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString( _lastRow, _lastColumn, Documents.Excel.WorkbookFormat.Excel2007, isRelative, isRelative, -1, -1, false, mode );

			// A multi-cell range is written as first:last.
			return string.Format( "{0}{1}{2}", first, ':', last );
        }

        internal static string ToString( SpreadsheetCellRange[] ranges, Documents.Excel.CellReferenceMode mode )
        {
			// A null array gives an empty string. An empty array also does, because the loop
			// appends nothing. A single range skips the builder.
			if (ranges == null)
				return string.Empty;

			if (ranges.Length == 1)
				return ranges[0].ToString(mode);

            StringBuilder sb = new StringBuilder();

            foreach ( SpreadsheetCellRange range in ranges )
            {
                // Ranges are joined with a comma and no spaces.
                if ( sb.Length > 0 )
                    sb.Append( ',' );

                sb.Append( range.ToString( mode ) );
            }

            return sb.ToString();
        }
        #endregion // ToString 
        #endregion // Internal
        #region Private

        #region VerifyIndex
        private static void VerifyIndex( int index, string name )
		{
			if ( index < 0 )
				throw new ArgumentException( "Row and column indexes must be 0 or greater.", name );
        } 
        #endregion // VerifyIndex

        #endregion // Private

         #endregion // Methods
	}
}
