using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Reflection;
using Synetors.Controls.Maps.AutomationPeers;
using System.Collections.Specialized;
using System.Collections;
using Synetors.Controls.Primitives;
using Synetors.Windows.Licensing;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// A cross-platform map viewing and editing control.
	/// </summary>
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[TemplatePart(Name = "RootElement", Type = typeof(ContentPresenter))]
	[Synetors.Windows.Licensing.UltraLicense("XamMap", Synetors.Windows.Licensing.UltraLicenseAttribute.WpfProductType.Standard)]
	[System.Windows.Markup.ContentProperty("LogicalChildren")]
	public class XamMap
		: Control
		, ILogicalObject, INotifyPropertyChanged
	{
		/// <summary>
		/// Upper cap on WindowScale, applied only while at least one layer exists.
		/// </summary>
		private const double MaxScaleValue = 4.073494E+06;

		private Stack<MapLayer> todo;
		/// <summary>
		/// Must agree with the MapProjectionType default, because the change callback does not run
		/// for the default value.
		/// </summary>
		private Projection projection = ProjectionUtil.Projection(ProjectionType.SphericalMercator);
		private bool isAutoWorldRect = true;
		private Rect worldRect = Rect.Empty;
		private Rect autoWorldRect = Rect.Empty;
		private double windowScale = 1.0d;
		private Point windowCenter = new Point(0.0d, 0.0d);

		/// <summary>
		/// Initializes a new instance of <see cref="XamMap"/>
		/// </summary>
		public XamMap()
			: base()
		{
			this.DefaultStyleKey = typeof(XamMap);

			this.LogicalChildren = new ObservableCollection<FrameworkElement>();
			this.Layers = new MapLayerCollection();
			this.WindowStack = new Stack<Rect>();

			// The NaN center marks "no window chosen" for FitWindowToElements.
			this.WindowCenter = new Point(double.NaN, double.NaN);
			this.WindowScale = double.NaN;

			this.StateMachine = new MapStateMachine(this);

			this.Loaded += XamMap_Loaded;

			MapViewport viewport = new MapViewport();
			// The viewport's look follows the map's Viewport* properties through these bindings.
			viewport.SetBinding(MapViewport.BackgroundProperty, new Binding() { Source = this, Path = new PropertyPath("ViewportBackground") });
			viewport.SetBinding(MapViewport.BorderThicknessProperty, new Binding() { Source = this, Path = new PropertyPath("ViewportBorderThickness") });
			viewport.SetBinding(MapViewport.BorderBrushProperty, new Binding() { Source = this, Path = new PropertyPath("ViewportBorderBrush") });
			viewport.SetBinding(MapViewport.MarginProperty, new Binding() { Source = this, Path = new PropertyPath("ViewportMargin") });
			this.Viewport = viewport;

			Synetors.Windows.Utilities.ValidateLicense(typeof(XamMap), this);
		}

		/// <summary>
		/// Runs only once, because the handler removes itself. Layers that have a Reader are
		/// imported one at a time, not in parallel, and the stack pops them in reverse collection
		/// order. When no layer has a Reader, nothing is imported and the window is not fitted from
		/// here.
		/// </summary>
		void XamMap_Loaded(object sender, RoutedEventArgs e)
		{
			this.Loaded -= XamMap_Loaded;

			// stack up all layers that have readers
			this.todo = new Stack<MapLayer>();
			foreach (MapLayer layer in this.Layers)
				if (layer.Reader != null)
					this.todo.Push(layer);
			if (todo.Count > 0)
			{
				MapLayer layer = todo.Pop();
				layer.Imported += this.Layer_Imported;
				layer.ImportAsync(false);
			}
		}

		void Layer_Imported(object sender, MapLayerImportEventArgs e)
		{
			MapLayer layer = sender as MapLayer;
			// Error advances the queue just like End, so one failed import does not stop the
			// remaining layers.
			if (e.Action == MapLayerImportAction.End || e.Action == MapLayerImportAction.Error)
			{
				// Unhook before the next import starts, so later events from this layer are not
				// taken as the completion of another layer.
				layer.Imported -= this.Layer_Imported;

				// Rebind the layer again post-import
				layer.DataBind();

				// Elements may have been added so refresh autoranges
				if (layer.ValueScale != null)
					layer.ValueScale.DoAutoRange();

				if (todo.Count > 0)
				{
					layer = todo.Pop();
					layer.Imported += this.Layer_Imported;
					layer.ImportAsync(false);
				}
				else
				{
					// The window is fitted only after the last queued import completes, so the fit
					// covers elements from every imported layer.
					this.todo = null;
					this.FitWindowToElements();
				}
			}
		}

		/// <summary>
		/// A NaN center means no window has been chosen yet, so the map fits the whole world.
		/// WindowFit(true) defers the fit until the viewport has a size. Otherwise the existing
		/// center and scale are applied again against the current world and viewport.
		/// </summary>
		internal void FitWindowToElements()
		{
			// Start off at the zoom-level where the map contains all the elements of the map:
			if (double.IsNaN(this.WindowScale) || double.IsNaN(this.WindowCenter.X) || double.IsNaN(this.WindowCenter.Y))
				this.WindowFit(true);
			else
				this.WindowRect = this.GetWindowRect(this.WindowCenter, this.WindowScale);
		}

		/// <summary>
		/// Raised when a property has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Only the name reaches listeners. The old and new values are not forwarded.
		/// </summary>
		internal void OnPropertyChanged(string name, object oldValue, object newValue)
		{
			if (null != PropertyChanged)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Provides implemenation of <see cref="ILogicalObject"/>.
		/// </summary>
		public ILogicalObject LogicalParent { get; set; }

		/// <summary>
		/// Returns the current state machine driving interaction with the control.
		/// </summary>
		internal MapStateMachine StateMachine { get; set; }

		internal virtual bool IsSelectable
		{
			get { return (bool)this.GetValue(XamMap.IsSelectableProperty); }
			set { this.SetValue(XamMap.IsSelectableProperty, value); }
		}
		private static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register("IsSelectable",
			typeof(bool),
			typeof(XamMap),
			new PropertyMetadata(true, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("IsSelectable", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Identifies the <see cref="IsClickable"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsClickableProperty = DependencyProperty.Register("IsClickable",
			typeof(bool),
			typeof(XamMap),
			new PropertyMetadata(true, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("IsClickable", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets whether the map elements are clickable.
		/// </summary>
		public virtual bool IsClickable
		{
			get { return (bool)this.GetValue(XamMap.IsClickableProperty); }
			set { this.SetValue(XamMap.IsClickableProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="IsPannable"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsPannableProperty = DependencyProperty.Register("IsPannable",
			typeof(bool),
			typeof(XamMap),
			new PropertyMetadata(true, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("IsPannable", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets whether the user can drag the map.
		/// </summary>
		public virtual bool IsPannable
		{
			get { return (bool)this.GetValue(XamMap.IsPannableProperty); }
			set { this.SetValue(XamMap.IsPannableProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="IsZoomable"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsZoomableProperty = DependencyProperty.Register("IsZoomable",
			typeof(bool),
			typeof(XamMap),
			new PropertyMetadata(true, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("IsZoomable", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Determines whether the user can zoom the map.
		/// </summary>
		public virtual bool IsZoomable
		{
			get { return (bool)this.GetValue(XamMap.IsZoomableProperty); }
			set { this.SetValue(XamMap.IsZoomableProperty, value); }
		}

		/// <summary>
		/// Returns the top <see cref="Panel"/> that is managing all the visual elements
		/// that make up the XamMap.
		/// </summary>
		public Panel RootPanel { get; private set; }

		/// <summary>
		/// Returns the top element in the template for the current control.
		/// </summary>
		public ContentPresenter RootElement { get; private set; }

		/// <summary>
		/// Instanteates internal structures and prepares control to be rendered.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.RootElement = this.GetTemplateChild(RootElementName) as ContentPresenter;
			if (this.RootElement != null)
			{
				// Each template application creates a fresh panel. The viewport and logical
				// children are moved from the old panel into it.
				Panel oldPanel = this.RootPanel;
				this.RootPanel = new XamDock();
				this.RootElement.Content = this.RootPanel;
				if (this.Viewport != null)
				{
					if (oldPanel != null)
						oldPanel.Children.Remove(this.Viewport);
					this.RootPanel.Children.Add(this.Viewport);
				}
				this.DoLogicalChildrenChanged(null, this.LogicalChildren, oldPanel);
			}
		}

		private const string RootElementName = "RootElement";

		/// <summary>
		/// Returns the <see cref="Projection"/> being used is mapping <see cref="Point"/>'s
		/// being used with <see cref="MapLayer"/>'s.
		/// </summary>
		public Projection MapProjection
		{
			get { return this.projection; }
			// Assigning this directly does not reproject any layer. Only a MapProjectionType
			// change does that.
			set { this.projection = value; }
		}

		/// <summary>
		/// Returns or sets the projection to use when projecting <see cref="Point"/>'s
		/// into <see cref="MapLayer"/>'s.
		/// </summary>
		public ProjectionType MapProjectionType
		{
			get { return (ProjectionType)this.GetValue(XamMap.MapProjectionTypeProperty); }
			set { this.SetValue(XamMap.MapProjectionTypeProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="MapProjectionType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MapProjectionTypeProperty =
			DependencyProperty.Register("MapProjectionType",
			typeof(ProjectionType),
			typeof(XamMap),
			new PropertyMetadata(ProjectionType.SphericalMercator, OnMapProjectionTypeChanged));

		private static void OnMapProjectionTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamMap)d).OnMapProjectionTypeChanged((ProjectionType)e.OldValue, (ProjectionType)e.NewValue);
		}

		/// <summary>
		/// The old projection is read from the field, not from oldValue, because the field is what
		/// the layer points were last projected with. Each point is unprojected with the old
		/// projection and projected with the new one. This covers layer WorldRects, symbol origins,
		/// and the WorldRects and every polyline point of path and surface elements. Other element
		/// types are left as they are. With no layers, only the field changes.
		/// </summary>
		private void OnMapProjectionTypeChanged(ProjectionType oldValue, ProjectionType newValue)
		{
			Projection newProjection = ProjectionUtil.Projection(newValue);
			Projection oldProjection = this.MapProjection;
			this.MapProjection = newProjection;

			if (this.Layers != null && this.Layers.Count > 0)
			{
				foreach (MapLayer layer in this.Layers)
				{
					// translate the MapLayer's WorldRect
					layer.WorldRect = ChangeProjection(oldProjection, newProjection, layer.WorldRect);
					// translate all elements' points
					foreach (MapElement element in layer.Elements)
					{
						if (element is SymbolElement)
						{
							SymbolElement ele = (SymbolElement)element;
							ele.SymbolOrigin = ChangeProjection(oldProjection, newProjection, ele.SymbolOrigin);
						}
						else if (element is PathElement)
						{
							PathElement ele = (PathElement)element;
							ele.WorldRect = ChangeProjection(oldProjection, newProjection, ele.WorldRect);
							foreach (MapPolyline pl in ele.Polylines)
								for (int i = 0; i < pl.Count; i++)
									pl[i] = ChangeProjection(oldProjection, newProjection, pl[i]);
						}
						else if (element is SurfaceElement)
						{
							SurfaceElement ele = (SurfaceElement)element;
							ele.WorldRect = ChangeProjection(oldProjection, newProjection, ele.WorldRect);
							foreach (MapPolyline pl in ele.Polylines)
								for (int i = 0; i < pl.Count; i++)
									pl[i] = ChangeProjection(oldProjection, newProjection, pl[i]);
						}
					}
				}

				// The auto rectangle is recomputed before the fit so that WindowHome fits the
				// reprojected bounds. The fit is forced to run without animation.
				this.UpdateAutoWorldRect();
				this.WindowHome(true);
			}
		}

		/// <summary>
		/// Only the four corners are reprojected, and the result is their bounding box. Points
		/// along the edges are not sampled.
		/// </summary>
		private static Rect ChangeProjection(Projection from, Projection to, Rect rect)
		{
			List<Point> points = new List<Point>(new Point[] {
					to.ProjectToMap(from.UnprojectFromMap(new Point(rect.Left,  rect.Top))),
					to.ProjectToMap(from.UnprojectFromMap(new Point(rect.Left,  rect.Bottom))),
					to.ProjectToMap(from.UnprojectFromMap(new Point(rect.Right, rect.Bottom))),
					to.ProjectToMap(from.UnprojectFromMap(new Point(rect.Right, rect.Top))),
				});
			return PointCollectionUtil.GetBounds(points);
		}

		private static Point ChangeProjection(Projection from, Projection to, Point point)
		{
			return to.ProjectToMap(from.UnprojectFromMap(point));
		}

		/// <summary>
		/// Returns the collection of <see cref="FrameworkElement"/>'s managed by
		/// the <see cref="LogicalTreeHelper"/>.
		/// </summary>
		/// <remarks>
		/// <para>This object is hosted in a collection that contains all child framework
		/// elements managed by the logical tree.</para>
		/// </remarks>
		public ObservableCollection<FrameworkElement> LogicalChildren
		{
			get { return this.GetValue(XamMap.LogicalChildrenProperty) as ObservableCollection<FrameworkElement>; }
			private set { this.SetValue(XamMap.LogicalChildrenProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="LogicalChildren"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LogicalChildrenProperty = DependencyProperty.Register("LogicalChildren",
			typeof(ObservableCollection<FrameworkElement>),
			typeof(XamMap),
			new PropertyMetadata(OnLogicalChildrenChanged));

		private static void OnLogicalChildrenChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			XamMap map = d as XamMap;

			if (e.OldValue != null)
				(e.OldValue as ObservableCollection<FrameworkElement>).CollectionChanged -= map.LogicalChildren_CollectionChanged;
			if (e.NewValue != null)
				(e.NewValue as ObservableCollection<FrameworkElement>).CollectionChanged += map.LogicalChildren_CollectionChanged;

			map.DoLogicalChildrenChanged(e.OldValue as IList, e.NewValue as IList, null);
		}

		private void LogicalChildren_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Reset carries no OldItems, so the panel is cleared completely. The viewport is put
			// back because it lives in the same panel.
			if (e.Action == NotifyCollectionChangedAction.Reset && this.RootPanel != null)
			{
				this.RootPanel.Children.Clear();
				
				if (this.Viewport != null)
					this.RootPanel.Children.Add(this.Viewport);
			}

			this.DoLogicalChildrenChanged(e.OldItems, e.NewItems, null);
		}

		/// <summary>
		/// Does nothing until the template has created RootPanel. OnApplyTemplate calls this again
		/// with every child. When old items are removed they also lose LogicalParent.
		/// </summary>
		private void DoLogicalChildrenChanged(IList oldItems, IList newItems, Panel oldParent)
		{
			if (this.RootPanel != null)
			{
				if (oldItems != null)
				{
					foreach (var item in oldItems)
					{
						if (item is UIElement)
							this.RootPanel.Children.Remove(item as UIElement);

						if (item is ILogicalObject) // reset other item's parent
							(item as ILogicalObject).LogicalParent = null;
					}
				}
				if (newItems != null)
				{
					foreach (var item in newItems)
					{
						if (item is ILogicalObject) // connect other item's parent
							(item as ILogicalObject).LogicalParent = this;

						if (item is UIElement)
						{
							UIElement element = item as UIElement;
							// This check prevents adding an element twice when the same children
							// are replayed after a template change.
							if (!this.RootPanel.Children.Contains(element))
							{
								// A WPF element can have only one visual parent, so it is removed
								// from the previous template panel before being added here.
								if (oldParent != null)
									oldParent.Children.Remove(element);
								this.RootPanel.Children.Add(element);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns or sets the grid display mode. The grid can be displayed on the top (MapGridDisplayMode=Front), on the bottom (MapGridDisplayMode=Back), or hidden (MapGridDisplayMode=None).
		/// </summary>
		public MapGridDisplayMode GridDisplayMode
		{
			get { return (MapGridDisplayMode)this.GetValue(XamMap.GridDisplayModeProperty); }
			set { this.SetValue(XamMap.GridDisplayModeProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="GridDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GridDisplayModeProperty = DependencyProperty.Register("GridDisplayMode",
			typeof(MapGridDisplayMode),
			typeof(XamMap),
			new PropertyMetadata(MapGridDisplayMode.Front, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				if (map.Viewport != null)
					map.Viewport.GridDisplayMode = (MapGridDisplayMode)e.NewValue;
				map.OnPropertyChanged("GridDisplayMode", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Returns or sets the collection of layers used to display map data.
		/// </summary>
		public MapLayerCollection Layers
		{
			get { return (MapLayerCollection)this.GetValue(XamMap.LayersProperty); }
			set { this.SetValue(XamMap.LayersProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="Layers"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LayersProperty = DependencyProperty.Register("Layers",
			typeof(ObservableCollection<MapLayer>),
			typeof(XamMap),
			new PropertyMetadata(OnLayersChanged));

		private static void OnLayersChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			XamMap map = d as XamMap;
			MapLayerCollection oldLayers = e.OldValue as MapLayerCollection;
			MapLayerCollection newLayers = e.NewValue as MapLayerCollection;
			if (oldLayers != null)
				oldLayers.CollectionChanged -= map.Layers_CollectionChanged;
			if (newLayers != null)
				newLayers.CollectionChanged += map.Layers_CollectionChanged;
			map.OnLayersChanged(new MapLayersChangedEventArgs(oldLayers, newLayers));
		}

		private void Layers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			IList oldItems = null;
			// Reset carries no OldItems, so the layers being detached are taken from the
			// viewport's canvas.
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				if (this.Viewport != null && this.Viewport.RootCanvas != null)
				{
					oldItems = new List<MapLayer>();
					foreach (var item in this.Viewport.RootCanvas.Children)
						if (item is MapLayer)
							(oldItems as List<MapLayer>).Add((MapLayer)item);
				}
			}
			else
				oldItems = e.OldItems;
			this.OnLayersChanged(new MapLayersChangedEventArgs(oldItems, e.NewItems));
		}

		/// <summary>
		/// The event that is raised when the <see cref="Layers"/> has changed.
		/// </summary>
		public event MapLayersChangedEventHandler LayersChanged;

		/// <summary>
		/// Raises the <see cref="LayersChanged"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapLayersChangedEventArgs"/> containing the event data.
		/// </param>
		protected virtual void OnLayersChanged(MapLayersChangedEventArgs e)
		{
			// Layers are detached before new ones are attached, so a layer in both lists ends up
			// subscribed once. The auto rectangle is updated before LayersChanged, so handlers see
			// the new ActualWorldRect.
			if (e.OldLayers != null)
				foreach (MapLayer layer in e.OldLayers)
				{
					layer.LogicalParent = null;
					layer.WorldRectChanged -= layer_WorldRectChanged;
				}
			if (e.NewLayers != null)
				foreach (MapLayer layer in e.NewLayers)
				{
					layer.LogicalParent = this;
					layer.WorldRectChanged += layer_WorldRectChanged;
				}
			UpdateAutoWorldRect();
			if (LayersChanged != null)
				LayersChanged(this, e);
		}

		void layer_WorldRectChanged(object sender, MapWorldRectChangedEventArgs e)
		{
			this.UpdateAutoWorldRect();
		}

		/// <summary>
		/// Returns or sets whether the <see cref="ActualWorldRect"/> is determined by
		/// the bound of the items in the <see cref="Layers"/>.
		/// </summary>
		public bool IsAutoWorldRect
		{
			get { return this.isAutoWorldRect; }
			set
			{
				if (value != this.isAutoWorldRect)
				{
					// The old value is captured before the flag flips, because ActualWorldRect
					// depends on it.
					Rect oldValue = this.ActualWorldRect;

					this.isAutoWorldRect = value;

					this.OnActualWorldRectChanged(new MapWorldRectChangedEventArgs(oldValue, this.ActualWorldRect));

					// use autorect to compute window stuff:
					Rect wrect = this.ActualWorldRect;
					if (!wrect.IsEmpty && this.isAutoWorldRect)
					{
						Point wCenter = RectUtil.GetCenter(wrect);
						double wWidth = wrect.Width * WindowScale;
						double wHeight = wrect.Width * WindowScale;
						this.WindowRect = new Rect(wCenter.X - 0.5 * wWidth,
							wCenter.Y - 0.5 * wHeight,
							wWidth, wHeight);
					}
				}
			}
		}

		/// <summary>
		/// Returns or sets the bounding rectangle of all elements occupying a given geographic space. 
		/// </summary>
		/// <remarks>
		/// <para>The <see cref="MapLayer.WorldRect"/> determines the width and height of the visible
		/// map area.</para>
		/// </remarks>
		public Rect WorldRect
		{
			get { return this.worldRect; }
			set
			{
				// There is no equality check. The event fires only in manual mode, because in auto
				// mode ActualWorldRect does not depend on this value.
				Rect oldValue = this.worldRect;

				this.worldRect = value;

				if (!this.IsAutoWorldRect)
					this.OnActualWorldRectChanged(
						new MapWorldRectChangedEventArgs(
							oldValue,
							this.ActualWorldRect));
			}
		}

		/// <summary>
		/// Returns the automatic, calculated <see cref="WorldRect"/> based on the owning
		/// <see cref="MapLayer"/>'s bounds.
		/// </summary>
		public Rect AutoWorldRect
		{
			get { return this.autoWorldRect; }
			private set
			{
				// The old value is read through ActualWorldRect because that is what listeners
				// observe.
				Rect oldValue = this.ActualWorldRect;

				this.autoWorldRect = value;

				if (this.IsAutoWorldRect)
					this.OnActualWorldRectChanged(
						new MapWorldRectChangedEventArgs(
							oldValue,
							this.ActualWorldRect));
			}
		}

		/// <summary>
		/// Returns the evaluated <see cref="WorldRect"/> based on the value of
		/// the <see cref="AutoWorldRect"/>.
		/// </summary>
		public Rect ActualWorldRect
		{
			get
			{
				if (!this.IsAutoWorldRect)
					return this.WorldRect;
				return this.AutoWorldRect;
			}
		}

		internal void UpdateAutoWorldRect()
		{
			// Unions start from Empty. If every layer's WorldRect is empty, the result stays Empty
			// and no window can be computed.
			Rect rect = Rect.Empty;
			foreach (MapLayer layer in this.Layers)
				rect.Union(layer.WorldRect);
			this.AutoWorldRect = rect;
		}

		/// <summary>
		/// Returns the <see cref="MapViewport"/> used by the map to render visual
		/// elements in the n-space within the world rectangle.
		/// </summary>
		public MapViewport Viewport
		{
			get { return this._viewport; }
			private set
			{
				// The old viewport is detached: it is removed from the logical children, its tile
				// source is cleared and SizeChanged is unhooked.
				if (this._viewport != null)
				{
					this.LogicalChildren.Remove(this._viewport);
					if (this._viewport.MultiScaleImage != null)
					{
						this._viewport.MultiScaleImage.Source = null;
					}
				}
				if (this._viewport != null)
					this._viewport.SizeChanged -= Viewport_SizeChanged;
				this._viewport = value;
				if (this._viewport != null)
				{
					if (this.RootPanel != null && !this.RootPanel.Children.Contains(this._viewport))
						this.RootPanel.Children.Insert(0, this._viewport);
					this._viewport.LogicalParent = this;
					XamDock.SetEdge(this._viewport, DockEdge.Center);
					this._viewport.SizeChanged += Viewport_SizeChanged;
					this._viewport.GridDisplayMode = this.GridDisplayMode;
					if (this._viewport.MultiScaleImage != null)
					{
						this._viewport.MultiScaleImage.Source = this.MapTileSource;
						this._viewport.MultiScaleImage.Visibility = this.MapTileSource != null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
					}
				}
			}
		}
		private MapViewport _viewport;

		/// <summary>
		/// Identifies the <see cref="ViewportMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewportMarginProperty = DependencyProperty.Register("ViewportMargin",
			typeof(Thickness),
			typeof(XamMap),
			new PropertyMetadata(new Thickness(), (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("ViewportMargin", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the margin between the edge of the map and the viewport.
		/// </summary>
		public Thickness ViewportMargin
		{
			get { return (Thickness)this.GetValue(XamMap.ViewportMarginProperty); }
			set { this.SetValue(XamMap.ViewportMarginProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="ViewportBorderCornerRadius"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewportBorderCornerRadiusProperty = DependencyProperty.Register("ViewportBorderCornerRadius",
			typeof(CornerRadius),
			typeof(XamMap),
			new PropertyMetadata(new CornerRadius(), (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("ViewportBorderCornerRadius", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the radii of the border corners.
		/// </summary>
		public CornerRadius ViewportBorderCornerRadius
		{
			get { return (CornerRadius)this.GetValue(XamMap.ViewportBorderCornerRadiusProperty); }
			set { this.SetValue(XamMap.ViewportBorderCornerRadiusProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="ViewportBorderThickness"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ViewportBorderThicknessProperty = DependencyProperty.Register("ViewportBorderThickness",
			typeof(Thickness),
			typeof(XamMap),
			new PropertyMetadata(new Thickness(), (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("ViewportBorderThickness", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the width of the viewport's border.
		/// </summary>
		public Thickness ViewportBorderThickness
		{
			get { return (Thickness)this.GetValue(XamMap.ViewportBorderThicknessProperty); }
			set { this.SetValue(XamMap.ViewportBorderThicknessProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="ViewportBorderBrush"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewportBorderBrushProperty = DependencyProperty.Register("ViewportBorderBrush",
			typeof(Brush),
			typeof(XamMap),
			new PropertyMetadata(null, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("ViewportBorderBrush", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the brush to use to draw the border of the viewport.
		/// </summary>
		public Brush ViewportBorderBrush
		{
			get { return (Brush)this.GetValue(XamMap.ViewportBorderBrushProperty); }
			set { this.SetValue(XamMap.ViewportBorderBrushProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="ViewportBackground"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewportBackgroundProperty = DependencyProperty.Register("ViewportBackground",
			typeof(Brush),
			typeof(XamMap),
			new PropertyMetadata(null, (sender, e) =>
			{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("ViewportBackground", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the brush to use to fill the viewport background.
		/// </summary>
		public Brush ViewportBackground
		{
			get { return (Brush)this.GetValue(XamMap.ViewportBackgroundProperty); }
			set { this.SetValue(XamMap.ViewportBackgroundProperty, value); }
		}

		/// <summary>
		/// Returns the rectangle measuring the size of the viewport.
		/// </summary>
		public Rect ViewportRect
		{
			get
			{
				if (Viewport == null)
					return Rect.Empty;
				return this.Viewport.Rect;
			}
		}

		internal double ViewportScale
		{
			get
			{
				double scale = double.NaN;

				Rect wRect = this.ActualWorldRect;
				Rect vRect = this.ViewportRect;
				if (!vRect.IsEmpty && !wRect.IsEmpty && wRect.Width > 0 && wRect.Height > 0 && !double.IsNaN(this.windowScale))
					scale = Math.Min(vRect.Width / wRect.Width, vRect.Height / wRect.Height);

				return scale;
			}
		}

		/// <summary>
		/// Requires non-empty rectangles with non-zero width and height for both the viewport and
		/// the world. Every scale and matrix calculation divides by these sizes.
		/// </summary>
		internal bool HasViewportMatrix
		{
			get
			{
				Rect vRect = this.ViewportRect;
				if (vRect.IsEmpty)
					return false;
				if (vRect.Width == 0)
					return false;
				if (vRect.Height == 0)
					return false;

				Rect wRect = this.ActualWorldRect;
				if (wRect.IsEmpty)
					return false;
				if (wRect.Width == 0)
					return false;
				if (wRect.Height == 0)
					return false;

				return true;
			}
		}

		internal Matrix ViewportMatrix(Point windowCenter, double windowScale, bool getInversed)
		{
			// Callers must check HasViewportMatrix first, because this throws instead of returning
			// an empty result. GetWindowRect does that check.
			if (!this.HasViewportMatrix || double.IsNaN(windowScale))
				throw new Exception(SR.GetString("Exception_CannotCreateViewportMatrix"));

			Point o = RectUtil.GetCenter(this.ViewportRect);
			// e is viewport pixels per world unit. The forward matrix maps windowCenter onto the
			// viewport center o. With o = (400,200), e = 2 and center (100,50), the world point
			// (110,50) maps to (420,200). The inverse maps (420,200) back to (420-400)/2+100 =
			// 110.
			double e = this.ViewportScale * windowScale;
			Matrix m = new Matrix();
			if (getInversed)
			{
				m.M11 = 1.0d / e;
				m.M21 = 0.0d;
				m.OffsetX = ((windowCenter.X * e) - o.X) / e;

				m.M12 = 0.0d;
				m.M22 = 1.0d / e;
				m.OffsetY = ((windowCenter.Y * e) - o.Y) / e;
			}
			else
			{
				m.M11 = e;
				m.M12 = 0.0d;

				m.M21 = 0.0d;
				m.M22 = e;

				m.OffsetX = -windowCenter.X * e + o.X;
				m.OffsetY = -windowCenter.Y * e + o.Y;
			}
			return m;
		}
		
		private void Viewport_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (!this.WindowRect.IsEmpty)
				this.WindowRect = this.WindowRect;

			// A fit deferred by WindowFit(true) runs here once the viewport has a usable size.
			if (this.WindowFitPending)
				this.WindowFit(true);
		}

		/// <summary>
		/// Returns or sets the way to animate the place where the window is moving.
		/// </summary>
		public virtual MapWindowAnimationMode WindowAnimationMode
		{
			get { return (MapWindowAnimationMode)this.GetValue(XamMap.WindowAnimationModeProperty); }
			set { this.SetValue(XamMap.WindowAnimationModeProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="WindowAnimationMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty WindowAnimationModeProperty =
			DependencyProperty.Register("WindowAnimationMode",
			typeof(MapWindowAnimationMode),
			typeof(XamMap),
			new PropertyMetadata(MapWindowAnimationMode.Linear, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("WindowAnimationMode", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Returns or sets the duration of the window animation.
		/// </summary>
		public virtual TimeSpan WindowAnimationDuration
		{
			get { return (TimeSpan)this.GetValue(XamMap.WindowAnimationDurationProperty); }
			set { this.SetValue(XamMap.WindowAnimationDurationProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="WindowAnimationDuration"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowAnimationDurationProperty =
			DependencyProperty.Register("WindowAnimationDuration", typeof(TimeSpan),
			typeof(XamMap),
			new PropertyMetadata(TimeSpan.FromMilliseconds(700), (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("WindowAnimationDuration", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Returns or sets the controlling variable for the <see cref="WindowZoom"/>
		/// to handle the size of the window.
		/// </summary>
		public double WindowScale
		{
			get { return this.windowScale; }
			set
			{
				if (this.windowScale != value)
				{
					// Values at or below zero, and NaN, are ignored. Only the MaxScaleValue cap
					// applies here. The zoom limits are enforced only through ZoomToScale and the
					// WindowRect setter.
					if (value > 0.0)
					{
						windowScale = ClampScale(value);
						// No event is raised while the window cannot be computed; the value is
						// still stored.
						if (!this.GetWindowRect(this.WindowCenter, this.WindowScale).IsEmpty)
							this.OnWindowRectChanged(new MapWindowRectChangedEventArgs(this.WindowRect, this.WindowCenter, this.WindowScale));
					}
				}
			}
		}

		/// <summary>
		/// Returns or sets the controlling variable for <see cref="WindowCenter"/> and
		/// <see cref="WindowScale"/>.
		/// </summary>
		public Point WindowCenter
		{
			get { return this.windowCenter; }
			set
			{
				if (this.windowCenter != value)
				{
					this.windowCenter = value;
					if (!this.GetWindowRect(this.WindowCenter, this.WindowScale).IsEmpty)
						this.OnWindowRectChanged(new MapWindowRectChangedEventArgs(this.WindowRect, this.WindowCenter, this.WindowScale));
				}
			}
		}

		/// <summary>
		/// Returns or sets the current window of the contents.
		/// </summary>
		public Rect WindowRect
		{
			// Always derived from center, scale, viewport and world, never stored. It is Empty
			// until the viewport and world rectangles both have an area.
			get { return this.GetWindowRect(this.WindowCenter, this.WindowScale); }
			set
			{
				if (value != this.WindowRect)
				{
					// The scale is derived from the requested rectangle, so the result keeps the
					// viewport's aspect ratio and may show more than asked in one direction. The
					// center is written to the field directly, and the scale is clamped by a zoom
					// round trip and then by Math.Min, so it never exceeds the requested scale.
					// For example, a scale of 10 with base 1.3 becomes zoom 8.78 and then 10
					// again. A scale of 0.5 maps to zoom 0 and scale 1, and Math.Min keeps 0.5.
					// Both fields are written before the single event is raised.
					double scale = this.GetWindowScale(value);
					if (!double.IsNaN(scale))
					{
						this.windowCenter = RectUtil.GetCenter(value);
						this.windowScale = Math.Min(this.ZoomToScale(ScaleToZoom(scale)), scale);
						this.OnWindowRectChanged(new MapWindowRectChangedEventArgs(this.WindowRect, this.WindowCenter, this.WindowScale));
					}
				}
			}
		}

		internal Rect GetWindowRect(Point windowCenter, double windowScale)
		{
			if (this.HasViewportMatrix && !double.IsNaN(windowScale))
				return MatrixUtil.Transform(ViewportMatrix(windowCenter, windowScale, true), this.ViewportRect);
			else
				return System.Windows.Rect.Empty;
		}

		internal Rect AdjustWindowRect(Rect windowRect)
		{
			return this.GetWindowRect(RectUtil.GetCenter(windowRect), this.GetWindowScale(windowRect));
		}

		internal double GetWindowScale(Rect windowRect)
		{
			// Returns NaN when either rectangle is empty or the requested rectangle has no area.
			// The WindowRect setter ignores a NaN result.
			double s = double.NaN;

			Rect wRect = this.ActualWorldRect;
			Rect vRect = this.ViewportRect;
			if (!wRect.IsEmpty && !vRect.IsEmpty && windowRect.Width > 0 && windowRect.Height > 0)
			{
				double wRatio = windowRect.Width / windowRect.Height;
				double vRatio = vRect.Width / vRect.Height;
				// This is the inverse of GetWindowRect. It first finds which world dimension
				// limits ViewportScale, then picks a scale at which the whole requested rectangle
				// fits. With an 800x400 viewport and a 400x100 world, the width limits. A 200x100
				// window gives 400/200 = 2, and a 100x100 window gives 400/(100*2) = 2 as well,
				// because a 100-high window is 200 wide at the viewport's ratio.
				if (vRect.Width / wRect.Width < vRect.Height / wRect.Height)
				{
					if (wRatio < vRatio)
						s = wRect.Width / (windowRect.Height * vRatio);
					else
						s = wRect.Width / windowRect.Width;
				}
				else
				{
					if (wRatio > vRatio)
						s = wRect.Height * vRatio / windowRect.Width;
					else
						s = wRect.Height / windowRect.Height;
				}
			}
			return s;
		}

		/// <summary>
		/// Returns or sets the amount of zoom to apply to the <see cref="ActualWorldRect"/>.
		/// </summary>
		/// <remarks>
		/// <para>Greater value for the window zoom mean a smaller world window is displayed. 
		/// This has the effect of zooming the map in, making features appear bigger.</para>
		/// <para>Smaller values for the window zoom mean a larger world window is displayed. 
		/// This has the effect of zooming the map out, making features appear smaller.</para>
		/// </remarks>
		public double WindowZoom
		{
			get { return this.ScaleToZoom(this.WindowScale); }
			set { this.WindowScale = this.ZoomToScale(value); }
		}

		internal double ActualWindowZoomMinimum
		{
			get
			{
				double d = this.WindowZoomMinimum;
				if (!double.IsNaN(d))
					return d;
				// A NaN minimum falls back to zoom 1. The registered default is 0, not NaN.
				return 1.0d;
			}
		}
		/// <summary>
		/// Returns or sets the minimum valid zoom factor.
		/// </summary>
		public double WindowZoomMinimum
		{
			get { return (double)this.GetValue(XamMap.WindowZoomMinimumProperty); }
			set { this.SetValue(XamMap.WindowZoomMinimumProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="WindowZoomMinimum"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowZoomMinimumProperty =
			DependencyProperty.Register("WindowZoomMinimum", typeof(double),
			typeof(XamMap),
			new PropertyMetadata(0.0d, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("WindowZoomMinimum", e.OldValue, e.NewValue);
			}));

		internal double ActualWindowZoomMaximum
		{
			get
			{
				double d = this.WindowZoomMaximum;
				if (!double.IsNaN(d))
					return d;
				// A NaN maximum also falls back to 1. With that value, the minimum and maximum can
				// coincide.
				return 1.0d;
			}
		}
		/// <summary>
		/// Returns or sets the maximum valid zoom factor.
		/// </summary>
		public double WindowZoomMaximum
		{
			get { return (double)this.GetValue(XamMap.WindowZoomMaximumProperty); }
			set { this.SetValue(XamMap.WindowZoomMaximumProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="WindowZoomMaximum"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowZoomMaximumProperty =
			DependencyProperty.Register("WindowZoomMaximum", typeof(double),
			typeof(XamMap),
			new PropertyMetadata(100.0d, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("WindowZoomMaximum", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Returns or sets a number that is used as a base in computing zoom scales.
		/// </summary>
		public double WindowZoomBase
		{
			get { return (double)this.GetValue(XamMap.WindowZoomBaseProperty); }
			set { this.SetValue(XamMap.WindowZoomBaseProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="WindowZoomBase"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowZoomBaseProperty =
			DependencyProperty.Register("WindowZoomBase", typeof(double),
			typeof(XamMap),
			new PropertyMetadata(1.3d, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				map.OnPropertyChanged("WindowZoomBase", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Updates the <see cref="WindowCenter"/> and <see cref="WindowScale"/>
		/// so that the current window equals the <see cref="ActualWorldRect"/>.
		/// </summary>
		public void WindowFit()
		{
			this.WindowFit(false);
		}

		internal void WindowHome(bool forceSuspendAnimation)
		{
			// Zoom out animation is very slow regardless, so suppress it when the map is located too far.
			if (this.WindowScale > MaxWindowScaleWithAnimationForWindowHome || forceSuspendAnimation)
			{
				this.SuspendAnimation = true;
				this.WindowFit();
				this.SuspendAnimation = false;
			}
			else
				this.WindowFit();
		}

		const double MaxWindowScaleWithAnimationForWindowHome = 3200.0d;

		internal bool SuspendAnimation;

		/// <summary>
		/// Pushes the current window so that WindowPop can return to it. Without a viewport matrix,
		/// cue = true defers the fit to the next viewport SizeChanged. The public WindowFit()
		/// passes false, so it does nothing before layout.
		/// </summary>
		private void WindowFit(bool cue)
		{
			Rect wRect = this.ActualWorldRect;

			if (this.HasViewportMatrix)
			{
				this.WindowPush();
				this.WindowRect = wRect;
				this.WindowFitPending = false;
			}
			else
			{
				if (cue)
					this.WindowFitPending = true;
			}
		}

		private bool WindowFitPending { get; set; }
		
		/// <summary>
		/// Updates the <see cref="WindowCenter"/> and <see cref="WindowScale"/>
		/// so that the current window equals the specified <see cref="MapElement.WorldRect"/>.
		/// </summary>
		public void WindowFit(MapElement element)
		{
			// Does not check for a viewport matrix. If the scale cannot be computed, the
			// WindowRect setter ignores the rectangle, but the push has already happened.
			if (!element.WorldRect.IsEmpty)
			{
				this.WindowPush();
				this.WindowRect = element.WorldRect;
			}
		}

		/// <summary>
		/// Zooms the <see cref="WindowRect"/> in the <see cref="WindowZoomBase"/>.
		/// </summary>
		public void ZoomIn()
		{
			this.WindowPush();

			// One zoom step multiplies the scale by WindowZoomBase; from scale 1, ZoomIn gives
			// 1.3. The window is pushed even when the zoom limit leaves the scale unchanged.
			this.WindowScale = this.ZoomToScale(this.ScaleToZoom(this.WindowScale) + 1.0d);
		}

		/// <summary>
		/// Zooms the <see cref="WindowRect"/> out in the <see cref="WindowZoomBase"/>.
		/// </summary>
		public void ZoomOut()
		{
			this.WindowPush();

			this.WindowScale = this.ZoomToScale(this.ScaleToZoom(this.WindowScale) - 1.0d);
		}

		internal Rect ZoomRect
		{
			// Write-only; each assignment raises ZoomRectChanged with the rectangle.
			set { this.OnZoomRectChanged(new MapRectChangedEventArgs(value)); }
		}

		internal Rect DragRect
		{
			set { this.OnDragRectChanged(new MapRectChangedEventArgs(value)); }
		}

		/// <summary>
		/// Pans the window to the west.
		/// </summary>
		public void WindowPanWest()
		{
			Rect oldRect = this.WindowRect;
			if (!oldRect.IsEmpty)
			{
				this.WindowPush();

				// Each pan step moves the center by 10% of the current window width or height.
				this.WindowCenter = new Point(this.WindowCenter.X - this.WindowRect.Width * 0.1, this.WindowCenter.Y);
			}
		}

		/// <summary>
		/// Pans the window to the south.
		/// </summary>
		public void WindowPanSouth()
		{
			Rect oldRect = this.WindowRect;
			if (!oldRect.IsEmpty)
			{
				this.WindowPush();

				// In these world coordinates south is +Y, so panning south increases Y.
				this.WindowCenter = new Point(this.WindowCenter.X, this.WindowCenter.Y + this.WindowRect.Height * 0.1);
			}
		}

		/// <summary>
		/// Pans the window to the east.
		/// </summary>
		public void WindowPanEast()
		{
			Rect oldRect = this.WindowRect;
			if (!oldRect.IsEmpty)
			{
				this.WindowPush();

				this.WindowCenter = new Point(this.WindowCenter.X + this.WindowRect.Width * 0.1, this.WindowCenter.Y);
			}
		}

		/// <summary>
		/// Pans the window to the north.
		/// </summary>
		public void WindowPanNorth()
		{
			Rect oldRect = this.WindowRect;
			if (!oldRect.IsEmpty)
			{
				this.WindowPush();

				this.WindowCenter = new Point(this.WindowCenter.X, this.WindowCenter.Y - this.WindowRect.Height * 0.1);
			}
		}

		/// <summary>
		/// Pans the window to center the provided element.
		/// </summary>
		public void WindowPan(MapElement element)
		{
			Rect oldRect = this.WindowRect;
			if (!oldRect.IsEmpty)
			{
				if (!element.WorldRect.IsEmpty)
				{
					this.WindowPush();

					this.WindowCenter = RectUtil.GetCenter(element.WorldRect);
				}
			}
		}

		/// <summary>
		/// Pushes the current window onto the window stack.
		/// </summary>
		/// <remarks>
		/// <para>When the <see cref="WindowRect"/> is popped off the 
		/// <see cref="WindowStack"/>, it becomes the new window rectangle.</para>
		/// </remarks>
		public void WindowPush()
		{
			// An empty window is never pushed, so WindowPop never restores Empty. The stack has no
			// size limit.
			Rect oldRect = this.WindowRect;
			if (!oldRect.IsEmpty)
				this.WindowStack.Push(oldRect);
		}

		/// <summary>
		/// Pops a window context off of the <see cref="WindowStack"/>.
		/// </summary>
		public void WindowPop()
		{
			// Does nothing on an empty stack.
			if (this.WindowStack.Count > 0)
				this.WindowRect = this.WindowStack.Pop();
		}

		private Stack<Rect> WindowStack;

		/// <summary>
		/// Returns or sets the tile source to be used as a background image in the XamMap
		/// </summary>
		public virtual MapTileSource MapTileSource
		{
			get { return (MapTileSource)this.GetValue(XamMap.MapTileSourceProperty); }
			set { this.SetValue(XamMap.MapTileSourceProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="MapTileSource"/> dependency property
		/// </summary>
		public static readonly DependencyProperty MapTileSourceProperty =
			DependencyProperty.Register("MapTileSource", typeof(MapTileSource),
			typeof(XamMap),
			new PropertyMetadata((object)null, (sender, e) =>
				{
				XamMap map = sender as XamMap;
				// Viewport is assigned in the constructor and only there, so it is always set
				// here.
				if (map.Viewport.MultiScaleImage != null)
				{
					map.Viewport.MultiScaleImage.Source = (XamMultiScaleTileSource)map.MapTileSource;
					map.Viewport.MultiScaleImage.Visibility = map.MapTileSource != null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
					// when the window is not set, the multi scale image doesn't display. Therefore we'll explictly set the image's bounds to match the default bounds of the of the tile images.
					Rect windowRect = map.WindowRect;
					// With no window yet, the whole tile image is shown starting from its origin.
					if (windowRect == System.Windows.Rect.Empty)
					{
						map.Viewport.MultiScaleImage.ViewportWidth = 1.0;
						map.Viewport.MultiScaleImage.ViewportOrigin = new System.Windows.Point(0.0, 0.0);
					}
					else
					{
						Point topLeft = map.MapProjection.ProjectToMap(new Point(-180, -85.05112878));
						Point bottomRight = map.MapProjection.ProjectToMap(new Point(180, 85.05112878));

						double width = bottomRight.X - topLeft.X;
						double height = topLeft.Y - bottomRight.Y;

						if (width > 0 && height > 0)
						{
							Rect imageBounds = new Rect(topLeft.X, bottomRight.Y, bottomRight.X - topLeft.X, topLeft.Y - bottomRight.Y);

							// ViewportWidth is the window width as a fraction of the image width,
							// and the origin is the window's top-left as a fraction of the image.
							// An image 2 wide with a window 0.5 wide gives a ViewportWidth of
							// 0.25.
							double scalingFactor = imageBounds.Width / windowRect.Width;
							double x = (windowRect.Left - imageBounds.Left) / imageBounds.Width;
							double y = (windowRect.Top - imageBounds.Top) / imageBounds.Height;
							map.Viewport.MultiScaleImage.ViewportWidth = 1.0 / scalingFactor;
							map.Viewport.MultiScaleImage.ViewportOrigin = new System.Windows.Point(x, y);
						}
					}
				}
				map.OnPropertyChanged("MapTileSource", e.OldValue, e.NewValue);
			}));

		private double ClampZoom(double zoom)
		{
			if (double.IsNaN(zoom))
				zoom = 0.0d;
			return MathUtil.Clamp(zoom, this.ActualWindowZoomMinimum, this.ActualWindowZoomMaximum);
		}

		/// <summary>
		/// The cap applies only when there is at least one layer; with no layers, any scale passes
		/// through.
		/// </summary>
		private double ClampScale(double scale)
		{
			if (this.Layers != null && this.Layers.Count > 0)
			{
				return Math.Min(scale, XamMap.MaxScaleValue);
			}
			else
				return scale;
		}

		internal double ClampedWindowZoomMaximum()
		{
			// The round trip makes the maximum reflect the MaxScaleValue cap. With base 1.3 and
			// maximum zoom 100, 1.3^100 is capped to 4.07e6, which gives a zoom of about 58.
			// Without layers, the result is the stated maximum.
			double zMax = this.ScaleToZoom(this.ZoomToScale(this.WindowZoomMaximum));

			return zMax;
		}

		/// <summary>
		/// Converts the supplied scale to a zoom factor.
		/// </summary>
		public double ScaleToZoom(double scale)
		{
			// Zoom is the logarithm of the scale in base WindowZoomBase. A NaN, infinite or
			// non-positive scale, and any scale at or below 1, becomes zoom 0. A base at or below
			// 1, NaN or infinite falls back to 1.3. For example, scale 1.69 with base 1.3 gives
			// zoom 2.
			double zBase = this.WindowZoomBase;

			if (double.IsNaN(scale) || double.IsPositiveInfinity(scale) || scale <= 1.0d)
				scale = 1.0d;

			if (double.IsNaN(zBase) || double.IsPositiveInfinity(zBase) || zBase <= 1.0d)
				zBase = 1.3d;

			return this.ClampZoom(Math.Log(scale) / Math.Log(zBase));
		}

		/// <summary>
		/// Converts the supplied zoom factor to a scale.
		/// </summary>
		public double ZoomToScale(double zoom)
		{
			double zBase = this.WindowZoomBase;

			if (double.IsNaN(zBase) || double.IsPositiveInfinity(zBase) || zBase <= 1.0d)
				zBase = 1.3d;

			// Zoom is clamped to the zoom limits, with NaN treated as 0, before the power is
			// taken. The resulting scale is then capped as well.
			return ClampScale(Math.Pow(zBase, this.ClampZoom(zoom)));
		}

		/// <summary>
		/// The event raised when the mouse moves on top of the <see cref="XamMap"/>.
		/// </summary>
		public event MapMouseEventHandler MapMouseMove;

		/// <summary>
		/// Raises the <see cref="MapMouseMove"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapMouseEventArgs"/> containing the event data.
		/// </param>
		internal virtual void OnMapMouseMove(MapMouseEventArgs e)
		{
			if (this.MapMouseMove != null)
				this.MapMouseMove(this, e);
		}

		/// <summary>
		/// The event raised when the left mouse button is down on top of the <see cref="XamMap"/>.
		/// </summary>
		public event MapMouseButtonEventHandler MapMouseLeftButtonDown;

		/// <summary>
		/// Raises the <see cref="MapMouseLeftButtonDown"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapMouseButtonEventArgs"/> containing the event data.
		/// </param>
		internal virtual void OnMapMouseLeftButtonDown(MapMouseButtonEventArgs e)
		{
			if (this.MapMouseLeftButtonDown != null)
				this.MapMouseLeftButtonDown(this, e);
		}

		/// <summary>
		/// The event raised when the left mouse button goes up on top of the <see cref="XamMap"/>.
		/// </summary>
		public event MapMouseButtonEventHandler MapMouseLeftButtonUp;

		/// <summary>
		/// Raises the <see cref="MapMouseLeftButtonUp"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapMouseButtonEventArgs"/> containing the event data.
		/// </param>
		internal virtual void OnMapMouseLeftButtonUp(MapMouseButtonEventArgs e)
		{
			if (this.MapMouseLeftButtonUp != null)
				this.MapMouseLeftButtonUp(this, e);
		}

		/// <summary>
		/// The event raised when a property of a <see cref="MapElement"/> has changed.
		/// </summary>
		public event PropertyChangedEventHandler ElementPropertyChanged;

		/// <summary>
		/// Raises the <see cref="ElementPropertyChanged"/> event.
		/// </summary>
		/// <param name="element">
		/// The subject element whose property changed.
		/// </param>
		/// <param name="name">
		/// The name of the element's property that changed.
		/// </param>
		/// <param name="oldValue">
		/// The property's old value.
		/// </param>
		/// <param name="newValue">
		/// The property's new value.
		/// </param>
		internal virtual void OnElementPropertyChanged(MapElement element, string name, object oldValue, object newValue)
		{
			if (this.ElementPropertyChanged != null)
				this.ElementPropertyChanged(element, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// The event raised when a <see cref="MapElement"/> has been clicked (i.e. a left mouse down and up in the same place).
		/// </summary>
		public event MapElementClickEventHandler ElementClick;

		/// <summary>
		/// Raises the <see cref="ElementClick"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapElementClickEventArgs"/> containing the event data.
		/// </param>
		internal virtual void OnElementClick(MapElementClickEventArgs e)
		{
			if (this.ElementClick != null)
				this.ElementClick(this, e);
		}

		/// <summary>
		/// The event raised when the mouse starts hovering over a <see cref="MapElement"/>.
		/// </summary>
		public event MapElementHoverEventHandler ElementHover;

		/// <summary>
		/// Raises the <see cref="ElementHover"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapElementHoverEventArgs"/> containing the event data.
		/// </param>
		internal virtual void OnElementHover(MapElementHoverEventArgs e)
		{
			var element = e.Element;

			// The highlight plays only when both the map and the element allow hovering. An
			// existing storyboard is run forward rather than recreated.
			if (this.ElementHoverAction != ElementHoverAction.None && 
				element.HoverBehavior != ElementHoverAction.None)
			{
				
				if (element.Visual.HoverStoryboard != null)
				{
					element.Visual.HoverStoryboard.Forward();
				}
				else
				{
					element.Visual.HoverStoryboard = new HoverStoryboard(element);
					element.Visual.HoverStoryboard.Begin();
				}
			}

			if (this.ElementHover != null)
				this.ElementHover(this, e);
		}

		/// <summary>
		/// The event raised when the mouse stops hovering over a <see cref="MapElement"/>.
		/// </summary>
		public event MapElementHoverEventHandler ElementUnhover;

		/// <summary>
		/// Raises the <see cref="ElementUnhover"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapElementHoverEventArgs"/> containing the event data.
		/// </param>
		internal virtual void OnElementUnhover(MapElementHoverEventArgs e)
		{
			var element = e.Element;

			if (this.ElementHoverAction != ElementHoverAction.None &&
				element.Visual != null &&
				element.Visual.HoverStoryboard != null)
			{
				// Unhover reverses the hover storyboard, so the element returns to its unhovered
				// look.
				element.Visual.HoverStoryboard.Reverse();
			}

			if (this.ElementUnhover != null)
				this.ElementUnhover(this, e);
		}

		/// <summary>
		/// The event raised when the selection of <see cref="MapElement"/>'s within the
		/// <see cref="Layers"/> has changed.
		/// </summary>
		public event MapSelectionChangedEventHandler SelectionChanged;

		/// <summary>
		/// Raises the <see cref="SelectionChanged"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapSelectionChangedEventArgs"/> containing the event data.
		/// </param>
		internal virtual void OnSelectionChanged(MapSelectionChangedEventArgs e)
		{
			if (this.SelectionChanged != null)
				this.SelectionChanged(this, e);
		}

		/// <summary>
		/// The event raised when the bounds of the rectangle hovering over the <see cref="XamMap"/> has changed.
		/// </summary>
		public event MapRectChangedEventHandler ZoomRectChanged;

		/// <summary>
		/// Raises the <see cref="ZoomRectChanged"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapRectChangedEventArgs"/> containing the event data.
		/// </param>
		internal virtual void OnZoomRectChanged(MapRectChangedEventArgs e)
		{
			if (this.ZoomRectChanged != null)
				this.ZoomRectChanged(this, e);
		}

		/// <summary>
		/// The event raised when the bounds of the rectangle hovering over the <see cref="XamMap"/> has changed.
		/// </summary>
		public event MapRectChangedEventHandler DragRectChanged;

		/// <summary>
		/// Raises the <see cref="DragRectChanged"/> event.
		/// </summary>
		/// <param name="e">
		/// The <see cref="MapRectChangedEventArgs"/> containing the event data.
		/// </param>
		internal virtual void OnDragRectChanged(MapRectChangedEventArgs e)
		{
			if (this.DragRectChanged != null)
				this.DragRectChanged(this, e);
		}

		/// <summary>
		/// The event that is raised when the <see cref="WindowRect"/> has changed.
		/// </summary>
		public event MapWindowRectChangedEventHandler WindowRectChanged;

		/// <summary>
		/// Raises the <see cref="WindowRectChanged"/> event.
		/// </summary>
		/// <param name="e">
		/// Contains event data.
		/// </param>
		internal virtual void OnWindowRectChanged(MapWindowRectChangedEventArgs e)
		{
			if (this.WindowRectChanged != null)
				this.WindowRectChanged(this, e);
		}

		/// <summary>
		/// The event that is raised when the <see cref="ActualWorldRect"/> has changed.
		/// </summary>
		public event MapWorldRectChangedEventHandler ActualWorldRectChanged;

		/// <summary>
		/// Raises the <see cref="ActualWorldRectChanged"/> event.
		/// </summary>
		/// <param name="e">
		/// Contains event data.
		/// </param>
		internal virtual void OnActualWorldRectChanged(MapWorldRectChangedEventArgs e)
		{
			if (this.ActualWorldRectChanged != null)
				this.ActualWorldRectChanged(this, e);
		}

		/// <summary>
		/// Gets/sets an enum indicating the visual behavior of the map elements when a mouse hovers over them.
		/// </summary>
		public ElementHoverAction ElementHoverAction
		{
			get { return (ElementHoverAction)this.GetValue(XamMap.ElementHoverActionProperty); }
			set { this.SetValue(XamMap.ElementHoverActionProperty, value); }
		}

		/// <summary>
		/// This property has no change callback, so changing it does not raise PropertyChanged.
		/// </summary>
		public static readonly DependencyProperty ElementHoverActionProperty = DependencyProperty.Register("ElementHoverAction",
			typeof(ElementHoverAction), typeof(XamMap),			
			new PropertyMetadata(ElementHoverAction.Highlight));

		/// <summary>
		/// Creates and returns <see cref="AutomationPeer"/> implementation
		/// appropriate for the <see cref="XamMap"/>.
		/// </summary>
		/// <returns>
		/// Returns an <see cref="XamMapAutomationPeer"/>.
		/// </returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{

			return new XamMapAutomationPeer(this);
		}

		#region Static

		/// <summary>
		/// Adds the <see cref="Assembly"/> to the list of assemblies available to <see cref="SR"/>.
		/// </summary>
		/// <param name="name">
		/// The name of the resource to add
		/// </param>
		/// <param name="assembly">
		/// The assembly where the resource resides.
		/// </param>
		public static void RegisterResources(string name, Assembly assembly)
		{
			SR.AddResource(name, assembly);
		}

		/// <summary>
		/// Removes a previously registered resource.
		/// </summary>
		/// <param name="name">
		/// The name of the resource to remove
		/// </param>
		public static void UnregisterResources(string name)
		{
			SR.RemoveResource(name);
		}

		#endregion

	}
}
