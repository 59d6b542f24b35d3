using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Maps;
using Synetors;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the base class for <see cref="XamMap"/> pan and zoom panes.
	/// </summary>
	[TemplatePart(Name = "HorizontalRoot", Type = typeof(FrameworkElement))]
	[TemplatePart(Name = "VerticalRoot", Type = typeof(FrameworkElement))]
	public class MapNavigationPane : Control, ILogicalObject
	{
		#region Member Variables

		const string PanWestButtonName = "PanWestButton";
		const string PanSouthButtonName = "PanSouthButton";
		const string PanEastButtonName = "PanEastButton";
		const string PanNorthButtonName = "PanNorthButton";
		const string BackButtonName = "BackButton";
		const string ForwardButtonName = "ForwardButton";
		const string ZoomInButtonName = "ZoomInButton";
		const string ZoomOutButtonName = "ZoomOutButton";
		const string FitButtonName = "FitButton";
		const string ZoomRangeName = "ZoomRange";
		const string HorizontalRootName = "HorizontalRoot";
		const string VerticalRootName = "VerticalRoot";

		ILogicalObject logicalParent;

		ButtonBase panWestButton = null;
		ButtonBase panSouthButton = null;
		ButtonBase panEastButton = null;
		ButtonBase panNorthButton = null;
		ButtonBase backButton = null;
		ButtonBase forwardButton = null;
		ButtonBase zoomInButton = null;
		ButtonBase zoomOutButton = null;
		ButtonBase fitButton = null;
		RangeBase zoomRange = null;

		FrameworkElement horizontalRoot = null;
		FrameworkElement verticalRoot = null;

		#endregion // Memeber Variables

		#region Dependency Properties

		#region Orientation

		/// <summary>
		/// Identifies the <see cref="Orientation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(System.Windows.Controls.Orientation), typeof(MapNavigationPane), new PropertyMetadata(System.Windows.Controls.Orientation.Vertical, ((PropertyChangedCallback)((sender, e) => { ((MapNavigationPane)(sender)).UpdateParts(); }))));

		#endregion // Orientation

		#endregion // Dependency Properties

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="MapNavigationPane"/> class.
		/// </summary>
		public MapNavigationPane()
		{
			new BrushCollection();
			DefaultStyleKey = typeof(MapNavigationPane);
		}

		#endregion

		#region Properties

		#region Public Properties

		#region Map

		/// <summary>
		/// Gets the Map instance that the pane is associated with.
		/// </summary>
		/// <value>The Map instance that the pane is associated with.</value>
		public XamMap Map
		{
			// This walks the logical parent chain up to the first XamMap ancestor. It returns null
			// when the chain ends without one.
			get
			{
				ILogicalObject parent = this.LogicalParent;
				while (parent != null && !(parent is XamMap))
					parent = parent.LogicalParent;

				return parent as XamMap;
			}
		}

		#endregion // Map

		#region LogicalParent

		/// <summary>
		/// Gets or sets the logical parent of this element.
		/// </summary>
		public ILogicalObject LogicalParent
		{
			get
			{
				return this.logicalParent;
			}
			set
			{
				// Map is resolved by walking up from logicalParent. Handlers must be removed
				// before the field changes, or they would stay attached to the old map and keep
				// calling Update.
				if (this.Map != null)
				{
					this.Map.WindowRectChanged -= this.Map_WindowRectChanged;

					this.Map.PropertyChanged -= this.Map_PropertyChanged;
				}

				this.logicalParent = value;

				// After the assignment Map resolves against the new parent. It is null when no
				// XamMap is found up the chain, and then nothing is hooked.
				if (this.Map != null)
				{
					this.Map.WindowRectChanged += this.Map_WindowRectChanged;

					this.Map.PropertyChanged += this.Map_PropertyChanged;

					// The slider is brought in line with the newly attached map at once, rather
					// than waiting for its next window change.
					this.Update();
				}
			}
		}

		private void Map_WindowRectChanged(object o, MapWindowRectChangedEventArgs e)
		{
			this.Update();
		}

		private void Map_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Of the map's property changes, only WindowZoomMaximum affects the slider's range.
			// Other property changes are ignored here.
			if (e.PropertyName == "WindowZoomMaximum")
				this.Update();
		}

		#endregion // LogicalParent

		#region Orientation

		/// <summary>
		/// Gets or sets the orientation of the navigation pane.
		/// </summary>
		/// <value>The orientation of the navigation pane.</value>
		public System.Windows.Controls.Orientation Orientation
		{
			get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		#region Internal Methods

		private void UpdateParts()
		{
			// Parts are looked up inside the root that matches the orientation. Their names are
			// the orientation prefix plus the part name, for example "Horizontal" +
			// "PanWestButton". A missing root or name leaves that part null.
			FrameworkElement root = this.Orientation == System.Windows.Controls.Orientation.Horizontal ? this.HorizontalRoot : this.VerticalRoot;
			string prefix = this.Orientation == System.Windows.Controls.Orientation.Horizontal ? "Horizontal" : "Vertical";

			// Each part setter detaches its handler from the previous element before attaching to
			// the new one. After an orientation switch, only the visible root's controls drive the
			// map.
			this.PanWestButton = root != null ? (root as FrameworkElement).FindName(prefix+PanWestButtonName) as ButtonBase : null;
			this.PanSouthButton = root != null ?   (root as FrameworkElement).FindName(prefix+PanSouthButtonName) as ButtonBase: null;
			this.PanEastButton = root != null ?   (root as FrameworkElement).FindName(prefix+PanEastButtonName) as ButtonBase: null;
			this.PanNorthButton = root != null ?   (root as FrameworkElement).FindName(prefix+PanNorthButtonName) as ButtonBase: null;
			this.BackButton = root != null ?   (root as FrameworkElement).FindName(prefix+BackButtonName) as ButtonBase: null;
			this.ForwardButton = root != null ?   (root as FrameworkElement).FindName(prefix+ForwardButtonName) as ButtonBase: null;
			this.FitButton = root != null ?   (root as FrameworkElement).FindName(prefix+FitButtonName) as ButtonBase: null;
			this.ZoomInButton = root != null ?    (root as FrameworkElement).FindName(prefix+ZoomInButtonName) as ButtonBase: null;
			this.ZoomOutButton = root != null ?    (root as FrameworkElement).FindName(prefix + ZoomOutButtonName) as ButtonBase: null;
			this.ZoomRange = root != null ?    (root as FrameworkElement).FindName(prefix+ZoomRangeName) as RangeBase: null;

			// The root for the other orientation is collapsed, so only one layout is ever shown
			// when both exist in the template.
			if (this.HorizontalRoot != null)
				this.HorizontalRoot.Visibility = this.Orientation == System.Windows.Controls.Orientation.Horizontal ? Visibility.Visible : Visibility.Collapsed;

			if (this.VerticalRoot != null)
				this.VerticalRoot.Visibility = this.Orientation == System.Windows.Controls.Orientation.Vertical ? Visibility.Visible : Visibility.Collapsed;
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// Clicks are ignored while the pane has no map ancestor.
			if (this.Map == null)
				return;

			// Sender is compared by reference against the parts currently held. A button from the
			// hidden root is no longer subscribed, so it never reaches here.
			if (sender == this.PanWestButton)
				this.Map.WindowPanWest();

			if (sender == this.PanSouthButton)
				this.Map.WindowPanSouth();

			if (sender == this.PanEastButton)
				this.Map.WindowPanEast();

			if (sender == this.PanNorthButton)
				this.Map.WindowPanNorth();

			if (sender == this.ZoomInButton)
				this.Map.ZoomIn();

			if (sender == this.ZoomOutButton)
				this.Map.ZoomOut();

			// WindowHome is called with false.
			if (sender == this.FitButton)
				this.Map.WindowHome(false);

			if (sender == this.BackButton)
				this.Map.WindowPop();
		}

		private bool ignore_Range_ValueChanged;
		private void Range_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// Zoom is only pushed to the map when the rounded slider value changes, so dragging
			// from 3.2 to 3.4 does nothing, while 3.4 to 3.6 (3 to 4) sets WindowZoom to 3.6.
			// Changes made by Update are skipped through ignore_Range_ValueChanged, so they are
			// not sent back to the map.
			if (sender == this.ZoomRange && !this.ignore_Range_ValueChanged && Math.Round(e.OldValue) != Math.Round(e.NewValue))
				if (this.Map != null)
					this.Map.WindowZoom = e.NewValue;
		}

		#endregion // Internal Methods

		#endregion // Orientation

		#endregion // Public Properties

		#region Internal Properties

		#region PanWestButton

		/// <summary>
		/// Gets the AnimationButton used to execute the pan west command.
		/// </summary>
		/// <value>Returns an AnimationButton that can be used to execute the pan west command.</value>
		public ButtonBase PanWestButton
		{
			get
			{
				return this.panWestButton;
			}
			private set
			{
				// The handler is removed before the field is replaced, so reassigning the same
				// button leaves exactly one Click subscription.
				if (this.panWestButton != null)
					this.panWestButton.Click -= Button_Click;

				this.panWestButton = value;

				if (this.panWestButton != null)
					this.panWestButton.Click += Button_Click;
			}
		}

		#endregion // PanWestButton

		#region PanSouthButton

		/// <summary>
		/// Gets the AnimationButton used to execute the pan South command.
		/// </summary>
		/// <value>Returns an AnimationButton that can be used to execute the pan South command.</value>
		public ButtonBase PanSouthButton
		{
			get
			{
				return this.panSouthButton;
			}
			private set
			{
				if (this.panSouthButton != null)
					this.panSouthButton.Click -= Button_Click;

				this.panSouthButton = value;

				if (this.panSouthButton != null)
					this.panSouthButton.Click += Button_Click;
			}
		}

		#endregion // PanSouthButton

		#region PanEastButton

		/// <summary>
		/// Gets the AnimationButton used to execute the pan East command.
		/// </summary>
		/// <value>Returns an AnimationButton that can be used to execute the pan East command.</value>
		public ButtonBase PanEastButton
		{
			get
			{
				return this.panEastButton;
			}
			private set
			{
				if (this.panEastButton != null)
					this.panEastButton.Click -= Button_Click;

				this.panEastButton = value;

				if (this.panEastButton != null)
					this.panEastButton.Click += Button_Click;
			}
		}

		#endregion // PanEastButton

		#region PanNorthButton

		/// <summary>
		/// Gets the AnimationButton used to execute the pan north command.
		/// </summary>
		/// <value>Returns an AnimationButton that can be used to execute the pan north command .</value>
		public ButtonBase PanNorthButton
		{
			get
			{
				return this.panNorthButton;
			}
			private set
			{
				if (this.panNorthButton != null)
					this.panNorthButton.Click -= Button_Click;

				this.panNorthButton = value;

				if (this.panNorthButton != null)
					this.panNorthButton.Click += Button_Click;
			}
		}

		#endregion // PanNorthButton

		#region BackButton

		/// <summary>
		/// Gets the AnimationButton instance associated with the back functionality.
		/// </summary>
		/// <value>Returns an AnimationButton instance that can be used to travel back through the previous navigation actions.</value>
		public ButtonBase BackButton
		{
			get
			{
				return this.backButton;
			}
			private set
			{
				if (this.backButton != null)
					this.backButton.Click -= Button_Click;

				this.backButton = value;

				if (this.backButton != null)
					this.backButton.Click += Button_Click;
			}
		}

		#endregion // BackButton

		#region ForwardButton

		/// <summary>
		/// Gets the AnimationButton used to navigate forwards.
		/// </summary>
		/// <value>Gets an AnimationButton that can be used to navigate forwards</value>
		public ButtonBase ForwardButton
		{
			get
			{
				return this.forwardButton;
			}
			private set
			{
				if (this.forwardButton != null)
					this.forwardButton.Click -= Button_Click;

				this.forwardButton = value;

				if (this.forwardButton != null)
					this.forwardButton.Click += Button_Click;
			}
		}

		#endregion // ForwardButton

		#region ZoomInButton

		/// <summary>
		/// Gets the AnimationButton used to execute the zoom in command.
		/// </summary>
		/// <value>Returns an AnimationButton that can be used to zoom in</value>
		public ButtonBase ZoomInButton
		{
			get
			{
				return this.zoomInButton;
			}
			private set
			{
				if (this.zoomInButton != null)
					this.zoomInButton.Click -= Button_Click;

				this.zoomInButton = value;

				if (this.zoomInButton != null)
					this.zoomInButton.Click += Button_Click;
			}
		}

		#endregion // ZoomInButton

		#region ZoomOutButton

		/// <summary>
		/// Gets the AnimationButton used to execute the zoom out command.
		/// </summary>
		/// <value>Returns an AnimationButton that can be used to zoom out</value>
		public ButtonBase ZoomOutButton
		{
			get
			{
				return this.zoomOutButton;
			}
			private set
			{
				if (this.zoomOutButton != null)
					this.zoomOutButton.Click -= Button_Click;

				this.zoomOutButton = value;

				if (this.zoomOutButton != null)
					this.zoomOutButton.Click += Button_Click;
			}
		}

		#endregion // ZoomOutButton

		#region FitButton

		/// <summary>
		/// Gets the AnimationButton used to execute the fit command.
		/// </summary>
		/// <value>Returns an AnimationButton that can be used to fit to the data.</value>
		public ButtonBase FitButton
		{
			get
			{
				return this.fitButton;
			}
			private set
			{
				if (this.fitButton != null)
					this.fitButton.Click -= Button_Click;

				this.fitButton = value;

				if (this.fitButton != null)
					this.fitButton.Click += Button_Click;
			}
		}

		#endregion // FitButton

		#region ZoomRange

		/// <summary>
		/// Gets the range used to control the zoom level.
		/// </summary>
		/// <value>Returns a value indicating the zoom level.</value>
		public RangeBase ZoomRange
		{
			get
			{
				return this.zoomRange;
			}
			private set
			{
				// The old slider stops reporting value changes before it is dropped.
				if (this.zoomRange != null)
					this.zoomRange.ValueChanged -= Range_ValueChanged;

				this.zoomRange = value;

				if (this.zoomRange != null)
				{
					this.zoomRange.ValueChanged += Range_ValueChanged;
					// A newly found slider starts with the map's current range and zoom, not its
					// template defaults.
					this.Update();
				}
			}
		}

		#endregion // ZoomRange

		#region HorizontalRoot

		public FrameworkElement HorizontalRoot
		{
			get
			{
				return this.horizontalRoot;
			}
			private set
			{
				// Setting a root re-resolves all parts. OnApplyTemplate sets the horizontal root
				// while the vertical field may still hold the root from an earlier template, so
				// this early lookup can be temporary.
				this.horizontalRoot = value;
				this.UpdateParts();
			}
		}

		#endregion // HorizontalRoot

		#region VerticalRoot

		public FrameworkElement VerticalRoot
		{
			get
			{
				return this.verticalRoot;
			}
			private set
			{
				this.verticalRoot = value;
				this.UpdateParts();
			}
		}

		#endregion // VerticalRoot

		#endregion // Internal Properties

		#endregion // Properties

		#region Base class overrides

		#region OnApplyTemplate

		/// <summary>
		/// Called when control template has been applied to the control.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// GetTemplateChild returns null when the template lacks the part. A null root leaves
			// every part null for that orientation.
			this.HorizontalRoot = this.GetTemplateChild(HorizontalRootName) as FrameworkElement;
			this.VerticalRoot = this.GetTemplateChild(VerticalRootName) as FrameworkElement;
			// This runs once both roots from the current template are in place, so the parts and
			// visibility reflect the final pair.
			this.UpdateParts();
		}
		#endregion // OnApplyTemplate

		#endregion // Base

		#region Internal Methods

		private void Update()
		{
			// A NaN WindowZoom leaves the slider untouched. With no map or no slider template
			// part, nothing is synced.
			if (this.ZoomRange != null && this.Map != null && !double.IsNaN(this.Map.WindowZoom))
			{
				// This flag must be set before Minimum, Maximum and Value change. Each of those
				// can raise ValueChanged, and without the flag the slider would write WindowZoom
				// back into the map while it is being synced from it.
				this.ignore_Range_ValueChanged = true;
				this.ZoomRange.SmallChange = 1;
				// Minimum and Maximum are set before Value, so the map's zoom is coerced against
				// the new range rather than the old one.
				this.ZoomRange.Minimum = this.Map.WindowZoomMinimum;
				this.ZoomRange.Maximum = this.Map.ClampedWindowZoomMaximum();
				this.ZoomRange.Value = this.Map.WindowZoom;
				this.ignore_Range_ValueChanged = false;
			}
		}

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns an automation peer for this pane.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new Synetors.Controls.Maps.AutomationPeers.MapNavigationPaneAutomationPeer(this);
		}
		#endregion //OnCreateAutomationPeer

		#endregion // Internal Methods
	}

	#region MapPanPane

	/// <summary>
	/// Represents a pane that allows the user to interact with the <see cref="XamMap"/> control pan and zoom.
	/// </summary>
	public class MapPanPane : MapNavigationPane
	{
		public MapPanPane()
		{
			DefaultStyleKey = typeof(MapPanPane);
		}
	}

	#endregion // MapPanPane

	#region MapZoomPane

	/// <summary>
	/// Represents a pane that can be used to zoom on a <see cref="XamMap"/> control.
	/// </summary>
	public class MapZoomPane : MapNavigationPane
	{
		public MapZoomPane()
		{
			DefaultStyleKey = typeof(MapZoomPane);
		}
	}

	#endregion // MapZoomPane
}
