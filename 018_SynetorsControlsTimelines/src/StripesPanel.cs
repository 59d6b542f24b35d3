using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Synetors.Controls.Timelines
{
    /// <summary>
    /// Arranges one Stripe for each band, spanning from its start value to its start plus
    /// ActualUnit.
    /// </summary>
    [DesignTimeVisible(false)]
	public class StripesPanel : Panel
	{
		#region Private Members

		private XamTimeline _timeline;

		#endregion //Private Members			
    
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="StripesPanel"/> class.
		/// </summary>
		public StripesPanel( )
		{
			this.SizeChanged += StripesPanel_SizeChanged;
		}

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

		#region Event Handlers

		#region StripesPanel_SizeChanged

		/// <summary>
		/// Handles the panel's SizeChanged event.		
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments.</param>
		private void StripesPanel_SizeChanged( object sender, SizeChangedEventArgs e )
		{
			var rectangleGeometry = new RectangleGeometry( );
			rectangleGeometry.Rect =
				new Rect( 0, 0, this.ActualWidth, this.ActualHeight );
			// The clip stops stripes that start before the window or run past it from drawing
			// outside the panel.
			this.Clip = rectangleGeometry;
		}

		#endregion	//StripesPanel_SizeChanged

		#endregion //Event Handlers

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


			if ( double.IsInfinity( availableSize.Width ) )
			{
				availableSize.Width = 0;
			}

			if ( double.IsInfinity( availableSize.Height ) )
			{
				availableSize.Height = 0;
			}


			Size currentAvailableSize = new Size( double.MaxValue, double.MaxValue );
			// Each child is cast to Stripe, so any other element type throws here.
			foreach ( Stripe currentChild in this.Children )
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
			double endY = 0;
			double height = finalSize.Height;

			TimelineAxis axis = this.Timeline.Axis;
			// Without a valid axis and timeline the stripes are left where they were last placed.
			if ( axis == null || axis.Timeline == null || axis.IsValid == false )
				return finalSize;

			foreach ( Stripe stripe in this.Children )
			{	
				endX = axis.GetWindowBasedPosition( stripe.StripeValue );
				endY = axis.GetWindowBasedPosition( stripe.StripeValue + stripe.ActualUnit );
				// The width is the screen distance across one unit; for example, with StripeValue
				// at 100 px and StripeValue plus ActualUnit at 160 px, the width is 60.
				stripe.Arrange( new Rect( endX, startY, endY - endX, height ) );
			}

			return finalSize;
		}

		#endregion //ArrangeOverride	

		#endregion //Layout Overrides				
	}
}
