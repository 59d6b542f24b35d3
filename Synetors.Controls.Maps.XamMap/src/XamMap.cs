namespace Synetors.Controls.Maps
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Markup;
	using System.Windows.Media;
	using Synetors.Controls.Maps.AutomationPeers;
	using Synetors.Controls;
	using Synetors;
	using Synetors.Themes;
	using Synetors.Windows;
	using Synetors.Windows.Licensing;

	/// <summary>
	/// A control that can display multiscale tile background.
	/// </summary>
	[TemplatePart(Name = "RootElement", Type = typeof(System.Windows.Controls.ContentPresenter))]
	[ContentProperty("LogicalChildren")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[UltraLicense("XamMap", UltraLicenseAttribute.WpfProductType.InDevelopment)]
	public class XamMap : Control, ILogicalObject, INotifyPropertyChanged
	{
		#region Constants

		/// <summary>
		/// Upper bound on the window scale, enforced by ClampScale only while the map has at least
		/// one layer.
		/// </summary>
		private const double MaxScaleValue = 4073494d;
		/// <summary>
		/// Window scale above which WindowHome fits the window without animation.
		/// </summary>
		private const double MaxWindowScaleWithAnimationForWindowHome = 3200d;

		#endregion // Constants

		#region Members

		/// <summary>
		/// Layers with a reader that are still waiting to be imported. Null before the first load
		/// and after the last import.
		/// </summary>
		private Stack<MapLayer> todo;

		#endregion // Members

		#region Static

		private static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register("IsSelectable", typeof(bool), typeof(XamMap),
																										new PropertyMetadata(true, (sender, e) => (sender as XamMap).OnPropertyChanged("IsSelectable", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="IsClickable"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsClickableProperty = DependencyProperty.Register("IsClickable", typeof(bool), typeof(XamMap),
																						new PropertyMetadata(true, (sender, e) => (sender as XamMap).OnPropertyChanged("IsClickable", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="IsPannable"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsPannableProperty = DependencyProperty.Register("IsPannable", typeof(bool), typeof(XamMap),
																										new PropertyMetadata(true, (sender, e) => (sender as XamMap).OnPropertyChanged("IsPannable", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="IsZoomable"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsZoomableProperty = DependencyProperty.Register("IsZoomable", typeof(bool), typeof(XamMap),
																										new PropertyMetadata(true, (sender, e) => (sender as XamMap).OnPropertyChanged("IsZoomable", e.OldValue, e.NewValue)));

		private const string RootElementName = "RootElement";

		/// <summary>
		/// Identifies the <see cref="MapProjectionType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MapProjectionTypeProperty = DependencyProperty.Register("MapProjectionType", typeof(ProjectionType), typeof(XamMap),
																											new PropertyMetadata(ProjectionType.SphericalMercator, OnMapProjectionTypeChanged));

		/// <summary>
		/// Identifies the <see cref="LogicalChildren"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LogicalChildrenProperty = DependencyProperty.Register("LogicalChildren", typeof(ObservableCollection<FrameworkElement>), typeof(XamMap),
																										new PropertyMetadata(OnLogicalChildrenChanged));

		/// <summary>
		/// Identifies the <see cref="GridDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GridDisplayModeProperty = DependencyProperty.Register("GridDisplayMode", typeof(MapGridDisplayMode), typeof(XamMap),
																										new PropertyMetadata(MapGridDisplayMode.Front, (sender, e) =>
																										{
																											// The viewport keeps its own grid mode, so the new
																											// value is pushed to it here. The Viewport setter
																											// copies it at assignment.
																											var xamMap = sender as XamMap;
																											{
																												if (xamMap.Viewport != null)
																												{
																													xamMap.Viewport.GridDisplayMode = (MapGridDisplayMode)e.NewValue;
																												}
																												(sender as XamMap).OnPropertyChanged("GridDisplayMode", e.OldValue, e.NewValue);
																											}
																										}));

		/// <summary>
		/// Identifies the <see cref="Layers"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LayersProperty = DependencyProperty.Register("Layers", typeof(ObservableCollection<MapLayer>), typeof(XamMap),
																										new PropertyMetadata(OnLayersChanged));
		#endregion // Static

		#region Viewport

		private MapViewport _viewport;

		/// <summary>
		/// Identifies the <see cref="ViewportMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewportMarginProperty = DependencyProperty.Register("ViewportMargin", typeof(Thickness), typeof(XamMap),
																										new PropertyMetadata(new PropertyChangedCallback((sender, e) =>
																										(sender as XamMap).OnPropertyChanged("ViewportMargin", e.OldValue, e.NewValue))));

		/// <summary>
		/// Identifies the <see cref="ViewportBorderCornerRadius"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewportBorderCornerRadiusProperty = DependencyProperty.Register("ViewportBorderCornerRadius", typeof(CornerRadius), typeof(XamMap),
																														new PropertyMetadata(new PropertyChangedCallback((sender, e) =>
																														(sender as XamMap).OnPropertyChanged("ViewportBorderCornerRadius", e.OldValue, e.NewValue))));

		/// <summary>
		/// Identifies the <see cref="ViewportBorderThickness"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewportBorderThicknessProperty = DependencyProperty.Register("ViewportBorderThickness", typeof(Thickness), typeof(XamMap),
																														new PropertyMetadata(new PropertyChangedCallback((sender, e) =>
																														(sender as XamMap).OnPropertyChanged("ViewportBorderThickness", e.OldValue, e.NewValue))));

		/// <summary>
		/// Identifies the <see cref="ViewportBorderBrush"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewportBorderBrushProperty = DependencyProperty.Register("ViewportBorderBrush", typeof(Brush), typeof(XamMap),
																													new PropertyMetadata(new PropertyChangedCallback((sender, e) =>
																													(sender as XamMap).OnPropertyChanged("ViewportBorderBrush", e.OldValue, e.NewValue))));

		/// <summary>
		/// Identifies the <see cref="ViewportBackground"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewportBackgroundProperty = DependencyProperty.Register("ViewportBackground", typeof(Brush), typeof(XamMap),
																											new PropertyMetadata(new PropertyChangedCallback((sender, e) =>
																											(sender as XamMap).OnPropertyChanged("ViewportBackground", e.OldValue, e.NewValue))));


		#endregion // Viewport

		#region Window

		/// <summary>
		/// Identifies the <see cref="WindowAnimationMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowAnimationModeProperty = DependencyProperty.Register("WindowAnimationMode", typeof(MapWindowAnimationMode), typeof(XamMap),
																														new PropertyMetadata(MapWindowAnimationMode.Linear, (sender, e) =>
																														(sender as XamMap).OnPropertyChanged("WindowAnimationMode", e.OldValue, e.NewValue)));
		
		/// <summary>
		/// Set by WindowHome around a fit so that the window change is applied without animation.
		/// </summary>
		internal bool SuspendAnimation = false;

		/// <summary>
		/// Identifies the <see cref="WindowAnimationDuration"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowAnimationDurationProperty = DependencyProperty.Register("WindowAnimationDuration", typeof(TimeSpan), typeof(XamMap),
																														new PropertyMetadata(TimeSpan.FromMilliseconds(700), (sender, e) =>
																														(sender as XamMap).OnPropertyChanged("WindowAnimationDuration", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="WindowZoomMinimum"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowZoomMinimumProperty = DependencyProperty.Register("WindowZoomMinimum", typeof(double), typeof(XamMap),
																									new PropertyMetadata(0d, (sender, e) => (sender as XamMap).OnPropertyChanged("WindowZoomMinimum", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="WindowZoomMaximum"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowZoomMaximumProperty = DependencyProperty.Register("WindowZoomMaximum", typeof(double), typeof(XamMap),
																									new PropertyMetadata(100d, (sender, e) => (sender as XamMap).OnPropertyChanged("WindowZoomMaximum", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="WindowZoomBase"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowZoomBaseProperty = DependencyProperty.Register("WindowZoomBase", typeof(double), typeof(XamMap),
																									new PropertyMetadata(1.3d, (sender, e) => (sender as XamMap).OnPropertyChanged("WindowZoomBase", e.OldValue, e.NewValue)));

		private Projection projection = ProjectionUtil.Projection(ProjectionType.SphericalMercator);
		private bool isAutoWorldRect = true;
		private Rect worldRect = Rect.Empty;
		private Rect autoWorldRect = Rect.Empty;
		private double windowScale = 1d;
		private Point windowCenter = new Point(0, 0);

		/// <summary>
		/// View history used by WindowPush and WindowPop. It holds only non-empty rects.
		/// </summary>
		private Stack<Rect> WindowStack;

		#endregion // Window

		#region MapTileSource

		/// <summary>
		/// Identifies the <see cref="MapTileSource"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MapTileSourceProperty = DependencyProperty.Register("MapTileSource", typeof(MapTileSource), typeof(XamMap),
																											new PropertyMetadata(null, (sender, e) =>
																											{
																												var xamMap = sender as XamMap;
																												if (xamMap.Viewport.MultiScaleImage != null)
																												{
																													xamMap.Viewport.MultiScaleImage.Source = xamMap.MapTileSource as XamMultiScaleTileSource;
																													xamMap.Viewport.MultiScaleImage.Visibility = xamMap.MapTileSource != null ? Visibility.Visible : Visibility.Collapsed;
																													var windowRect = xamMap.WindowRect;

																													// With no window yet, the whole tile image is shown
																													// from its top-left corner.
																													if (windowRect == Rect.Empty)
																													{
																														xamMap.Viewport.MultiScaleImage.ViewportWidth = 1;
																														xamMap.Viewport.MultiScaleImage.ViewportOrigin = new Point(0, 0);
																													}
																													else
																													{
																														// The tile image is taken to cover the map area
																														// between the projections of these two corners. The
																														// Y difference is taken as min minus max because a
																														// larger latitude projects to a smaller map Y. The
																														// positivity check skips the sync for any projection
																														// where that does not hold.
																														var minLoc = xamMap.MapProjection.ProjectToMap(new Point(-180, -85.05112878));
																														var maxLoc = xamMap.MapProjection.ProjectToMap(new Point(180, 85.05112878));

																														var width = maxLoc.X - minLoc.X;
																														var height = minLoc.Y - maxLoc.Y;
																														if (width > 0d && height > 0d)
																														{
																															// Maps the window onto the tile image's normalised
																															// coordinates. Example: the tiles span 100 units
																															// wide from x = 0, and the window is 25 wide
																															// starting at x = 50. Then scale = 4, ViewportWidth
																															// = 0.25 and origin X = 0.5.
																															var mapsArea = new Rect(minLoc.X, maxLoc.Y, maxLoc.X - minLoc.X, minLoc.Y - maxLoc.Y);
																															var scale = mapsArea.Width / windowRect.Width;
																															var left = (windowRect.Left - mapsArea.Left) / mapsArea.Width;
																															var top = (windowRect.Top - mapsArea.Top) / mapsArea.Height;

																															xamMap.Viewport.MultiScaleImage.ViewportWidth = 1 / scale;
																															xamMap.Viewport.MultiScaleImage.ViewportOrigin = new Point(left, top);
																														}
																													}
																												}

																												xamMap.OnPropertyChanged("MapTileSource", e.OldValue, e.NewValue);
																											}));

		#endregion // MapTileSource

		#region ElementHoverAction

		/// <summary>
		/// Identifies the <see cref="ElementHoverAction"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ElementHoverActionProperty = DependencyProperty.Register("ElementHoverAction", typeof(ElementHoverAction), typeof(XamMap),
																											new PropertyMetadata(ElementHoverAction.Highlight));

		#endregion // ElementHoverAction

		#region Constructors

		/// <summary>
		/// Initializes XamMap class instance
		/// </summary>
		public XamMap()
		{

			// set this for what style we are
			this.DefaultStyleKey = typeof(XamMap);

			// LogicalChildren must exist before Viewport is assigned, because the Viewport setter
			// removes the previous viewport from this collection.
			this.LogicalChildren = new ObservableCollection<FrameworkElement>();
			this.Layers = new MapLayerCollection();

			this.WindowStack = new Stack<Rect>();
			// A NaN centre marks that no view has been set. FitWindowToElements relies on this to
			// choose between fitting and restoring.
			this.WindowCenter = new Point(double.NaN, double.NaN);
			this.WindowScale = double.NaN;

			this.StateMachine = new MapStateMachine(this);

			this.Loaded += new RoutedEventHandler(this.XamMap_Loaded);
			MapViewport viewport = new MapViewport();
			// These bindings make the viewport's background, border and margin follow the map's
			// Viewport properties.
			viewport.SetBinding(MapViewport.BackgroundProperty, new Binding { Source = this, Path = new PropertyPath("ViewportBackground") });
			viewport.SetBinding(MapViewport.BorderThicknessProperty, new Binding { Source = this, Path = new PropertyPath("ViewportBorderThickness") });
			viewport.SetBinding(MapViewport.BorderBrushProperty, new Binding { Source = this, Path = new PropertyPath("ViewportBorderBrush") });
			viewport.SetBinding(MapViewport.MarginProperty, new Binding { Source = this, Path = new PropertyPath("ViewportMargin") });
			this.Viewport = viewport;

			Utilities.ValidateLicense(typeof(XamMap), this);
		}

		/// <summary>
		/// Initializes XamMap class
		/// </summary>
		static XamMap()
		{ 
			// register a custom theme
			Synetors.Themes.ThemeManager.RegisterControl(typeof(XamMap));
		}

		/// <summary>
		/// Runs once: the handler removes itself on first load. Layers with a reader are imported
		/// one at a time, chained through Layer_Imported. Because a stack is used, the last layer
		/// in the collection is imported first.
		/// </summary>
		private void XamMap_Loaded(object sender, RoutedEventArgs e)
		{
			this.Loaded -= new RoutedEventHandler(this.XamMap_Loaded);
			this.todo = new Stack<MapLayer>();
			foreach (MapLayer layer in this.Layers)
			{
				if (layer.Reader != null)
				{
					this.todo.Push(layer);
				}
			}
			if (this.todo.Count > 0)
			{
				MapLayer first = this.todo.Pop();
				first.Imported += new MapLayerImportEventHandler(this.Layer_Imported);
				first.ImportAsync(false);
			}
		}

		/// <summary>
		/// Both a normal end and an error advance the chain, so one failed layer does not stop the
		/// rest from importing. Other import actions are ignored here. The handler is removed
		/// before data binding, so a layer is processed once. When the stack is empty it is
		/// released and the window is fitted to the imported data.
		/// </summary>
		private void Layer_Imported(object sender, MapLayerImportEventArgs e)
		{
			MapLayer layer = sender as MapLayer;
			switch (e.Action)
			{
				case MapLayerImportAction.End:
				case MapLayerImportAction.Error:
					layer.Imported -= new MapLayerImportEventHandler(this.Layer_Imported);
					layer.DataBind();

					if(layer.ValueScale != null)
					{
						layer.ValueScale.DoAutoRange();
					}

					if (this.todo.Count > 0)
					{
						layer = this.todo.Pop();
						layer.Imported += new MapLayerImportEventHandler(this.Layer_Imported);
						layer.ImportAsync(false);
					}
					else
					{
						this.todo = null;
						this.FitWindowToElements();
					}
					break;
			}
		}

		#endregion // Constructors

		#region Properties

		#region Internal

		/// <summary>
		/// With no view set yet (a NaN centre or scale), the window is fitted to the world and the
		/// fit is queued if the viewport has no size. Otherwise the stored centre and scale are
		/// reapplied, so a new world rect or viewport size is reflected without losing the user's
		/// view.
		/// </summary>
		internal void FitWindowToElements()
		{
			if (double.IsNaN(this.WindowScale) || double.IsNaN(this.WindowCenter.X) || double.IsNaN(this.WindowCenter.Y))
			{
				this.WindowFit(true);
			}
			else
			{
				this.WindowRect = this.GetWindowRect(this.WindowCenter, this.WindowScale);
			}
		}

		#endregion // Internal

		#region Public

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Event that is raised when a property has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Only the property name is published. The old and new values are not used.
		/// </summary>
		internal void OnPropertyChanged(string name, object oldValue, object newValue)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		#endregion // INotifyPropertyChanged Members

		#region ILogicalObject Members

		/// <summary>
		/// Gets/Sets LogicalParent
		/// </summary>
		public ILogicalObject LogicalParent { get; set; }

		#endregion // ILogicalObject Members

		/// <summary>
		/// Gets/sets StateMachine
		/// </summary>
		internal MapStateMachine StateMachine { get; set; }

		#region IsSelectable
		/// <summary>
		/// Gets or sets whether elements on the <see cref="XamMap"/> are selectable by the end user.
		/// </summary>
		/// <seealso cref="IsSelectableProperty"/>
		/// <seealso cref="IsClickable"/>
		/// <seealso cref="IsPannable"/>
		/// <seealso cref="IsZoomable"/>
		/// <seealso cref="MapProjectionType"/>
		/// <seealso cref="AutoWorldRect"/>
		internal virtual bool IsSelectable
		{
			get
			{
				return (bool)this.GetValue(XamMap.IsSelectableProperty);
			}
			set
			{
				this.SetValue(XamMap.IsSelectableProperty, value);
			}
		}
		#endregion // IsSelectable
		#region IsClickable
		/// <summary>
		/// Gets or sets whether elements on the <see cref="XamMap"/> are clickable by the end user.
		/// </summary>
		/// <seealso cref="IsClickableProperty"/>
		/// <seealso cref="IsPannable"/>
		/// <seealso cref="IsZoomable"/>
		/// <seealso cref="MapProjectionType"/>
		/// <seealso cref="AutoWorldRect"/>
		public virtual bool IsClickable
		{
			get
			{
				return (bool)this.GetValue(XamMap.IsClickableProperty);
			}
			set
			{
				this.SetValue(XamMap.IsClickableProperty, value);
			}
		}
		#endregion // IsClickable

		#region IsPannable
		/// <summary>
		/// Gets or sets whether the <see cref="XamMap"/> is pannable by the end user.
		/// </summary>
		/// <seealso cref="IsPannableProperty"/>
		/// <seealso cref="IsZoomable"/>
		/// <seealso cref="MapProjectionType"/>
		/// <seealso cref="AutoWorldRect"/>
		public virtual bool IsPannable
		{
			get
			{
				return (bool)this.GetValue(XamMap.IsPannableProperty);
			}
			set
			{
				this.SetValue(XamMap.IsPannableProperty, value);
			}
		}
		#endregion // IsPannable
		#region IsZoomable
		/// <summary>
		/// Gets or sets whether the <see cref="XamMap"/> is zoomable by the end user.
		/// </summary>
		/// <seealso cref="IsZoomableProperty"/>
		/// <seealso cref="IsPannable"/>
		/// <seealso cref="MapProjectionType"/>
		/// <seealso cref="AutoWorldRect"/>
		public virtual bool IsZoomable
		{
			get
			{
				return (bool)this.GetValue(XamMap.IsZoomableProperty);
			}
			set
			{
				this.SetValue(XamMap.IsZoomableProperty, value);
			}
		}
		#endregion // IsZoomable

		/// <summary>
		/// Gets a reference to the root panel that arranges child elements. This is the container that arranges the <see cref="MapTiledBackground"/> and the <see cref="XamMap.Viewport"/> element.
		/// </summary>
		public Panel RootPanel { get; private set; }


		/// <summary>
		/// Gets a reference to the root <see cref="ContentPresenter"/> element that wraps the root panel.
		/// </summary>
		public ContentPresenter RootElement { get; private set; }

		/// <summary>
		/// Custom initialization after template is attached.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// A new root panel is created on every template application. The viewport and logical
			// children are taken out of the previous panel before being added, because a WPF
			// element can have only one visual parent.
			base.OnApplyTemplate();
			this.RootElement = this.GetTemplateChild(XamMap.RootElementName) as ContentPresenter;

			if (this.RootElement != null)
			{
				Panel oldParent = this.RootPanel;
				this.RootPanel = new XamDock();
				this.RootElement.Content = this.RootPanel;
				if (this.Viewport != null)
				{
					if (oldParent != null)
					{
						oldParent.Children.Remove(this.Viewport);
					}
					this.RootPanel.Children.Add(this.Viewport);
				}

				this.DoLogicalChildrenChanged(null, this.LogicalChildren, oldParent);
			}
		}

		#region MapProjection

		/// <summary>
		/// Gets or sets the projection to apply when refreshing the map.
		/// </summary>
		public Projection MapProjection
		{
			get
			{
				return this.projection;
			}
			set
			{
				this.projection = value;
			}
		}
		#endregion // MapProjection
		#region MapProjectionType
		/// <summary>
		/// Gets or sets the type of projection to apply when refreshing the map.
		/// </summary>
		/// <seealso cref="MapProjectionTypeProperty"/>
		/// <seealso cref="IsSelectable"/>
		/// <seealso cref="IsPannable"/>
		/// <seealso cref="IsZoomable"/>
		/// <seealso cref="AutoWorldRect"/>
		public ProjectionType MapProjectionType
		{
			get
			{
				return (ProjectionType)this.GetValue(XamMap.MapProjectionTypeProperty);
			}
			set
			{
				this.SetValue(XamMap.MapProjectionTypeProperty, value);
			}
		}
		private static void OnMapProjectionTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as XamMap).OnMapProjectionTypeChanged((ProjectionType)e.OldValue, (ProjectionType)e.NewValue);
		}
		/// <summary>
		/// Switching projection rewrites every stored coordinate in place. Each point is
		/// unprojected with the old projection and reprojected with the new one: layer world rects,
		/// symbol origins, and the bounds and polyline points of path and surface elements.
		/// MapProjection is replaced first. The old instance is kept for the unprojection. Elements
		/// of any other kind are left as they are. When there are no layers nothing is converted
		/// and the window is not refit.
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
					layer.WorldRect = ChangeProjection(oldProjection, newProjection, layer.WorldRect);

					foreach (MapElement element in layer.Elements)
					{
						if (element is SymbolElement)
						{
							SymbolElement symbol = (SymbolElement)element;
							symbol.SymbolOrigin = ChangeProjection(oldProjection, newProjection, symbol.SymbolOrigin);
						}
						else
						{
							if (element is PathElement)
							{
								PathElement path = (PathElement)element;
								path.WorldRect = ChangeProjection(oldProjection, newProjection, path.WorldRect);

								foreach (MapPolyline geometry in path.Polylines)
								{
									for (int i = 0; i < geometry.Count; i++)
									{
										geometry[i] = ChangeProjection(oldProjection, newProjection, geometry[i]);
									}
								}
							}
							else if (element is SurfaceElement)
							{
								SurfaceElement area = (SurfaceElement)element;
								area.WorldRect = ChangeProjection(oldProjection, newProjection, area.WorldRect);

								foreach (MapPolyline geometry in area.Polylines)
								{
									for (int i = 0; i < geometry.Count; i++)
									{
										geometry[i] = ChangeProjection(oldProjection, newProjection, geometry[i]);
									}
								}
							}
						}
					}
				}

				// The world rect must be rebuilt from the converted layer rects before refitting.
				// Otherwise the window would be fitted to bounds in the old projection's
				// coordinates. The refit happens without animation.
				this.UpdateAutoWorldRect();
				this.WindowHome(true);
			}
		}

		/// <summary>
		/// A rect is converted by its four corners only, and the result is their bounding box.
		/// Edges that curve under the new projection can extend past it.
		/// </summary>
		private static Rect ChangeProjection(Projection from, Projection to, Rect rect)
		{
			return PointCollectionUtil.GetBounds(new List<Point>
				{
					to.ProjectToMap(from.UnprojectFromMap(new Point(rect.Left, rect.Top))),
					to.ProjectToMap(from.UnprojectFromMap(new Point(rect.Left, rect.Bottom))),
					to.ProjectToMap(from.UnprojectFromMap(new Point(rect.Right, rect.Bottom))),
					to.ProjectToMap(from.UnprojectFromMap(new Point(rect.Right, rect.Top)))
				}
			);
		}

		private static Point ChangeProjection(Projection from, Projection to, Point point)
		{
			return to.ProjectToMap(from.UnprojectFromMap(point));
		}

		#endregion // MapProjection

		#region LogicalChildren

		/// <summary>
		/// Gets a collection of logical children. The collection items can be objects such as <see cref="MapLayer" />. Make sure each object is parented by a logical <see cref="ILogicalObject"/> object.
		/// </summary>
		public ObservableCollection<FrameworkElement> LogicalChildren
		{
			get
			{
				return this.GetValue(XamMap.LogicalChildrenProperty) as ObservableCollection<FrameworkElement>;
			}
			private set
			{
				this.SetValue(XamMap.LogicalChildrenProperty, value);
			}
		}
		private static void OnLogicalChildrenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamMap owner = d as XamMap;
			if (e.OldValue != null)
			{
				(e.OldValue as ObservableCollection<FrameworkElement>).CollectionChanged -= owner.LogicalChildren_CollectionChanged;
			}
			if (e.NewValue != null)
			{
				(e.NewValue as ObservableCollection<FrameworkElement>).CollectionChanged += owner.LogicalChildren_CollectionChanged;
			}
			owner.DoLogicalChildrenChanged(e.OldValue as IList, e.NewValue as IList, null);
		}
		/// <summary>
		/// A Reset carries no OldItems, so the panel is cleared directly here. The viewport is put
		/// back, because it lives in the same panel.
		/// </summary>
		private void LogicalChildren_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Reset && this.RootPanel != null)
			{
				this.RootPanel.Children.Clear();
				if (this.Viewport != null)
				{
					this.RootPanel.Children.Add(this.Viewport);
				}
			}
			this.DoLogicalChildrenChanged(e.OldItems, e.NewItems, null);
		}
		/// <summary>
		/// Does nothing until the template has produced RootPanel. OnApplyTemplate then replays all
		/// children. Removed items lose their logical parent, and added items gain this map as
		/// parent. An element already in the panel is not added twice, and it is taken from
		/// oldParent first when one is given.
		/// </summary>
		private void DoLogicalChildrenChanged(IList oldItems, IList newItems, Panel oldParent)
		{
			if (this.RootPanel == null)
			{
				return;
			}
			if (oldItems != null)
			{
				foreach (object item in oldItems)
				{
					if (item is UIElement)
					{
						this.RootPanel.Children.Remove(item as UIElement);
					}
					if (item is ILogicalObject)
					{
						(item as ILogicalObject).LogicalParent = null;
					}
				}
			}
			if (newItems != null)
			{
				foreach (object item in newItems)
				{
					if (item is ILogicalObject)
					{
						(item as ILogicalObject).LogicalParent = this;
					}
					if (item is UIElement)
					{
						UIElement element = item as UIElement;
						if (!this.RootPanel.Children.Contains(element))
						{
							if (oldParent != null)
							{
								oldParent.Children.Remove(element);
							}
							this.RootPanel.Children.Add(element);
						}
					}
				}
			}
		}
		#endregion // LogicalChildren

		#region GridDisplayMode

		/// <summary>
		/// Gets or sets a value that specifies whether the grid is displayed beneath the elements, on top of the elements, or not at all.
		/// </summary>
		/// <seealso cref="GridDisplayModeProperty"/>
		public MapGridDisplayMode GridDisplayMode
		{
			get
			{
				return (MapGridDisplayMode)this.GetValue(XamMap.GridDisplayModeProperty);
			}
			set
			{
				this.SetValue(XamMap.GridDisplayModeProperty, value);
			}
		}
		#endregion // GridDisplayMode

		#region Layers

		/// <summary>
		/// Gets or sets the layers that are plotted on this map data.
		/// </summary>
		/// <seealso cref="LayersProperty"/>
		public MapLayerCollection Layers
		{
			get
			{
				return (MapLayerCollection)this.GetValue(XamMap.LayersProperty);
			}
			set
			{
				this.SetValue(XamMap.LayersProperty, value);
			}
		}
		private static void OnLayersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamMap owner = d as XamMap;
			MapLayerCollection oldLayers = e.OldValue as MapLayerCollection;
			MapLayerCollection newLayers = e.NewValue as MapLayerCollection;
			if (oldLayers != null)
			{
				oldLayers.CollectionChanged -= new NotifyCollectionChangedEventHandler(owner.Layers_CollectionChanged);
			}
			if (newLayers != null)
			{
				newLayers.CollectionChanged += new NotifyCollectionChangedEventHandler(owner.Layers_CollectionChanged);
			}
			owner.OnLayersChanged(new MapLayersChangedEventArgs(oldLayers, newLayers));
		}
		/// <summary>
		/// A Reset carries no OldItems either. The removed layers are instead recovered from the
		/// MapLayer children still under the viewport's root canvas. They are gathered as a
		/// MapLayer list and passed on as the old layers.
		/// </summary>
		private void Layers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			IList oldItems = null;
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				if (this.Viewport != null && this.Viewport.RootCanvas != null)
				{
					oldItems = new List<MapLayer>();
					foreach (object item in this.Viewport.RootCanvas.Children)
					{
						if (item is MapLayer)
						{
							oldItems.Add(item);
						}
					}
				}
			}
			else
			{
				oldItems = e.OldItems;
			}
			this.OnLayersChanged(new MapLayersChangedEventArgs(oldItems, e.NewItems));
		}

		#region LayersChanged

		/// <summary>
		/// Event that is raised when the <see cref="Layers"/> property has changed.
		/// </summary>
		public event MapLayersChangedEventHandler LayersChanged;
		/// <summary>
		/// Raises the <see cref="LayersChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnLayersChanged(MapLayersChangedEventArgs e)
		{
			// Removed layers are unhooked and added layers hooked, so the automatic world rect
			// follows changes to each layer's bounds. That world rect is recomputed before
			// LayersChanged is raised, so handlers see the new ActualWorldRect.
			if (e.OldLayers != null)
			{
				foreach (MapLayer layer in e.OldLayers)
				{
					layer.LogicalParent = null;
					layer.WorldRectChanged -= new MapWorldRectChangedEventHandler(this.layer_WorldRectChanged);
				}
			}
			if (e.NewLayers != null)
			{
				foreach (MapLayer layer in e.NewLayers)
				{
					layer.LogicalParent = this;
					layer.WorldRectChanged += new MapWorldRectChangedEventHandler(this.layer_WorldRectChanged);
				}
			}
			this.UpdateAutoWorldRect();

			if (this.LayersChanged != null)
			{
				this.LayersChanged(this, e);
			}
		}

		private void layer_WorldRectChanged(object sender, MapWorldRectChangedEventArgs e)
		{
			this.UpdateAutoWorldRect();
		}

		#endregion // LayersChanged

		#endregion // Layers

		#region WorldRect

		#region IsAutoWorldRect
		/// <summary>
		/// Gets or sets whether to derive the <see cref="ActualWorldRect"/> from the <see cref="Layers"/>.
		/// </summary>
		/// <seealso cref="IsAutoWorldRect"/>
		/// <seealso cref="WorldRect"/>
		/// <seealso cref="AutoWorldRect"/>
		/// <seealso cref="ActualWorldRect"/>
		public bool IsAutoWorldRect
		{
			get
			{
				return this.isAutoWorldRect;
			}
			set
			{
				// The change event is raised for any switch. When switching into automatic mode
				// with a non-empty world, the window is also moved to the centre of that world at
				// the current scale.
				if (value != this.isAutoWorldRect)
				{
					Rect oldActualWorldRect = this.ActualWorldRect;
					this.isAutoWorldRect = value;
					this.OnActualWorldRectChanged(new MapWorldRectChangedEventArgs(oldActualWorldRect, this.ActualWorldRect));
					Rect actualWorldRect = this.ActualWorldRect;
					if (!actualWorldRect.IsEmpty && this.isAutoWorldRect)
					{
						Point actualWorldCenter = RectUtil.GetCenter(actualWorldRect);
						double width = actualWorldRect.Width / this.WindowScale;
						double height = actualWorldRect.Height / this.WindowScale;
						this.WindowRect = new Rect(
							actualWorldCenter.X - 0.5 * width,
							actualWorldCenter.Y - 0.5 * height,
							width,
							height
						);
					}
				}
			}
		}
		#endregion // IsAutoWorldRect

		#region WorldRect
		/// <summary>
		/// Gets or sets the top-left corner and size of the world.
		/// </summary>
		/// <seealso cref="IsAutoWorldRect"/>
		/// <seealso cref="WorldRect"/>
		/// <seealso cref="AutoWorldRect"/>
		/// <seealso cref="ActualWorldRect"/>
		public Rect WorldRect
		{
			get
			{
				return this.worldRect;
			}
			// An explicit world rect is stored in either mode but is reported as a change only
			// while automatic mode is off.
			set
			{
				Rect oldWorldRect = this.worldRect;
				this.worldRect = value;
				if (!this.IsAutoWorldRect)
				{
					this.OnActualWorldRectChanged(new MapWorldRectChangedEventArgs(oldWorldRect, this.ActualWorldRect));
				}
			}
		}
		#endregion // WorldRect

		#region AutoWorldRect
		/// <summary>
		/// Gets the top-left corner and size of the world.
		/// </summary>
		/// <seealso cref="IsAutoWorldRect"/>
		/// <seealso cref="WorldRect"/>
		/// <seealso cref="AutoWorldRect"/>
		/// <seealso cref="ActualWorldRect"/>
		public Rect AutoWorldRect
		{
			get
			{
				return this.autoWorldRect;
			}
			// The old value is read through ActualWorldRect, and the change is reported only in
			// automatic mode, since only then does this rect reach ActualWorldRect.
			private set
			{
				Rect oldWorldRect = this.ActualWorldRect;
				this.autoWorldRect = value;
				if (this.IsAutoWorldRect)
				{
					this.OnActualWorldRectChanged(new MapWorldRectChangedEventArgs(oldWorldRect, this.ActualWorldRect));
				}
			}
		}
		#endregion // AutoWorldRect
		#region ActualWorldRect
		/// <summary>
		/// Gets the actual top-left corner and size of the world.
		/// </summary>
		/// <seealso cref="IsAutoWorldRect"/>
		/// <seealso cref="WorldRect"/>
		/// <seealso cref="AutoWorldRect"/>
		/// <seealso cref="ActualWorldRect"/>
		public Rect ActualWorldRect
		{
			get
			{
				return this.IsAutoWorldRect ? this.AutoWorldRect : this.WorldRect;
			}
		}
		#endregion // ActualWorldRect
		/// <summary>
		/// Starts from Empty: a union with Empty yields the other rect, and a layer whose rect is
		/// Empty adds nothing. With no layers the automatic world rect is Empty, and the window
		/// rect then stays Empty as well.
		/// </summary>
		internal void UpdateAutoWorldRect()
		{
			Rect autoWorldRect = Rect.Empty;
			foreach (MapLayer layer in this.Layers)
			{
				autoWorldRect.Union(layer.WorldRect);
			}
			this.AutoWorldRect = autoWorldRect;
		}

		#endregion // WorldRect

		#region Viewport

		/// <summary>
		/// Gets the viewport that displays map contents.
		/// </summary>
		public MapViewport Viewport
		{
			get
			{
				return this._viewport;
			}
            // The outgoing viewport is detached completely: it is removed from the logical
            // children, its tile source is cleared and its SizeChanged handler is removed. This
            // keeps it from holding tiles or driving this map. The new viewport is inserted at
            // index 0 so that it draws beneath the other children of the root panel. It takes over
            // the current grid mode and tile source, because it holds its own copies of them.
            private set
			{
				if (_viewport != null)
				{
					this.LogicalChildren.Remove(this._viewport);

                    if (this._viewport.MultiScaleImage != null)
                    {
                        this._viewport.MultiScaleImage.Source = null;
                    }
				}
				var oldViewport = this._viewport;
				if (oldViewport != null)
				{
					oldViewport.SizeChanged -= new SizeChangedEventHandler(this.Viewport_SizeChanged);
				}

				this._viewport = value;

				if (this._viewport != null)
				{
					if (this.RootPanel != null && !this.RootPanel.Children.Contains(this._viewport))
					{
						this.RootPanel.Children.Insert(0, this._viewport);
					}
					this._viewport.LogicalParent = this;
					XamDock.SetEdge(this._viewport, DockEdge.Fill);
					this._viewport.SizeChanged += new SizeChangedEventHandler(this.Viewport_SizeChanged);
					this._viewport.GridDisplayMode = this.GridDisplayMode;

                    if (this._viewport.MultiScaleImage != null)
                    {
                        this._viewport.MultiScaleImage.Source = this.MapTileSource as XamMultiScaleTileSource;
                        this._viewport.MultiScaleImage.Visibility = (this.MapTileSource != null) ? Visibility.Visible : Visibility.Collapsed;
                    }
				}
			}
		}

		#region ViewportMargin
		/// <summary>
		/// Gets or sets the margin of the under tile background.
		/// </summary>
		public Thickness ViewportMargin
		{
			get
			{
				return (Thickness)this.GetValue(XamMap.ViewportMarginProperty);
			}
			set
			{
				this.SetValue(XamMap.ViewportMarginProperty, value);
			}
		}
		#endregion // ViewportMargin
		#region ViewportBorderCornerRadius
		/// <summary>
		/// Gets or sets the corner radius of the under tile background.
		/// </summary>
		public CornerRadius ViewportBorderCornerRadius
		{
			get
			{
				return (CornerRadius)this.GetValue(XamMap.ViewportBorderCornerRadiusProperty);
			}
			set
			{
				this.SetValue(XamMap.ViewportBorderCornerRadiusProperty, value);
			}
		}
		#endregion // ViewportBorderCornerRadius
		#region ViewportBorderThickness
		/// <summary>
		/// Gets or sets the border thickness of the under tile background.
		/// </summary>
		public Thickness ViewportBorderThickness
		{
			get
			{
				return (Thickness)this.GetValue(XamMap.ViewportBorderThicknessProperty);
			}
			set
			{
				this.SetValue(XamMap.ViewportBorderThicknessProperty, value);
			}
		}
		#endregion // ViewportBorderThickness
		#region ViewportBorderBrush
		/// <summary>
		/// Gets or sets the border brush of the under tile background.
		/// </summary>
		public Brush ViewportBorderBrush
		{
			get
			{
				return (Brush)this.GetValue(XamMap.ViewportBorderBrushProperty);
			}
			set
			{
				this.SetValue(XamMap.ViewportBorderBrushProperty, value);
			}
		}
		#endregion // ViewportBorderBrush

		#region ViewportBackground
		/// <summary>
		/// Gets or sets the background of the under tile background.
		/// </summary>
		public Brush ViewportBackground
		{
			get
			{
				return (Brush)this.GetValue(XamMap.ViewportBackgroundProperty);
			}
			set
			{
				this.SetValue(XamMap.ViewportBackgroundProperty, value);
			}
		}
		#endregion // ViewportBackground

		#region ViewportRect

		/// <summary>
		/// Gets the bounding rectangle of the <see cref="XamMap.Viewport"/> element.
		/// </summary>
		public Rect ViewportRect
		{
			get
			{
				if (this.Viewport == null)
				{
					return Rect.Empty;
				}

				return this.Viewport.Rect;
			}
		}

		#endregion // ViewportRect

		/// <summary>
		/// World-to-pixel factor at window scale 1. The smaller axis ratio is used so that the
		/// whole ActualWorldRect fits inside the viewport. Example: viewport 800x600 and world
		/// 400x100 give min(2, 6) = 2. NaN when either rect is empty or the world has no area, or
		/// when the stored window scale is NaN.
		/// </summary>
		internal double ViewportScale
		{
			get
			{
				double scale = double.NaN;
				Rect actualWorldRect = this.ActualWorldRect;
				Rect viewportRect = this.ViewportRect;
				if (!viewportRect.IsEmpty && !actualWorldRect.IsEmpty && actualWorldRect.Width > 0 && actualWorldRect.Height > 0 && !double.IsNaN(this.windowScale))
				{
					scale = System.Math.Min(
						viewportRect.Width / actualWorldRect.Width,
						viewportRect.Height / actualWorldRect.Height);
				}
				return scale;
			}
		}

		#region ViewportMatrix

		internal bool HasViewportMatrix
		{
			get
			{
				Rect viewportRect = this.ViewportRect;
				if (viewportRect.IsEmpty)
				{
					return false;
				}
				if (viewportRect.Width == 0)
				{
					return false;
				}
				if (viewportRect.Height == 0)
				{
					return false;
				}
				Rect actualWorldRect = this.ActualWorldRect;
				if (actualWorldRect.IsEmpty)
				{
					return false;
				}
				if (actualWorldRect.Width == 0)
				{
					return false;
				}
				if (actualWorldRect.Height == 0)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Builds the world-to-pixel transform for a given centre and scale: pixel = (world -
		/// windowCenter) * s + viewportCenter, where s = ViewportScale * windowScale. The inverse
		/// gives world = (pixel - viewportCenter) / s + windowCenter. Example: s = 2, centre (100,
		/// 50), viewport centre (400, 300). World (100, 50) maps to pixel (400, 300), and pixel (0,
		/// 0) maps back to world (-100, -100). Throws when HasViewportMatrix is false or the scale
		/// is NaN, so callers test both first.
		/// </summary>
		internal Matrix ViewportMatrix(Point windowCenter, double windowScale, bool getInversed)
		{
			if (!this.HasViewportMatrix || double.IsNaN(windowScale))
			{
				throw new Exception(SR.GetString("Exception_CannotCreateViewportMatrix"));
			}
			Point viewportCenter = RectUtil.GetCenter(this.ViewportRect);
			double viewportScale = this.ViewportScale * windowScale;
			Matrix result = new Matrix();
			if (getInversed)
			{
				result.M11 = 1 / viewportScale;
				result.M21 = 0;
				result.OffsetX = (windowCenter.X * viewportScale - viewportCenter.X) / viewportScale;
				result.M12 = 0;
				result.M22 = 1 / viewportScale;
				result.OffsetY = (windowCenter.Y * viewportScale - viewportCenter.Y) / viewportScale;
			}
			else
			{
				result.M11 = viewportScale;
				result.M12 = 0;
				result.M21 = 0;
				result.M22 = viewportScale;
				result.OffsetX = -windowCenter.X * viewportScale + viewportCenter.X;
				result.OffsetY = -windowCenter.Y * viewportScale + viewportCenter.Y;
			}
			return result;
		}

		#endregion // ViewportMatrix

		private void Viewport_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (!this.WindowRect.IsEmpty)
			{
				this.OnWindowRectChanged(new MapWindowRectChangedEventArgs(this.WindowRect, this.WindowCenter, this.WindowScale));
			}
			// A fit requested before the viewport was measured is performed as soon as the
			// viewport has a size.
			if (this.WindowFitPending)
			{
				this.WindowFit(true);
			}
		}

		#endregion // Viewport

		#region Window

		#region WindowAnimationMode
		/// <summary>
		/// Gets or sets a behavior for when, and how, to animate the <see cref="XamMap"/> when :
		/// <list type="table">
		/// <listheader>
		/// <term>Value</term>
		/// <description>Description</description>
		/// </listheader>
		/// <item>
		/// <term><see cref="MapWindowAnimationMode.Never"/></term>
		/// <description>change immediately without animating</description>
		/// </item>
		/// <item>
		/// <term><see cref="MapWindowAnimationMode.Always"/></term>
		/// <description>change with animation</description>
		/// </item>
		/// <item>
		/// <term><see cref="MapWindowAnimationMode.Linear"/></term>
		/// <description>change with animation with a duration proportional to the displacement of the center of the <see cref="XamMap"/></description>
		/// </item>
		/// </list>
		/// </summary>
		/// <seealso cref="WindowAnimationModeProperty"/>
		/// <seealso cref="WindowAnimationDuration"/>
		public virtual MapWindowAnimationMode WindowAnimationMode
		{
			get
			{
				return (MapWindowAnimationMode)this.GetValue(XamMap.WindowAnimationModeProperty);
			}
			set
			{
				this.SetValue(XamMap.WindowAnimationModeProperty, value);
			}
		}
		#endregion // WindowAnimationMode
		#region WindowAnimationDuration
		/// <summary>
		/// Gets or sets the duration of any optional animations of the <see cref="XamMap"/> when changing <see cref="WindowRect"/>
		/// that depend on <see cref="WindowAnimationMode"/>.
		/// </summary>
		/// <seealso cref="WindowAnimationDurationProperty"/>
		/// <seealso cref="WindowAnimationMode"/>
		public virtual TimeSpan WindowAnimationDuration
		{
			get
			{
				return (TimeSpan)this.GetValue(XamMap.WindowAnimationDurationProperty);
			}
			set
			{
				this.SetValue(XamMap.WindowAnimationDurationProperty, value);
			}
		}
		#endregion // WindowAnimationDuration

		#region WindowScale
		/// <summary>
		/// Gets or sets the scale of the <see cref="WindowRect"/> calculated with respect to the <see cref="ActualWorldRect"/>.
		/// </summary>
		public double WindowScale
		{
			get
			{
				return this.windowScale;
			}
			set
			{
				// NaN and non-positive values are ignored. The value is capped by ClampScale. The
				// change event is raised only when a window rect can be computed, that is, once
				// the viewport and world have size.
				if (this.windowScale != value
					&& value > 0)
				{
					this.windowScale = this.ClampScale(value);
					if (!this.GetWindowRect(this.WindowCenter, this.WindowScale).IsEmpty)
					{
						this.OnWindowRectChanged(new MapWindowRectChangedEventArgs(this.WindowRect, this.WindowCenter, this.WindowScale));
					}
				}
			}
		}
		#endregion // WindowScale
		#region WindowCenter
		/// <summary>
		/// Gets or sets the center of the <see cref="WindowRect"/> calculated with respect to the <see cref="ActualWorldRect"/>.
		/// </summary>
		public Point WindowCenter
		{
			get
			{
				return this.windowCenter;
			}
			// The change event is raised only when a window rect can be computed from the new
			// centre.
			set
			{
				if (this.windowCenter != value)
				{
					this.windowCenter = value;
					if (!this.GetWindowRect(this.WindowCenter, this.WindowScale).IsEmpty)
					{
						this.OnWindowRectChanged(new MapWindowRectChangedEventArgs(this.WindowRect, this.WindowCenter, this.WindowScale));
					}
				}
			}
		}
		#endregion // WindowCenter
		#region WindowRect

		/// <summary>
		/// Gets or sets the window rect that needs to be displayed in the form of top-left corner and size, relative to the <see cref="ActualWorldRect"/>.
		/// </summary>
		public Rect WindowRect
		{
			get
			{
				return this.GetWindowRect(this.WindowCenter, this.WindowScale);
			}
			set
			{
				// The stored scale is capped by the zoom limits but never raised. ScaleToZoom
				// clamps into the zoom range and ZoomToScale maps back, and the smaller of that
				// and the raw scale wins. For example, a raw scale of 0.5 gives zoom 0, then scale
				// 1, then min(1, 0.5) = 0.5, so scales below 1 pass unchanged. The centre is the
				// rect's centre. If the rect's aspect differs from the viewport's, the resulting
				// WindowRect has the viewport's shape around that centre rather than the given
				// shape.
				if (value != this.WindowRect)
				{
					double windowScale = this.GetWindowScale(value);
					if (!double.IsNaN(windowScale))
					{
						this.windowCenter = RectUtil.GetCenter(value);
						this.windowScale = System.Math.Min(this.ZoomToScale(this.ScaleToZoom(windowScale)), windowScale);
						this.OnWindowRectChanged(new MapWindowRectChangedEventArgs(this.WindowRect, this.WindowCenter, this.WindowScale));
					}
				}
			}
		}

		/// <summary>
		/// The visible world area is the viewport rectangle passed through the inverse matrix. The
		/// result is Empty until the viewport has a size and the world rect has area, which many
		/// callers use as a "no view yet" test.
		/// </summary>
		internal Rect GetWindowRect(Point windowCenter, double windowScale)
		{
			if (this.HasViewportMatrix && !double.IsNaN(windowScale))
			{
				return MatrixUtil.Transform(this.ViewportMatrix(windowCenter, windowScale, true), this.ViewportRect);
			}

			return Rect.Empty;
		}

		internal Rect AdjustWindowRect(Rect windowRect)
		{
			return this.GetWindowRect(RectUtil.GetCenter(windowRect), this.GetWindowScale(windowRect));
		}

		/// <summary>
		/// Returns the scale at which the whole window rect fits in the viewport, or NaN if the
		/// world, the viewport or the window has no area. The outer test finds which side of the
		/// world limits the fit at scale 1. The inner test finds which side of the window limits
		/// it. Example: world 400x100, viewport 800x600. 800/400 = 2 is less than 600/100 = 6, so
		/// the width branch applies. A 100x50 window (ratio 2, at least the viewport's 1.33) gives
		/// 400/100 = 4. A 100x200 window (ratio 0.5) gives 400/(200*1.33) = 1.5, which shows
		/// 267x200 world units, just enough to hold the window's height.
		/// </summary>
		internal double GetWindowScale(Rect windowRect)
		{
			double result = double.NaN;
			Rect actualWorldRect = this.ActualWorldRect;
			Rect viewportRect = this.ViewportRect;
			if (!actualWorldRect.IsEmpty && !viewportRect.IsEmpty && windowRect.Width > 0 && windowRect.Height > 0)
			{
				double windowRectRatio = windowRect.Width / windowRect.Height;
				double viewportRatio = viewportRect.Width / viewportRect.Height;
				if (viewportRect.Width / actualWorldRect.Width < viewportRect.Height / actualWorldRect.Height)
				{
					if (windowRectRatio < viewportRatio)
					{
						result = actualWorldRect.Width / (windowRect.Height * viewportRatio);
					}
					else
					{
						result = actualWorldRect.Width / windowRect.Width;
					}
				}
				else
				{
					if (windowRectRatio > viewportRatio)
					{
						result = actualWorldRect.Height * viewportRatio / windowRect.Width;
					}
					else
					{
						result = actualWorldRect.Height / windowRect.Height;
					}
				}
			}

			return result;
		}

		#endregion // WindowRect

		#region WindowZoom

		/// <summary>
		/// Gets or sets the 'window zoom' of the <see cref="WindowRect"/> value based on the <see cref="WindowZoomBase"/> value and the <see cref="WindowScale"/> value.
		/// </summary>
		public double WindowZoom
		{
			// WindowZoom is the logarithm of WindowScale in WindowZoomBase. Setting it converts
			// back and goes through the WindowScale setter and its checks.
			get { return this.ScaleToZoom(this.WindowScale);}
			set { this.WindowScale = this.ZoomToScale(value); }
		}

		/// <summary>
		/// A NaN minimum falls back to 1. The maximum below does the same.
		/// </summary>
		internal double ActualWindowZoomMinimum
		{
			get
			{
				double windowZoomMinimum = this.WindowZoomMinimum;
				if (!double.IsNaN(windowZoomMinimum))
				{
					return windowZoomMinimum;
				}

				return 1;
			}
		}

		#region WindowZoomMinimum

		/// <summary>
		/// Gets/Sets the minimum window zoom (default is 0)
		/// </summary>
		public double WindowZoomMinimum
		{
			get
			{
				return (double)this.GetValue(XamMap.WindowZoomMinimumProperty);
			}
			set
			{
				this.SetValue(XamMap.WindowZoomMinimumProperty, value);
			}
		}

		#endregion // WindowZoomMinimum

		internal double ActualWindowZoomMaximum
		{
			get
			{
				double windowZoomMaximum = this.WindowZoomMaximum;
				if (!double.IsNaN(windowZoomMaximum))
				{
					return windowZoomMaximum;
				}

				return 1;
			}
		}

		#region WindowZoomMaximum

		/// <summary>
		/// Gets/Sets the maximum window zoom (default is 100)
		/// </summary>
		public double WindowZoomMaximum
		{
			get
			{
				return (double)this.GetValue(XamMap.WindowZoomMaximumProperty);
			}
			set
			{
				this.SetValue(XamMap.WindowZoomMaximumProperty, value);
			}
		}

		#endregion // WindowZoomMaximum

		#region WindowZoomBase

		/// <summary>
		/// Gets/Sets the window zoom base. Defaults to 1.3.
		/// </summary>
		public double WindowZoomBase
		{
			get
			{
				return (double)this.GetValue(XamMap.WindowZoomBaseProperty);
			}
			set
			{
				this.SetValue(XamMap.WindowZoomBaseProperty, value);
			}
		}

		#endregion // WindowZoomBase

		#endregion

		#region WindowFit

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack, calculates a new <see cref="WindowRect"/> value so the <see cref="ActualWorldRect"/> fits exactly inside the <see cref="ViewportRect"/>, and applies that value.
		/// </summary>
		public void WindowFit()
		{
			this.WindowFit(false);
		}

		/// <summary>
		/// Above this scale, or when forced, the fit is done with SuspendAnimation set so the view
		/// jumps rather than animates. The flag is cleared again right afterwards.
		/// </summary>
		internal void WindowHome(bool forceSuspendAnimation)
		{
			if (this.WindowScale > XamMap.MaxWindowScaleWithAnimationForWindowHome
				|| forceSuspendAnimation)
			{
				this.SuspendAnimation = true;
				this.WindowFit();
				this.SuspendAnimation = false;
			}
			else
			{
				this.WindowFit();
			}
		}

		/// <summary>
		/// The current view is pushed to history before fitting. If the viewport has no size yet
		/// and cue is set, the fit is only marked pending and is carried out by
		/// Viewport_SizeChanged. The public overload passes false, so it does nothing in that case.
		/// </summary>
		private void WindowFit(bool cue)
		{
			Rect actualWorldRect = this.ActualWorldRect;
			if (this.HasViewportMatrix)
			{
				this.WindowPush();
				this.WindowRect = actualWorldRect;
				this.WindowFitPending = false;
			}
			else if (cue)
			{
				this.WindowFitPending = true;
			}
		}
		private bool WindowFitPending
		{
			get; set;
		}

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack, calculates a new <see cref="WindowRect"/> value so the specified <see cref="MapElement"/> instance fits exactly inside the <see cref="ViewportRect"/>, and applies that value.
		/// </summary>
		/// <param name="element">The <see cref="MapElement"/> instance.</param>
		public void WindowFit(MapElement element)
		{
			// Elements with Empty bounds are ignored, and nothing is pushed to history for them.
			if (!element.WorldRect.IsEmpty)
			{
				this.WindowPush();
				this.WindowRect = element.WorldRect;
			}
		}

		#endregion // WindowFit

		#region WindowZoomIn

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack, and 'zooms in (see <see cref="WindowZoom"/> property)' on <see cref="WindowRect"/>.
		/// </summary>
		public void ZoomIn()
		{
			// Moves up one whole zoom step, which multiplies the scale by the zoom base: with base
			// 1.3, scale 1 becomes 1.3. The result is clamped to the zoom and scale limits. The
			// previous view is pushed first.
			this.WindowPush();
			this.WindowScale = this.ZoomToScale(this.ScaleToZoom(this.WindowScale) + 1);
		}

		#endregion // WindowZoomIn

		#region WindowZoomOut

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack, and 'zooms out (see <see cref="WindowZoom"/> property)' on <see cref="WindowRect"/>.
		/// </summary>
		public void ZoomOut()
		{
			// Moves down one whole zoom step, clamped to the minimum zoom, after pushing the
			// previous view.
			this.WindowPush();
			this.WindowScale = this.ZoomToScale(this.ScaleToZoom(this.WindowScale) - 1);
		}

		#endregion // WindowZoomOut


		#region ZoomRect

		internal Rect ZoomRect
		{
			set { this.OnZoomRectChanged(new MapRectChangedEventArgs(value)); }
		}

		#endregion // ZoomRect

		#region DragRect

		internal Rect DragRect
		{
			set { this.OnDragRectChanged(new MapRectChangedEventArgs(value)); }
		}

		#endregion // DragRect


		#region WindowPan

		#region WindowPanWest

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack, and pans the visible portion of the <see cref="ActualWorldRect"/> to the west (left) by a proportion of 10% of the current <see cref="WindowRect"/> value.
		/// </summary>
		public void WindowPanWest()
		{
			// Pans by 10% of the window width. For example, a window 200 wide moves its centre 20
			// units west. Nothing happens until a window rect exists.
			if (!this.WindowRect.IsEmpty)
			{
				this.WindowPush();
				this.WindowCenter = new Point(
					this.WindowCenter.X - this.WindowRect.Width * 0.1,
					this.WindowCenter.Y
				);
			}
		}

		#endregion // WindowPanWest

		#region WindowPanSouth

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack, and pans the visible portion of the <see cref="ActualWorldRect"/> to the south (down) by a proportion of 10% of the current <see cref="WindowRect"/> value.
		/// </summary>
		public void WindowPanSouth()
		{
			// Map Y grows downward, so moving south adds to Y and moving north subtracts from it.
			if (!this.WindowRect.IsEmpty)
			{
				this.WindowPush();
				this.WindowCenter = new Point(
					this.WindowCenter.X,
					this.WindowCenter.Y + this.WindowRect.Height * 0.1
				);
			}
		}

		#endregion // WindowPanSouth

		#region WindowPanEast

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack, and pans the visible portion of the <see cref="ActualWorldRect"/> to the east (right) by a proportion of 10% of the current <see cref="WindowRect"/> value.
		/// </summary>
		public void WindowPanEast()
		{
			if (!this.WindowRect.IsEmpty)
			{
				this.WindowPush();
				this.WindowCenter = new Point(
					this.WindowCenter.X + this.WindowRect.Width * 0.1,
					this.WindowCenter.Y
				);
			}
		}

		#endregion // WindowPanEast

		#region WindowPanNorth

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack, and pans the visible portion of the <see cref="ActualWorldRect"/> to the north (up) by a proportion of 10% of the current <see cref="WindowRect"/> value.
		/// </summary>
		public void WindowPanNorth()
		{
			if (!this.WindowRect.IsEmpty)
			{
				this.WindowPush();
				this.WindowCenter = new Point(
					this.WindowCenter.X,
					this.WindowCenter.Y - this.WindowRect.Height * 0.1
				);
			}
		}

		#endregion // WindowPanNorth

		#region WindowPan

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack, and pans the visible portion of the <see cref="ActualWorldRect"/> to the specified <see cref="MapElement"/> instance by centering.
		/// </summary>
		/// <param name="element">The <see cref="MapElement"/> instance.</param>
		public void WindowPan(MapElement element)
		{
			// Only the centre changes; the scale is kept. Nothing happens when the window or the
			// element's bounds are Empty.
			if (!this.WindowRect.IsEmpty)
			{
				if (!element.WorldRect.IsEmpty)
				{
					this.WindowPush();
					this.WindowCenter = RectUtil.GetCenter(element.WorldRect);
				}
			}
		}

		#endregion // WindowPan

		#endregion // WindowPan

		#region WindowPush

		/// <summary>
		/// Pushes the current <see cref="WindowRect"/> to the stack.
		/// </summary>
		public void WindowPush()
		{
			// An Empty rect is never pushed, so WindowPop never restores an Empty view. The
			// history has no size limit.
			Rect windowRect = this.WindowRect;
			if (!windowRect.IsEmpty)
			{
				this.WindowStack.Push(windowRect);
			}
		}

		#endregion // WindowPush

		#region WindowPop

		/// <summary>
		/// Pops the <see cref="WindowRect"/> value from the stack and sets it as the <see cref="WindowRect"/> of the map.
		/// </summary>
		public void WindowPop() 
		{
			if (this.WindowStack.Count > 0)
			{
				// The popped rect goes through the WindowRect setter, so it is snapped to the
				// current scale limits. With an empty history nothing happens.
				this.WindowRect = this.WindowStack.Pop();
			}
		}

		#endregion // WindowPop

		#endregion // Window

		#region MapTileSource

		/// <summary>
		/// Gets or sets a TileSource for the on-map Tiled Background.
		/// </summary>
		public virtual MapTileSource MapTileSource 
		{
            get
			{
				return (MapTileSource)this.GetValue(XamMap.MapTileSourceProperty);
			}
			set
			{
				this.SetValue(XamMap.MapTileSourceProperty, value);
			}
		}

		#endregion // MapTileSource

		#endregion // Public
		#endregion // Properties

		#region Methods

		#region Internal
		/// <summary>
		/// A NaN zoom is treated as 0 before being clamped into the actual zoom range.
		/// </summary>
		private double ClampZoom(double zoom)
		{
			if (double.IsNaN(zoom))
			{
				zoom = 0;
			}

			return MathUtil.Clamp(zoom, this.ActualWindowZoomMinimum, this.ActualWindowZoomMaximum);
		}
		/// <summary>
		/// The MaxScaleValue cap applies only when the map has layers. With no layers the scale is
		/// returned unchanged.
		/// </summary>
		private double ClampScale(double scale)
		{
			if (this.Layers != null && this.Layers.Count > 0)
			{
				return System.Math.Min(scale, XamMap.MaxScaleValue);
			}
			
			return scale;
		}

		/// <summary>
		/// A round trip through scale, so the result is the highest zoom that is reachable once the
		/// scale cap has been applied.
		/// </summary>
		internal double ClampedWindowZoomMaximum()
		{
			return this.ScaleToZoom(this.ZoomToScale(this.WindowZoomMaximum));
		}

		#endregion // Internal

		#region Public

		#region ScaleToZoom

		/// <summary>
		/// Calculates the zoom value for a given scale value based on the value of the <see cref="WindowZoomBase"/> property.
		/// </summary>
		/// <param name="scale"></param>
		/// <returns></returns>
		public double ScaleToZoom(double scale)
		{
			// Zoom is the logarithm of the scale in the zoom base. For example, scale 1.69 with
			// base 1.3 gives zoom 2. Scales that are NaN, infinite or at most 1 count as 1, which
			// is zoom 0. A base that is NaN, infinite or at most 1 falls back to 1.3, because such
			// a base would give a zero or negative logarithm. The result is clamped into the zoom
			// range.
			double a = WindowZoomBase;

			if (double.IsNaN(scale) || double.IsPositiveInfinity(scale) || scale <= 1)
			{
				scale = 1d;
			}
			if (double.IsNaN(a) || double.IsPositiveInfinity(a) || a <= 1)
			{
				a = 1.3d;
			}

			return this.ClampZoom(System.Math.Log(scale) / System.Math.Log(a));
		}
		#endregion // ScaleToZoom

		#region ZoomToScale

		/// <summary>
		/// Calculates the scale value for a given zoom value based on the value of the <see cref="WindowZoomBase"/> property.
		/// </summary>
		/// <param name="zoom">The zoom value.</param>
		/// <returns>The scale value.</returns>
		public double ZoomToScale(double zoom)
		{
			// Inverse of ScaleToZoom with the same fallback base. The zoom is clamped before
			// raising the base to it, and the scale is capped afterwards. For example, zoom 2 with
			// base 1.3 gives 1.69.
			double a = this.WindowZoomBase;

			if (double.IsNaN(a) || double.IsPositiveInfinity(a) || a <= 1)
			{
				a = 1.3d;
			}

			return this.ClampScale(System.Math.Pow(a, this.ClampZoom(zoom)));
		}
		#endregion // ZoomToScale

		#endregion // Public

		#endregion // Methods

		#region Events

		#region MapMouseMove
		/// <summary>
		/// Event that is raised when the mouse moves over a <see cref="XamMap"/>.
		/// </summary>
		public event MapMouseEventHandler MapMouseMove;
		internal virtual void OnMapMouseMove(MapMouseEventArgs e)
		{
			if (this.MapMouseMove != null)
			{
				this.MapMouseMove(this, e);
			}
		}
		#endregion // MapMouseMove

		#region MapMouseLeftButtonDown
		/// <summary>
		/// Event that is raised when the left mouse button is pressed over a <see cref="XamMap"/>.
		/// </summary>
		public event MapMouseButtonEventHandler MapMouseLeftButtonDown;
		internal virtual void OnMapMouseLeftButtonDown(MapMouseButtonEventArgs e)
		{
			if (this.MapMouseLeftButtonDown != null)
			{
				this.MapMouseLeftButtonDown(this, e);
			}
		}
		#endregion // MapMouseLeftButtonDown
		#region MapMouseLeftButtonUp
		/// <summary>
		/// Event that is raised when the left mouse button is released over a <see cref="XamMap"/>.
		/// </summary>
		public event MapMouseButtonEventHandler MapMouseLeftButtonUp;
		internal virtual void OnMapMouseLeftButtonUp(MapMouseButtonEventArgs e)
		{
			if (this.MapMouseLeftButtonUp != null)
			{
				this.MapMouseLeftButtonUp(this, e);
			}
		}
		#endregion // MapMouseLeftButtonUp

		#region ElementPropertyChanged
		/// <summary>
		/// Event that is raised when a property has changed.
		/// </summary>
		public event PropertyChangedEventHandler ElementPropertyChanged;

		/// <summary>
		/// Raises the <see cref="ElementPropertyChanged"/> event.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="name"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		internal virtual void OnElementPropertyChanged(MapElement element, string name, object oldValue, object newValue)
		{
			// The sender is the element, not the map.
			if (this.ElementPropertyChanged != null)
				this.ElementPropertyChanged(element, new PropertyChangedEventArgs(name));
		}
		#endregion // ElementPropertyChanged
		#region ElementClick
		/// <summary>
		/// Event that is raised when a <see cref="MapElement"/> is clicked on a <see cref="XamMap"/>.
		/// </summary>
		public event MapElementClickEventHandler ElementClick;
		/// <summary>
		/// Raises the <see cref="ElementClick"/> event.
		/// </summary>
		/// <param name="e"></param>
		internal virtual void OnElementClick(MapElementClickEventArgs e)
		{
			if (this.ElementClick != null)
			{
				this.ElementClick(this, e);
			}
		}
		#endregion // ElementClick
		#region ElementHover
		/// <summary>
		/// Event that is raised when a mouse cursor hovers over a <see cref="MapElement"/> on a <see cref="XamMap"/>.
		/// </summary>
		public event MapElementHoverEventHandler ElementHover;
		/// <summary>
		/// Raises the <see cref="ElementHover"/> event.
		/// </summary>
		/// <param name="e"></param>
		internal virtual void OnElementHover(MapElementHoverEventArgs e)
		{
			MapElement element = e.Element;
			// A hover storyboard is created once per visual and reused afterwards. Later hovers
			// run it forward, and unhover runs it in reverse. The hover animation is skipped when
			// the map action or the element's hover behaviour is None. The event is raised in
			// every case.
			if (this.ElementHoverAction != ElementHoverAction.None && element.HoverBehavior != MapHoverBehavior.None)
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
			{
				this.ElementHover(this, e);
			}
		}
		#endregion // ElementHover
		#region ElementUnhover
		/// <summary>
		/// Event that is raised when a mouse cursor hovers outside a <see cref="MapElement"/> on a <see cref="XamMap"/>.
		/// </summary>
		public event MapElementHoverEventHandler ElementUnhover;
		/// <summary>
		/// Raises the <see cref="ElementUnhover"/> event.
		/// </summary>
		/// <param name="e"></param>
		internal virtual void OnElementUnhover(MapElementHoverEventArgs e)
		{
			MapElement element = e.Element;

			if (this.ElementHoverAction != ElementHoverAction.None)
			{
				// Unhover does not check the element's hover behaviour. It only reverses a
				// storyboard that a hover actually started.
				if (element.Visual != null && element.Visual.HoverStoryboard != null)
				{
					element.Visual.HoverStoryboard.Reverse();
				}
			}

			if (this.ElementUnhover != null)
			{
				this.ElementUnhover(this, e);
			}
		}
		#endregion // ElementUnhover
		#region SelectionChanged
		/// <summary>
		/// Event that is raised when the <see cref="MapElement.IsSelected"/> property changes for a <see cref="MapElement"/> on a <see cref="XamMap"/>.
		/// </summary>
		public event MapSelectionChangedEventHandler SelectionChanged;
		/// <summary>
		/// Raises the <see cref="SelectionChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		internal virtual void OnSelectionChanged(MapSelectionChangedEventArgs e)
		{
			if (this.SelectionChanged != null)
			{
				this.SelectionChanged(this, e);
			}
		}
		#endregion // SelectionChanged

		#region ZoomRectChanged

		/// <summary>
		/// Event that is raised when the zoom rectangle has been requested.
		/// </summary>
		public event MapRectChangedEventHandler ZoomRectChanged;
		internal virtual void OnZoomRectChanged(MapRectChangedEventArgs e)
		{
			if (this.ZoomRectChanged != null)
			{
				this.ZoomRectChanged(this, e);
			}
		}

		#endregion // ZoomRectChanged

		#region DragRectChanged

		/// <summary>
		/// Event that is raised when the drag rectangle has been requested.
		/// </summary>
		public event MapRectChangedEventHandler DragRectChanged;
		internal virtual void OnDragRectChanged(MapRectChangedEventArgs e)
		{
			if (this.DragRectChanged != null)
			{
				this.DragRectChanged(this, e);
			}
		}

		#endregion // DragRectChanged

		#region WindowRectChanged

		/// <summary>
		/// Event that is raised when the <see cref="WindowRect"/> property changes.
		/// </summary>
		public event MapWindowRectChangedEventHandler WindowRectChanged;
		internal virtual void OnWindowRectChanged(MapWindowRectChangedEventArgs e)
		{
			if (this.WindowRectChanged != null)
			{
				this.WindowRectChanged(this, e);
			}
		}

		#endregion // WindowRectChanged

		#region ActualWorldRectChanged

		/// <summary>
		/// Event that is raised when the <see cref="ActualWorldRect"/> property changes.
		/// </summary>
		public event MapWorldRectChangedEventHandler ActualWorldRectChanged;
		internal virtual void OnActualWorldRectChanged(MapWorldRectChangedEventArgs e)
		{
			if (this.ActualWorldRectChanged != null)
			{
				this.ActualWorldRectChanged(this, e);
			}
		}

		#endregion // ActualWorldRectChanged

		#endregion // Events

		#region ElementHoverAction

		/// <summary>
		/// Gets or sets the hover actions for the <see cref="XamMap"/> whose <see cref="MapElement.Brush"/> (see <see cref="MapElement.BrushProperty"/> has a <see cref="System.Windows.Media.SolidColorBrush"/> value of a <see cref="MapElement.DefaultBrushProperty"/>(calculated from the active theme) or a <see cref="MapElement.PresetBrushProperty"/>) and whose <see cref="MapElement.HoverBehavior"/> dependency property is <see cref="HoverBehavior.Default"/>.
		/// </summary>
		public ElementHoverAction ElementHoverAction
		{
			get
			{
				return (ElementHoverAction)this.GetValue(XamMap.ElementHoverActionProperty);
			}
			set
			{
				this.SetValue(XamMap.ElementHoverActionProperty, value);
			}
		}

		#endregion // ElementHoverAction

		#region OnCreateAutomationPeer(MapElement)
		/// <summary>
		/// Creates XamMapAutomationPeer for the map
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new XamMapAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer(MapElement)	


		#region Resources Registration/Unregistraion methods
		/// <summary>
		/// Allows the application to register an assembly containing
		/// localized resources for the XamMap control.
		/// </summary>
		/// <param name="name">An identifying name for the assembly, unique within the application</param>
		/// <param name="assembly">A reference to a dynamically loaded assembly</param>
		/// <remarks>
		/// <para class="body">The <b>RegisterResources</b> method allows the
		/// application to register an assembly containing resources for localization.
		/// The control will check for resources in each registered assembly
		/// and the order in which it checks is determined by the order in which
		/// assemblies are registered. Should a control find a resource in a
		/// registered assembly the search will stop and the resource will be
		/// used by the control.</para>
		/// </remarks>
		public static void RegisterResources(string name, Assembly assembly)
		{
			// Resource assemblies are searched in the order they were registered.
			SR.AddResource(name, assembly);
		}

		/// <summary>
		/// Allows an application to remove an assembly previously registered via
		/// a call to RegisterResources.
		/// </summary>
		/// <param name="name">An identifying name for the assembly, unique within the application</param>
		/// <remarks>
		/// <para class="body">The <b>UnregisterResources</b>
		/// method allows an application to remove an assembly whose
		/// previous been registered via a call to RegisterResources. Once
		/// an assembly has been unregistered, controls that make use of
		/// this assembly will no longer make use of it.</para>
		/// </remarks>
		public static void UnregisterResources(string name)
		{
			SR.RemoveResource(name);
		}
		#endregion //Resources Registration/Unregistraion methods
	}

}
