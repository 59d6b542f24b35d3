using System;
using System.Windows;
using Synetors.Shared;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Represents a single cell in the <see cref="XamSpreadsheet"/> control.
	/// </summary>
	/// <seealso cref="XamSpreadsheet"/>
	/// <seealso cref="SpreadsheetCellRange"/>
	[Serializable()]
	public struct SpreadsheetCell : IEquatable<SpreadsheetCell>
	{
		#region Member Variables

		private int _column;
		private int _row;

		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="SpreadsheetCell"/> structure.
		/// </summary>
		/// <param name="row">The zero-based row index of the cell.</param>
		/// <param name="column">The zero-based column index of the cell.</param>
		public SpreadsheetCell( int row, int column )
		{
			// Negative indexes throw ArgumentException naming the parameter. The default struct
			// value skips this check and is row 0, column 0.
			VerifyIndex( row, "row" );
			VerifyIndex( column, "column" );

			_row = row;
			_column = column;
		} 
		#endregion // Constructor

		#region Methods

			#region Public Methods

			#region Equals
		/// <summary>
		/// Returns a value indicating if the instance is equal to the specified object.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>True if the two objects are equal; otherwise, false.</returns>
		public override bool Equals( object obj )
		{			
			// A null or a non-cell object is never equal.
			return obj is SpreadsheetCell && this.Equals( (SpreadsheetCell)obj );
		}	

		/// <summary>
		/// Returns a value indicating if the instance is equal to the specified <see cref="SpreadsheetCell"/>.
		/// </summary>
		/// <param name="other">The cell to compare to.</param>
		/// <returns>True if the two cells are equal; otherwise, false.</returns>
		public bool Equals( SpreadsheetCell other )
		{
			return other._row == _row && other._column == _column;
		}
			#endregion // Equals

			#region GetHashCode
		/// <summary>
		/// Returns a hash code for the instance.
		/// </summary>
		/// <returns>A 32-bit signed integer containing the hash code value of the instance.</returns>
		public override int GetHashCode()
		{
			// The column is shifted by 8 so that swapped coordinates usually hash apart: (1,2)
			// gives 513 and (2,1) gives 258. Collisions are still possible, for example (256,0)
			// and (0,1) both give 256.
			return _row ^ ( _column << 8 );
		}

			#endregion // GetHashCode

			#region ToString
		/// <summary>
		/// Returns a string representation of the current <see cref="SpreadsheetCell"/>.
		/// </summary>
		/// <returns>A string representation of the current <see cref="SpreadsheetCell"/>.</returns>
		public override string ToString()
		{
			// Produces a relative A1 reference in Excel 2007 format, for example row 0, column 0
			// gives A1.
			return Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString(_row, _column, Documents.Excel.WorkbookFormat.Excel2007, true, true, -1, -1, false, Documents.Excel.CellReferenceMode.A1);
		}
			#endregion // ToString

			#endregion // Public Methods

			#region Private Methods
		private static void VerifyIndex( int index, string name )
		{
			if ( index < 0 )
				throw new ArgumentException( "Row and column must be 0 or greater.", name );
		} 
			#endregion // Private Methods

		#endregion // Methods

		#region Operators
		/// <summary>
		/// Returns a value indicating if the two <see cref="SpreadsheetCell"/> structures are equal.
		/// </summary>
		/// <param name="d1">The first <see cref="SpreadsheetCell"/> to compare.</param>
		/// <param name="d2">The second <see cref="SpreadsheetCell"/> to compare.</param>
		/// <returns>True if the instances are equal; otherwise, false.</returns>
		public static bool operator ==( SpreadsheetCell d1, SpreadsheetCell d2 )
		{
			return d1.Equals( d2 );
		}

		/// <summary>
		/// Returns a value indicating if the two <see cref="SpreadsheetCell"/> are not equal.
		/// </summary>
		/// <param name="d1">The first <see cref="SpreadsheetCell"/> to compare.</param>
		/// <param name="d2">The second <see cref="SpreadsheetCell"/> to compare.</param>
		/// <returns>False if the instances are equal; otherwise, true.</returns>
		public static bool operator !=( SpreadsheetCell d1, SpreadsheetCell d2 ) 
		{ 
			return !( d1 == d2 ); 
		}
		#endregion // Operators

		#region Properties

		#region Public Properties

		#region Row
        /// <summary>
        /// Gets the zero-based row index of the cell.
        /// </summary>
		public int Row
		{
			get { return _row; }
		}
		#endregion // Row 

		#region Column
        /// <summary>
        /// Gets the zero-based column index of the cell.
        /// </summary>
		public int Column
		{
			get { return _column; }
		}
		#endregion // Column 

		#endregion // Public Properties

		#endregion // Properties
	}
}
