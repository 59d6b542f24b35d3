namespace Synetors.Controls.Timelines
{
	#region System
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	#endregion

	/// <summary>
	/// Represents a simple handle used by the Timline's Axis.
	/// </summary>
	/// <remarks>
	/// <para class="body"><see cref="AxisThumb"/> is actually a <see cref="Control"/>
	/// that can be freely styled by the user.
	/// </para>
	/// </remarks>
	public class AxisThumb : Control
	{
		/// <summary>
		/// Creates an instance of the AxisThumb class.
		/// </summary>
		public AxisThumb()
		{
			this.DefaultStyleKey = typeof(AxisThumb);			
		} 

		#region Methods

		#region Protected

		#region OnMouseLeftButtonDown

		/// <summary>
		/// Invoked when an unhandled MouseLeftButtonDown routed event reaches an element in 
		/// its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
			// Capture keeps mouse events coming to the thumb while it is dragged outside its own
			// bounds.
			CaptureMouse();
		}

		#endregion OnMouseLeftButtonDown

		#region OnMouseLeftButtonUp

		/// <summary>
		/// Invoked when an unhandled MouseLeftButtonUp routed event reaches an element in 
		/// its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);
			// Releases the capture taken on button down; without it the thumb would keep receiving
			// all mouse input.
			ReleaseMouseCapture();
		}

		#endregion OnMouseLeftButtonUp

		#endregion Protected

		#endregion Methods

		#region Properties

		#region Internal

		#region Bounds

		internal Rect Bounds
		{
			get 
			{
				// An unset Canvas position gives NaN here.
				double x = Canvas.GetLeft(this);
				double y = Canvas.GetTop(this);
				// Uses Width and Height, not the actual size, so a thumb with no size set gives
				// NaN dimensions.
				return new Rect(x, y, this.Width, this.Height); 
			}
			set 
			{ 
				Canvas.SetLeft(this, value.X); 
				Canvas.SetTop(this, value.Y);
				this.Width = value.Width;
				this.Height = value.Height;			
			}
		}

		#endregion Bounds

		#endregion Internal

		#endregion Properties
	}
}
