namespace Synetors.Controls.Timelines
{
	#region System
	using System.Windows;
	using System.Windows.Markup;
	using System.Windows.Controls;
	using System.Windows.Shapes;
	#endregion

	/// <summary>
	/// Displays Title of an event on the TimeLine.
	/// </summary>
	public class EventTitle : EventControl
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of the EventTitle class.
		/// </summary>
		public EventTitle()
		{
			this.DefaultStyleKey = typeof(EventTitle);
		}

		#endregion //Constructor

		#region Properties

		#region Public

		#region LineStyle

		/// <summary>
		/// Identifies the LineStyle dependency property.
		/// </summary>
		public static readonly DependencyProperty LineStyleProperty =
			DependencyProperty.Register("LineStyle",
										typeof(Style),
										typeof(EventTitle),
										new PropertyMetadata(null, OnLineStyleChanged));

		private static void OnLineStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((EventTitle)d).OnLineStyleChanged((Style)e.OldValue, (Style)e.NewValue);
		}

		private void OnLineStyleChanged(Style oldValue, Style newValue)
		{
			// A style set before the line exists is not applied by this handler.
			if ( this.Line != null )
			{
				if ( newValue != null )
				{
					this.Line.Style = newValue;
				}
				else
				{
					// Clearing rather than setting null restores the line's default style.
					this.Line.ClearValue( FrameworkElement.StyleProperty );
				}
			}
		}

		/// <summary>
		/// Gets or sets the LineStyle property.
		/// </summary>
		public Style LineStyle
		{
			get { return (Style)this.GetValue(LineStyleProperty); }
			set { this.SetValue(LineStyleProperty, value); }
		} 

		#endregion //LineStyle
        
		#endregion // Public

		#region Private
		
		#region Line

		internal Line Line
		{
			get { return this._line; }
			set 
			{ 
				this._line = value; 

				if ( this._line != null )
				{
					// The data context is copied once when the line is assigned; a later change to
					// the title's context does not reach it.
					this._line.DataContext = this.DataContext;
				}
			}
		}

		#endregion
		
		#region LayoutVisible

		/// <summary>
		/// Returns whether the item is visible during layout evaluation.
		/// </summary>
		/// <remarks>
		/// <para class="body">Although a <see cref="Visibility"/> value of <see cref="Visibility.Collapsed"/> may mean that the 
		/// item is not visible, it can still occupy space and play a part during layout.
		/// </para>
		/// </remarks>
		internal bool LayoutVisible
		{
			get { return this._layoutVisible; }
			set { this._layoutVisible = value; }
		}

		#endregion
		
		#endregion // Private
		#endregion

        #region Methods

        #region Internal

        #region EnsureContent

        internal override void EnsureContent(EventEntry entry)
        {

			// Style precedence: entry, then series, then the timeline style for the series' side.
			if (entry.TitleStyle != null)
			{
				this.Style = entry.TitleStyle;
			}
			else if (entry.Series.EventTitleStyle != null)
			{
				Style = entry.Series.EventTitleStyle;
			}
			else if (entry.Series.Position == TimelinePosition.Top)
			{
				if (entry.Series.Timeline.EventTitleTopStyle != null)
					this.Style = entry.Series.Timeline.EventTitleTopStyle;				
			}
			else
			{
				if (entry.Series.Timeline.EventTitleBottomStyle != null)
					this.Style = entry.Series.Timeline.EventTitleBottomStyle;
			}
		}

		#endregion //EnsureContent
        #endregion // Internal

        #endregion //Methods

        #region Instance Fields

        private Line _line;
		/// <summary>
		/// True by default, so a new title takes part in layout until it is marked otherwise.
		/// </summary>
		private bool _layoutVisible = true;

		#endregion //Frields
    }
}
