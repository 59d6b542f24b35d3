using System;
using System.Collections.Generic;
using System.Windows;
using Mono = System.Windows.Controls;

using System.Windows.Controls;



namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Places titles into horizontal rows so no two titles overlap; titles that do not fit in the
	/// window height are hidden.
	/// </summary>
	internal class RowBasedLayoutAlgorithm
	{
		#region Members

		List<EventTitle> _elements;
		List<double> _rowHeights;
		List<double> _rowLefts;
		List<double> _rowRights;
		double _totalRowHeight;
		Rect[] _elementRect;
		int[] _elementRow;
		
		#endregion //Members

		#region Constructor

		public RowBasedLayoutAlgorithm(EventTitlesPanel titlesPanel)
		{
			this.TitlesPanel = titlesPanel;
		}



		#endregion // Constructor

		#region Methods

		private EventTitlesPanel TitlesPanel
		{
			get;
			set;
		}

		public void Layout( Rect window, IEnumerable<EventTitle> titles)
		{
			// Sorting by time makes the left-to-right pass consume each row's free space in order,
			// which the single left boundary per row relies on.
			System.Linq.IOrderedEnumerable<EventTitle> sortedList = System.Linq.Enumerable.OrderBy(titles, (el =>  el.EventEntry.TimeValue ));

			_elements = new List<EventTitle>(sortedList);
			XamTimeline timeline = this.TitlesPanel.Timeline;

			TimelineAxis axis = timeline.Axis;
			int elementCount = _elements.Count;
			_rowHeights = new List<double>();
			_rowLefts = new List<double>();
			_rowRights = new List<double>();
			_totalRowHeight = 0;
			_elementRow = new int[elementCount];
			_elementRect = new Rect[elementCount];

			double horizontalOffset = timeline.EventTitleLayoutSettings.HorizontalOffset;
			double verticalOffset = timeline.EventTitleLayoutSettings.VerticalOffset;

			// the implementation of the layout of the titles in this class uses only the width of the window. 
			//in order to protect the last title from been cut off from the right the width is being increased by the
			//horizontal offset.

			window.Width += horizontalOffset;

			//first step of the algorithm is to arange all longer titles that reaches/exceeds the right edge of the window into separate rows.
			for (int i = 0; i < elementCount; i++)
			{
				EventTitle item = _elements[i];
				double offset = axis.GetWindowBasedPosition(item.EventEntry.TimeValue);
				double left = window.Left + offset;

				double width = item.DesiredSize.Width + horizontalOffset;
				double height = item.DesiredSize.Height + verticalOffset;
				// Titles that would run past the right edge are packed first, shifted left so
				// their right side touches the window edge.
				if (left + width > window.Right)
				{
					// Change is negative or zero; e.g. left 450, width 80, right 510 gives change
					// -20 and the title starts at 430.
					double change = window.Right - (left + width);
					AssignRowRight(i, left + change, width, height, window);
				}
			}
			//the second step is to arrange the rest of the elements from left to right.
			for ( int i = 0; i < elementCount; i++ )
			{
				EventTitle item = _elements[ i ];
				double offset = axis.GetWindowBasedPosition( item.EventEntry.TimeValue );
				double left = window.Left + offset;
				double width = item.DesiredSize.Width + horizontalOffset;
				double height = item.DesiredSize.Height + verticalOffset;

				// Titles handled in the first pass fail this test, so each title is assigned
				// exactly once.
				if ( left + width <= window.Right )
				{
					this.AssignRowLeft( i, left, width, height, window );
				}
			}
			//after we have the row heights we need to position the rows
			SetRowPositioins( window);

			// position the items in their appropriate row
			PlaceElements( );
		}

		private void AssignRowRight( int i, double xi, double width, double height, Rect window )
		{
			int row = -1;
			//first try and find a row where this element will fit without making changes to
			//the hight of the row
			for ( row = 0; row < _rowHeights.Count; row++ )
			{
				// A row keeps free space between _rowLefts and _rowRights; right-aligned titles
				// shrink it from the right, left ones from the left.
				if ( xi >= _rowLefts[ row ] && xi + width <= _rowRights[ row ] )
				{
					double newRowHeight = Math.Max( _rowHeights[ row ], height );
					// A row may grow taller only if the total of all rows still fits in the window
					// height.
					if ( _totalRowHeight - _rowHeights[ row ] + newRowHeight <= window.Height )
					{
						_totalRowHeight = _totalRowHeight - _rowHeights[ row ] + newRowHeight;
						_rowHeights[ row ] = newRowHeight;
						_rowRights[ row ] = xi;
						break;
					}
				}
			}
			if ( row == _rowHeights.Count )
			{
				// resulting row is new, check if could be created 
				if ( _totalRowHeight + height <= window.Height )
				{
					_totalRowHeight += height;
					_rowHeights.Add( height );
					// A new right-anchored row leaves everything left of the title free for later
					// titles.
					_rowLefts.Add(window.Left);
					_rowRights.Add( xi );
				}
				else
				{
					// reserve an invalid position
					row = -1;
				}
			}
			_elementRow[ i ] = row;
			// Y and height are filled in once row positions are known.
			_elementRect[ i ] = new Rect( xi, 0, width, 0 );
		}

		private void AssignRowLeft( int i, double xi, double width, double height, Rect window )
		{
			int row = -1;
			//first try and find a row where this element will fit without making changes to
			//the hight of the row
			for ( row = 0; row < _rowHeights.Count; row++ )
			{
				if ( xi >= _rowLefts[ row ] && xi + width <= _rowRights[ row ] )
				{
					double newRowHeight = Math.Max( _rowHeights[ row ], height );
					if ( _totalRowHeight - _rowHeights[ row ] + newRowHeight <= window.Height )
					{
						_totalRowHeight = _totalRowHeight - _rowHeights[ row ] + newRowHeight;
						_rowHeights[ row ] = newRowHeight;
						_rowLefts[ row ] = xi + width;
						break;
					}
				}
			}
			if ( row == _rowHeights.Count )
			{
				// resulting row is new, check if could be created 
				if ( _totalRowHeight + height <= window.Height )
				{
					_totalRowHeight += height;
					_rowHeights.Add( height );
					// The new row is free from the title's right edge to the window's right edge.
					_rowLefts.Add( xi + width );
					_rowRights.Add( window.Right );
				}
				else
				{
					// reserve an invalid position
					row = -1;
				}
			}
			_elementRow[ i ] = row;
			_elementRect[ i ] = new Rect( xi, 0, width, 0 );
		}

		private void SetRowPositioins(  Rect window  )
		{
			double [ ] rowOffsets = new double[ _rowHeights.Count ];
			// Bottom panels stack rows downward from 0; otherwise rows stack upward from the
			// window bottom.
			if(this.TitlesPanel.Position == TitlesPanelPosition.Bottom)
			{
				
				double offset = 0;

				for ( int row = 0; row < _rowHeights.Count; row++ )
				{
					rowOffsets[ row ] = offset;
					offset += _rowHeights[ row ];
				}
			
			}
			else
			{
				XamTimeline timeline = this.TitlesPanel.Timeline;
				// Adding the vertical offset puts the first row's bottom margin below the window
				// bottom, so the title itself sits flush.
				double lastPosition = window.Bottom + timeline.EventTitleLayoutSettings.VerticalOffset;
				for ( int row = 0; row < _rowHeights.Count; row++ )
				{
					// Example: bottom 100 plus offset 6 and heights 20, 30 give row tops 86 and
					// 56.
					rowOffsets[ row ] = lastPosition - _rowHeights[row];
					lastPosition = rowOffsets[row];
				}
			}

			for ( int i = 0; i < _elements.Count; i++ )
			{
				if ( _elementRow[ i ] != -1 )
				{
					double yOffset = rowOffsets[ _elementRow[ i ] ];
					_elementRect[i].Y = yOffset;
				}
			}
		}

		private void PlaceElements( )
		{
			// this is a second pass, on the first we setup our variables, now we can kick off
			// arranging the elements
			for ( int i = 0; i < _elementRect.Length; i++ )
			{
				EventTitle item = _elements[ i ];
				if ( _elementRow[ i ] != -1 )
				{
					Rect rect = _elementRect[ i ];
					Canvas.SetLeft( item, rect.Left );
					Canvas.SetTop( item, rect.Top );

					// if it fits in the layout nodetitle makes it visible
					item.LayoutVisible = true;

					// Arranged at the title's own size; the offsets stored in _elementRect serve
					// only as spacing.
					Rect rect2 = new Rect( rect.Left, rect.Top, 
						item.DesiredSize.Width, 
						item.DesiredSize.Height );

					item.Arrange( rect2 );
					// the user can change the node's fill and we set it in the layout with no notification
					if ( item.EventEntry.Control != null )
					{
						IActualFill af = item.EventEntry.Control as IActualFill;
						if ( af != null )
						{
							item.EventEntry.Control.Fill = af.ActualFill;
						}
					}
				}
				else
				{
					// if it doesn't fit hide it
					Rect rect = new Rect(-1, -1, 0, 0);

					// Hidden titles are still arranged, off-screen at zero size, so they take no
					// space.
					item.Arrange( rect );
					item.LayoutVisible = false;
				}
			}
		}
		#endregion //Methods
	}

}
