using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
namespace Synetors.Controls.Timelines
{
    /// <summary>
    /// Holds one Mark per grid line and stretches each one over the full panel height at its axis
    /// position.
    /// </summary>
    [DesignTimeVisible(false)]
	public class GridLinesPanel : Panel
    {
		#region Private Members

		private XamTimeline _timeline;

		#endregion //Private Members	
	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="GridLinesPanel"/> class.
		/// </summary>

		public GridLinesPanel() { }

		#endregion //Constructor	
	
		#region Properties

		#region Timeline

		internal XamTimeline Timeline
		{
			get
			{
				return this._timeline;
			}
			set
			{
				this._timeline = value;
			}
		}

		#endregion //Timeline	
	
		#endregion //Properties	

		#region Layout Overrides
						
		#region MeasureOverride

		/// <summary>
		/// Provides the behavior for the Measure pass of Silverlight layout. Classes can override this method to define their own Measure pass behavior.
		/// </summary>
		/// <param name="availableSize">The available size that was given by the parent during layout.</param>
		/// <returns>The size that is required by the element.</returns>
		protected override Size MeasureOverride( Size availableSize )
		{
			base.MeasureOverride( availableSize );


			// Infinite sizes cannot be returned from a measure pass, so an unbounded dimension is
			// reported as 0.
			if ( double.IsInfinity( availableSize.Width ) )
			{
				availableSize.Width = 0;
			}

			if ( double.IsInfinity( availableSize.Height ) )
			{
				availableSize.Height = 0;
			}


			// Marks are measured without bounds so that DesiredSize.Width holds their natural
			// width for arranging.
			Size currentAvailableSize = new Size( double.MaxValue, double.MaxValue );
			// Each child is cast to Mark, so adding any other element type here throws during
			// measure.
			foreach ( Mark currentChild in this.Children )
			{
				currentChild.Measure( currentAvailableSize );
			}

			return availableSize;
		}

		#endregion //MeasureOverride	

		#region ArrangeOverride

		/// <summary>
		/// When implemented in a derived class, positions child elements and determines a size for a 
		/// <see cref="T:System.Windows.FrameworkElement"/> derived class.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>
		/// The actual size that is used after the element is arranged in layout.
		/// </returns>
		protected override Size ArrangeOverride( Size finalSize )
		{
			if ( this.Timeline == null)
			{
				return finalSize;
			}

			double startY = 0;
			double endX = 0;
			double markWidth = 0;

			double height = finalSize.Height;
			TimelineAxis axis = this.Timeline.Axis;
			foreach ( Mark mark in this.Children )
			{
				markWidth = mark.DesiredSize.Width;
				endX = axis.GetWindowBasedPosition( mark.MarkValue );
				// The mark is centred on its value; for example, a 4-wide mark at position 100 is
				// placed from 98 to 102.
				endX -= markWidth / 2;
				mark.Arrange( new Rect( endX, startY, markWidth, height ) );
			}

			return finalSize;
		}

		#endregion //ArrangeOverride	
 
		#endregion //Layout Overrides	
	}
}
