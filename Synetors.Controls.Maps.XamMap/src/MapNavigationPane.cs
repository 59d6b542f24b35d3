using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Maps.AutomationPeers;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Maps
{
	/// <summary>Navigation control to add to a <see cref='Synetors.Controls.Maps.XamMap' /></summary>
	/// <remarks>
	///  <p class="body">
	///   Add this control to the template for your <see cref='Synetors.Controls.Maps.XamMap' />
	///  </p>
	/// </remarks>
	[TemplatePart(Name = HorizontalRootName, Type = typeof(FrameworkElement))]
	[TemplatePart(Name = VerticalRootName, Type = typeof(FrameworkElement))]
	public class MapNavigationPane : Control, ILogicalObject
	{
		private ILogicalObject logicalParent;
		bool ignore_Range_ValueChanged = false;

		// UI
		private const string PanWestButtonName = "PanWestButton";
		private ButtonBase panWestButton;
		private const string PanSouthButtonName = "PanSouthButton";
		private ButtonBase panSouthButton;
		private const string PanEastButtonName = "PanEastButton";
		private ButtonBase panEastButton;
		private const string PanNorthButtonName = "PanNorthButton";
		private ButtonBase panNorthButton;
		private const string BackButtonName = "BackButton";
		private ButtonBase backButton;
		private const string ForwardButtonName = "ForwardButton";
		private ButtonBase forwardButton;
		private const string ZoomInButtonName = "ZoomInButton";
		private ButtonBase zoomInButton;
		private const string ZoomOutButtonName = "ZoomOutButton";
		private ButtonBase zoomOutButton;
		private const string FitButtonName = "FitButton";
		private ButtonBase fitButton;
		private const string ZoomRangeName = "ZoomRange";
		private RangeBase zoomRange;

		private const string HorizontalRootName = "HorizontalRoot";
		private FrameworkElement horizontalRoot;
		private const string VerticalRootName = "VerticalRoot";
		private FrameworkElement verticalRoot;

		public MapNavigationPane()
		{
			new BrushCollection();

			// Looks up the default style keyed by this type, which holds HorizontalRoot and
			// VerticalRoot.
			this.DefaultStyleKey = typeof(MapNavigationPane);
		}

		#region ILogicalObject
		/// <summary>
		/// Returns the <see cref="XamMap"/> that owns this <see cref="ILogicalObject">layout component</see>
		/// </summary>
		public XamMap Map
		{
			get
			{
				// Step up the parent tree from this to the first XamMap that owns it
				ILogicalObject parent = this.LogicalParent;
				// Walks up through any number of intermediate logical parents. The result is null
				// when no XamMap is found above this pane.
				while(parent != null && !(parent is XamMap))
				{
					parent = parent.LogicalParent;
				}
				return (XamMap)parent;
			}
		}

		/// <summary>
		/// Gets or sets the XamMap that owns this <see cref="ILogicalObject">layout component</see>
		/// </summary>
		public ILogicalObject LogicalParent
		{
			get { return this.logicalParent; }
			set
			{
				// Map is found through the current logicalParent, so handlers must be detached
				// from the old map before the field changes. Otherwise the old map keeps calling
				// into this pane.
				if (Map != null)
				{
					Map.WindowRectChanged -= Map_WindowRectChanged;
					Map.PropertyChanged -= Map_PropertyChanged;
				}
				this.logicalParent = value;
				if (Map != null)
				{
					Map.WindowRectChanged += Map_WindowRectChanged;
					Map.PropertyChanged += Map_PropertyChanged;

					// Sync the slider with the new map at once rather than waiting for its next
					// window change.
					Update();
				}
			}
		}

		private void Map_WindowRectChanged(object o, MapWindowRectChangedEventArgs e)
		{
			Update();
		}

		private void Map_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Of the map's property changes, only WindowZoomMaximum alters the slider's range.
			// Window moves arrive through WindowRectChanged.
			if (e.PropertyName == "WindowZoomMaximum")
			{
				Update();
			}
		}
		#endregion ILogicalObject

		#region Orientation
		/// <summary>Identifies the <see cref="Orientation" /> dependency property.</summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation",
			typeof(Orientation), typeof(MapNavigationPane), new PropertyMetadata(Orientation.Vertical, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			((sender as MapNavigationPane)).UpdateParts();
		}));

		/// <summary>Gets/sets the orientation of the pane.</summary>
		public Orientation Orientation
		{
			get { return (Orientation)GetValue(MapNavigationPane.OrientationProperty); }
			set { SetValue(MapNavigationPane.OrientationProperty, value); }
		}
		#endregion Orientation

		/// <summary>
		/// Rebinds every named part to the root for the current orientation. It runs on template
		/// application, on either root changing, and on Orientation changing.
		/// </summary>
		private void UpdateParts()
		{
			var activeRoot = this.Orientation == Orientation.Horizontal
				? this.HorizontalRoot
				: this.VerticalRoot;
			var prefix = this.Orientation == Orientation.Horizontal
				? "Horizontal"
				: "Vertical";
			// Parts are looked up inside the active root under a prefixed name, for example
			// "Horizontal" + "PanWestButton". A missing part becomes null. Each setter detaches
			// Click from the part it replaces, so switching orientation leaves only the active
			// root's buttons wired.
			this.PanWestButton = (activeRoot != null ? (activeRoot.FindName(prefix + PanWestButtonName) as ButtonBase) : null);
			this.PanSouthButton = (activeRoot != null ? (activeRoot.FindName(prefix + PanSouthButtonName) as ButtonBase) : null);
			this.PanEastButton = (activeRoot != null ? (activeRoot.FindName(prefix + PanEastButtonName) as ButtonBase) : null);
			this.PanNorthButton = (activeRoot != null ? (activeRoot.FindName(prefix + PanNorthButtonName) as ButtonBase) : null);
			this.BackButton = (activeRoot != null ? (activeRoot.FindName(prefix + BackButtonName) as ButtonBase) : null);
			this.ForwardButton = (activeRoot != null ? (activeRoot.FindName(prefix + ForwardButtonName) as ButtonBase) : null);
			this.FitButton = (activeRoot != null ? (activeRoot.FindName(prefix + FitButtonName) as ButtonBase) : null);
			this.ZoomInButton = (activeRoot != null ? (activeRoot.FindName(prefix + ZoomInButtonName) as ButtonBase) : null);
			this.ZoomOutButton = (activeRoot != null ? (activeRoot.FindName(prefix + ZoomOutButtonName) as ButtonBase) : null);
			this.ZoomRange = (activeRoot != null ? (activeRoot.FindName(prefix + ZoomRangeName) as RangeBase) : null);

			// Only the root that matches Orientation is shown. The other one is collapsed, not
			// removed, so it can be shown again when orientation changes.
			if (this.HorizontalRoot != null)
				this.HorizontalRoot.Visibility = this.Orientation == Orientation.Horizontal
					? Visibility.Visible
					: Visibility.Collapsed;

			if (this.VerticalRoot != null)
				this.VerticalRoot.Visibility = this.Orientation == Orientation.Vertical
					? Visibility.Visible
					: Visibility.Collapsed;
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// Clicks before the pane has a map are ignored.
			if (Map == null)
				return;
			// A button matches at most one branch, since each part is a separate element. A part
			// with no branch here still receives the handler but does nothing.
			if (sender == this.PanWestButton)
				Map.WindowPanWest();
			if (sender == this.PanSouthButton)
				Map.WindowPanSouth();
			if (sender == this.PanEastButton)
				Map.WindowPanEast();
			if (sender == this.PanNorthButton)
				Map.WindowPanNorth();

			if (sender == this.ZoomInButton)
				Map.ZoomIn();
			if (sender == this.ZoomOutButton)
				Map.ZoomOut();

			// Fits the whole map into the window.
			if (sender == this.FitButton)
				Map.WindowHome(false);

			// Returns to the previous window from the map's history.
			if (sender == this.BackButton)
				Map.WindowPop();
		}

		private void Range_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// Only a change in the rounded level reaches the map. For example, 3.2 to 3.4 (both
			// round to 3) is ignored, while 3.4 to 3.6 sets WindowZoom to 3.6, the unrounded
			// value.
			if (sender == this.ZoomRange
				&& !ignore_Range_ValueChanged
				&& Math.Round(e.OldValue) != Math.Round(e.NewValue)
				&& Map != null)
			{
				// Setting WindowZoom raises WindowRectChanged, which runs Update. That writes back
				// into the slider with the flag raised, so this handler does not run again.
				Map.WindowZoom = e.NewValue;
			}
		}

		#region UI parts
		/// <summary>Gets/sets the button that pans to the west.</summary>
		public ButtonBase PanWestButton
		{
			get { return panWestButton; }
			private set
			{
				if (panWestButton != null)
					panWestButton.Click -= Button_Click;
				panWestButton = value;
				if (panWestButton != null)
					panWestButton.Click += Button_Click;
			}
		}

		/// <summary>Gets/sets the button that pans to the south.</summary>
		public ButtonBase PanSouthButton
		{
			get { return panSouthButton; }
			private set
			{
				if (panSouthButton != null)
					panSouthButton.Click -= Button_Click;
				panSouthButton = value;
				if (panSouthButton != null)
					panSouthButton.Click += Button_Click;
			}
		}

		/// <summary>Gets/sets the button that pans to the east.</summary>
		public ButtonBase PanEastButton
		{
			get { return panEastButton; }
			private set
			{
				if (panEastButton != null)
					panEastButton.Click -= Button_Click;
				panEastButton = value;
				if (panEastButton != null)
					panEastButton.Click += Button_Click;
			}
		}

		/// <summary>Gets/sets the button that pans to the north.</summary>
		public ButtonBase PanNorthButton
		{
			get { return panNorthButton; }
			private set
			{
				if (panNorthButton != null)
					panNorthButton.Click -= Button_Click;
				panNorthButton = value;
				if (panNorthButton != null)
					panNorthButton.Click += Button_Click;
			}
		}

		/// <summary>Gets/sets the button that goes back in the windowing history.</summary>
		public ButtonBase BackButton
		{
			get { return backButton; }
			private set
			{
				if (backButton != null)
					backButton.Click -= Button_Click;
				backButton = value;
				if (backButton != null)
					backButton.Click += Button_Click;
			}
		}

		/// <summary>Gets/sets the button that goes forward in the windowing history.</summary>
		public ButtonBase ForwardButton
		{
			get { return forwardButton; }
			private set
			{
				if (forwardButton != null)
					forwardButton.Click -= Button_Click;
				forwardButton = value;
				if (forwardButton != null)
					forwardButton.Click += Button_Click;
			}
		}

		/// <summary>Gets/sets the button that zooms in by one level.</summary>
		public ButtonBase ZoomInButton
		{
			get { return zoomInButton; }
			private set
			{
				if (zoomInButton != null)
					zoomInButton.Click -= Button_Click;
				zoomInButton = value;
				if (zoomInButton != null)
					zoomInButton.Click += Button_Click;
			}
		}

		/// <summary>Gets/sets the button that zooms out by one level.</summary>
		public ButtonBase ZoomOutButton
		{
			get { return zoomOutButton; }
			private set
			{
				if (zoomOutButton != null)
					zoomOutButton.Click -= Button_Click;
				zoomOutButton = value;
				if (zoomOutButton != null)
					zoomOutButton.Click += Button_Click;
			}
		}

		/// <summary>Gets/sets the button that fits the entire map into the window.</summary>
		public ButtonBase FitButton
		{
			get { return fitButton; }
			private set
			{
				if (fitButton != null)
					fitButton.Click -= Button_Click;
				fitButton = value;
				if (fitButton != null)
					fitButton.Click += Button_Click;
			}
		}

		/// <summary>Gets/sets the control that displays the zoom level in a range of values.</summary>
		public RangeBase ZoomRange
		{
			get { return zoomRange; }
			private set
			{
				if (zoomRange != null)
					zoomRange.ValueChanged -= Range_ValueChanged;
				zoomRange = value;
				if (zoomRange != null)
				{
					zoomRange.ValueChanged += Range_ValueChanged;
					// A newly found slider takes the map's current range and zoom immediately.
					Update();
				}
			}
		}

		/// <summary> Retrieves the <see cref="FrameworkElement"/> used to show horizontal parts. </summary>
		public FrameworkElement HorizontalRoot
		{
			get { return horizontalRoot; }
			private set
			{
				horizontalRoot = value;
				UpdateParts();
			}
		}

		/// <summary> Retrieves the <see cref="FrameworkElement"/> used to show vertical parts. </summary>
		public FrameworkElement VerticalRoot
		{
			get { return verticalRoot; }
			private set
			{
				verticalRoot = value;
				UpdateParts();
			}
		}
		#endregion UI parts

		/// <summary>
		/// Invoked in response to the <see cref="FrameworkElement.ApplyTemplate()"/>
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Each root setter already runs UpdateParts. Setting HorizontalRoot first runs it
			// while VerticalRoot may still refer to the previous template's root. The final call
			// runs once both roots belong to this template.
			this.HorizontalRoot = this.GetTemplateChild(HorizontalRootName) as FrameworkElement;
			this.VerticalRoot = this.GetTemplateChild(VerticalRootName) as FrameworkElement;
			UpdateParts();
		}

		void Update()
		{
			// A NaN zoom leaves the range as it is, since Minimum, Maximum and Value cannot take
			// NaN.
			if (ZoomRange != null && Map != null && !double.IsNaN(Map.WindowZoom))
			{
				// The flag is raised before Minimum and Maximum are set, not just before Value,
				// because RangeBase coerces Value into the new bounds and that coercion can itself
				// raise ValueChanged. Without it, Range_ValueChanged would write the coerced value
				// back into Map.WindowZoom.
				this.ignore_Range_ValueChanged = true;
				// One arrow or keyboard step on the slider moves one zoom level.
				ZoomRange.SmallChange = 1;
				// Set the bounds before Value so the map's zoom is not clamped against the
				// previous Minimum and Maximum.
				ZoomRange.Minimum = Map.WindowZoomMinimum;
				ZoomRange.Maximum = Map.ClampedWindowZoomMaximum();
				ZoomRange.Value = Map.WindowZoom;
				this.ignore_Range_ValueChanged = false;
			}
		}

		#region AutomationPeer

		/// <summary>
		/// Returns class-specific AutomationPeer subclass to call the 
		/// appropriate AutomationPeer constructor
		/// </summary>
		/// <returns>
		/// AutomationPeer
		/// </returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new MapNavigationPaneAutomationPeer(this);
		}

		#endregion

	}

	/// <summary>
	/// Panning only variation of <see cref="MapNavigationPane"/>
	/// </summary>
	public class MapPanPane : MapNavigationPane
	{
		/// <summary>
		/// Each variant picks its own default style, and that style decides which parts exist. The
		/// base constructor runs first and is then overridden here.
		/// </summary>
		public MapPanPane()
		{
			this.DefaultStyleKey = typeof(MapPanPane);
		}
	}
	/// <summary>
	/// Zooming only variation of <see cref="MapNavigationPane"/>
	/// </summary>
	public class MapZoomPane : MapNavigationPane
	{
		/// <summary>
		/// The zoom variant's style supplies the zoom parts. Pan parts that are not found stay
		/// null.
		/// </summary>
		public MapZoomPane()
		{
			this.DefaultStyleKey = typeof(MapZoomPane);
		}
	}
}
