/*
 * Stores a fixed-size grid of reference-type elements in a jagged array that is allocated lazily.
 * The outer array is created on the first non-null write, and each row array on the first non-null
 * write into that row. Reads from unallocated storage return null, so an empty cell and a cell set
 * to null look the same. Initialize resets the dimensions, and HasData and HasRow report what the
 * storage actually holds.
 */
using System;

namespace Synetors.Collections
{
	#region MDList Class

	/// <summary>
	/// Pseudo multi-dimensional list of elements with fixed row and column counts.
	/// </summary>
	/// <typeparam name="T">The element type.</typeparam>
	internal class MDList<T> where T : class
	{
		#region Member Variables

		private int				_columnCount;
		private int				_rowCount;
		/// <summary>
		/// Stays null until needed, and once created its length is at least _rowCount; each row
		/// array, once made, has _columnCount elements.
		/// </summary>
		private T[][]			_items;

		#endregion Member Variables

		#region Constructors

		internal MDList( int rows, int columns )
		{
			this.Initialize( rows, columns );
		}

		#endregion // Constructors

		#region Properties

		#region ColumnCount

		/// <summary>
		/// Returns the number of columns.
		/// </summary>
		public int ColumnCount
		{
			get { return _columnCount; }
		}

		#endregion ColumnCount

		#region HasData

		public bool HasData
		{
			get
			{
				if ( null != _items )
				{
					// A row array whose elements were all set back to null still counts as no data
					// here, although HasRow reports that row as present.
					for ( int i = 0; i < _items.Length; i++ )
					{
						T[] row = _items[i];

						if ( null != row )
						{
							for ( int j = 0; j < row.Length; j++ )
							{
								if ( null != row[j] )
									return true;
							}
						}
					}
				}

				return false;
			}
		}

		#endregion //HasData

		#region RowCount

		/// <summary>
		/// Returns the number of rows.
		/// </summary>
		public int RowCount
		{
			get { return _rowCount; }
		}

		#endregion RowCount

		#region this[int, int]

		/// <summary>
		/// Returns the element at the specified row and column.
		/// </summary>
		/// <param name="row">The row coordinate</param>
		/// <param name="column">The column coordinate</param>
		public T this[int row, int column]
		{
			get
			{
				// Bounds are checked against the logical counts, not the array lengths, which can
				// be larger after Initialize shrinks the grid.
				if ( row < 0 || 
					row >= _rowCount ||
					column < 0 ||
					column >= _columnCount) 
					throw new ArgumentOutOfRangeException( );

				if ( null == _items )
					return null;

				T[] rowItem = _items[ row ];

				return null == rowItem ? null : rowItem[ column ];
			}
			set
			{
				if ( row < 0 || 
					row >= _rowCount ||
					column < 0 ||
					column >= _columnCount) 
					throw new ArgumentOutOfRangeException( );

				if ( null == _items )
				{
					// Storing null where nothing is allocated does nothing, so clearing a cell
					// never allocates.
					if ( null == value )
						return;

					_items = new T[ _rowCount ][];
				}

				T [] rowItem = _items[ row ];

				if ( null == rowItem )
				{
					if ( null == value )
						return;

					_items[ row ] = rowItem = new T[ _columnCount ];
				}


				rowItem[ column ] = value;
			}
		}

		#endregion //this[int, int]

		#endregion Properties

		#region Methods

		#region HasRow

		public bool HasRow( int row )
		{
			if ( row < 0 || row >= _rowCount )
				throw new ArgumentOutOfRangeException( );

			return null != _items && null != _items[ row ];
		}
		#endregion //HasRow

		#region Initialize

		/// <summary>
		/// Initializes this collection
		/// </summary>
		public void Initialize( int rows, int columns )
		{
			if ( rows < 0 || columns < 0 )
				throw new ArgumentOutOfRangeException( );

			if ( null != _items )
			{
				// When the grid shrinks or keeps its size, the outer array is kept and its old
				// _rowCount entries are cleared, which drops every row array; going from 10 rows
				// to 4 keeps the length-10 array. When it grows past that length, the array is
				// discarded and the indexer reallocates it.
				if ( rows > _items.Length )
					_items = null;
				else
					Array.Clear( _items, 0, _rowCount );
			}

			_rowCount = rows;
			_columnCount = columns;
		}

		#endregion //Initialize

		#endregion //Methods
	}

	#endregion // MDList Class
}
