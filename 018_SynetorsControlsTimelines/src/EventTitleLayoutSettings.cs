using System.Windows;
using System.ComponentModel;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents the  settings for the layout of the <see cref="EventTitle"/> element.
	/// </summary>
	[DesignTimeVisible(false)]
	public  class EventTitleLayoutSettings : FrameworkElement
	{
		#region Members

		private XamTimeline _timeline;
		#endregion //Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EventTitleLayoutSettings"/> class.
		/// </summary>
		public EventTitleLayoutSettings()
		{
			
		}
		#endregion Constructor

		#region Public Properties

		#region HorizontalMargin
		/// <summary>
		/// Identifies the <see cref="HorizontalOffset"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(EventTitleLayoutSettings), new PropertyMetadata(10.0, OnHorizontalOffsetChanged));

		/// <summary>
		/// Gets or sets the horizontal margins for a <see cref="EventTitle"/> element.
		/// </summary>
		public double HorizontalOffset
		{
			get
			{
				return (double)this.GetValue(EventTitleLayoutSettings.HorizontalOffsetProperty);
			}
			set
			{
				this.SetValue(EventTitleLayoutSettings.HorizontalOffsetProperty, value);
			}
		}

		/// <summary>
		/// Assumes the property is only registered on this type, so the cast never yields null.
		/// </summary>
		private static void OnHorizontalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as EventTitleLayoutSettings).OnHorizontalOffsetChanged((double)e.OldValue, (double)e.NewValue);
		}

		/// <summary>
		/// Any offset change alters row widths and heights, so all titles are laid out again rather
		/// than shifted in place.
		/// </summary>
		private void OnHorizontalOffsetChanged(double oldValue, double newValue)
		{
			// Changes before the timeline is initialized only store the value; the next full
			// layout picks it up, so no rearrange is forced here.
			if ( this.Timeline != null && this.Timeline.Initialized == true )
			{
				this.Timeline.Scene.ArrangeElements();
			}
		}

		#endregion //HorizontalMargin

		#region VerticalMargin
		/// <summary>
		/// Identifies the <see cref="VerticalOffset"/> dependency proeprty.
		/// </summary>
		public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(EventTitleLayoutSettings), new PropertyMetadata(6.0, OnVerticalOffsetChanged));

		/// <summary>
		/// Gets or sets the vertical margins for a <see cref="EventTitle"/> element.
		/// </summary>
		public double VerticalOffset
		{
			get
			{
				return (double)this.GetValue(EventTitleLayoutSettings.VerticalOffsetProperty);
			}
			set
			{
				this.SetValue(EventTitleLayoutSettings.VerticalOffsetProperty, value);
			}
		}

		private static void OnVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as EventTitleLayoutSettings).OnVerticalOffsetChanged((double)e.OldValue, (double)e.NewValue);
		}

		/// <summary>
		/// Vertical offset is added to every title height, so a change can alter how many rows fit;
		/// the whole scene is rearranged.
		/// </summary>
		private void OnVerticalOffsetChanged(double oldValue, double newValue)
		{
			if ( this.Timeline != null && this.Timeline.Initialized == true )
			{
				this.Timeline.Scene.ArrangeElements();
			}
		}

		#endregion //VerticalMargin

		#region Enabled
		/// <summary>
		/// Identifies the <see cref="Enabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register("Enabled", typeof(bool), typeof(EventTitleLayoutSettings), new PropertyMetadata(true, OnEnabledChanged));

		/// <summary>
		/// Gets whether the element layout is enabled.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return (bool)this.GetValue(EventTitleLayoutSettings.EnabledProperty);
			}
			set
			{
				this.SetValue(EventTitleLayoutSettings.EnabledProperty, value);
			}
		}

		private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as EventTitleLayoutSettings).OnEnabledChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		/// <summary>
		/// Turning layout on or off needs a full rearrange; nothing is done until the owning
		/// timeline has been initialized.
		/// </summary>
		private void OnEnabledChanged(bool oldValue, bool newValue)
		{
			if ( this.Timeline != null && this.Timeline.Initialized == true )
			{
				this.Timeline.Scene.ArrangeElements();
			}
		}

		#endregion //Enabled

		#endregion //Public Properties

		#region Internal Properties

		#region Timeline
		/// <summary>
		/// Set by the owning timeline; while null, property changes trigger no layout.
		/// </summary>
		internal XamTimeline Timeline
		{
			get
			{
				return _timeline;
			}
			set
			{
				_timeline = value;
			}
		}
		#endregion //Timeline
		#endregion Internal Properties
	}
}
