/*
 * Defines the abstract base for items drawn on a map layer, as dependency properties plus an
 * optional bag of named custom properties. Each styling property has an "Actual" counterpart that
 * uses the element's own value when it counts as set, then the enclosing layer's value, then a
 * fixed default. Subclasses build a MapElementVisual in RenderOverride. Render wraps that call: it
 * clears the old visual, adds the shapes and text to the layer canvases, wires mouse events to the
 * map state machine, and runs every Refresh method. Property-change callbacks run the matching
 * Refresh method and then OnPropertyChanged, which forwards the change to the map. Zoom changes
 * call RefreshScaleDependentProperties, which divides stroke widths, text scale and shadow offsets
 * by the current viewport scale so they keep a constant on-screen size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents an element the can be plotted on a Map.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Necessary for this class.")]
	public abstract class MapElement : DependencyObject, ILogicalObject, INotifyPropertyChanged
	{
		#region Members

		/// <summary>
		/// Zorder base for shape elements in the shapecanvas enclosing layer.
		/// </summary>
		/// <seealso cref="BaseLayerMap.ShapeCanvas"/>
		internal static readonly int SurfaceZIndexBase = 10;

		/// <summary>
		/// Zorder base for shape elements in the shapecanvas enclosing layer.
		/// </summary>
		/// <seealso cref="BaseLayerMap.ShapeCanvas"/>
		internal static readonly int PathZIndexBase = 20;

		/// <summary>
		/// Zorder base for shape elements in the shapecanvas enclosing layer.
		/// </summary>
		/// <seealso cref="BaseLayerMap.ShapeCanvas"/>
		internal static readonly int SymbolZIndexBase = 30;

		/// <summary>
		/// 1/4 Point allows up to 4 levels of detail to eliminate space between shape halves.
		/// </summary>
		protected const double FLATTENING_RESOLUTION = 0.25;

		internal bool IsRefreshTextBlockOriginsPending;
		#endregion //Members

		#region Abstract Members

		/// <summary>
		/// Gets or sets the bounds of the element in world coordinates.
		/// </summary>
		public abstract Rect WorldRect
		{
			get;
			set;
		}

		/// <summary>
		/// Subclasses create and fill this.Visual here; Render calls it right after Derender and
		/// then expects Visual, if non-null, to hold the Shape and TextBlocks it will attach to the
		/// layer canvases.
		/// </summary>
		internal abstract void RenderOverride();

		internal abstract Geometry GetGeometry();

		#endregion //Abstract Members

		#region Static Members

		#region Name

		/// <summary>
		/// Identifies the <see cref="Name"/> dependency property.
		/// </summary>
		/// <seealso cref="Name"/> 
		public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name",
			typeof(String), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).OnPropertyChanged(e.Property, "Name", e.OldValue, e.NewValue);
			}));

		#endregion //Name 

		#region ToolTip 

		/// <summary>
		/// Identifies the <see cref="ToolTip"/> dependency property.
		/// </summary>
		/// <seealso cref="ToolTip"/> 
		public static readonly DependencyProperty ToolTipProperty = DependencyProperty.Register("ToolTip",
			typeof(object), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).OnPropertyChanged(e.Property, "ToolTip", e.OldValue, e.NewValue);
			}));

		#endregion //ToolTip 

		#region Visibility 

		/// <summary>
		/// Identifies the Visibility dependency property.
		/// </summary>
		public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility",
			typeof(Visibility), typeof(MapElement), new PropertyMetadata(
				(sender, e) =>
				{
					// Visibility is pushed to the rendered parts and their z-order before
					// observers and the map hear of the change.
					MapElement mapElement = sender as MapElement;
					mapElement.RefreshVisibilityProperties();
					mapElement.OnPropertyChanged(e.Property, "Visibility", e.OldValue, e.NewValue);
				}));

		#endregion Visibility

		#region ZIndex 

		/// <summary>
		/// Identifies the ZIndex dependency property.
		/// </summary>
		public static readonly DependencyProperty ZIndexProperty = DependencyProperty.Register("ZIndex",
			typeof(int), typeof(MapElement), new PropertyMetadata((sender, e) =>
				{
					// A new ZIndex only moves the rendered parts within their canvases; see
					// RefreshVisibilityProperties for how the offsets are added to it.
					MapElement mapElement = sender as MapElement;
					mapElement.RefreshVisibilityProperties();
					mapElement.OnPropertyChanged(e.Property, "ZIndex", e.OldValue, e.NewValue);
				}));

		#endregion ZIndex

		#region ValueTemplate
		internal static readonly DependencyProperty ValueTemplateProperty = DependencyProperty.Register("ValueTemplate",
			typeof(DataTemplate), typeof(MapElement), new PropertyMetadata(null, OnValueTemplateChanged));

		internal static void OnValueTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}
		#endregion //ValueTemplate

		#region Value

		/// <summary>
		/// Identifies the <see cref="Value"/> dependency property.
		/// </summary>
		/// <seealso cref="Value"/>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
			typeof(Object), typeof(MapElement), new PropertyMetadata(Double.NaN,
			(sender, e) =>
			{
				// Observers are notified first, and then the layer, if any, is told so it can
				// react to the new value, for example by recomputing ScaledValue, which fires the
				// callback below.
				MapElement ele = sender as MapElement;
				ele.OnPropertyChanged(e.Property, "Value", e.OldValue, e.NewValue);
				if (ele.Layer != null)
					ele.Layer.OnElementValueChanged(ele);
			}));

		#endregion //Value

		#region ScaledValue

		/// <summary>
		/// Identifies the <see cref="ScaledValue"/> dependency property.
		/// </summary>
		/// <seealso cref="ScaledValue"/>
		public static readonly DependencyProperty ScaledValueProperty = DependencyProperty.Register("ScaledValue",
			typeof(Double), typeof(MapElement), new PropertyMetadata(Double.NaN,
			(sender, e) =>
			{
				// Only choropleth fills depend on the value (ActualFill asks the layer for a brush
				// by value), so other fill modes skip the refill.
				MapElement ele = sender as MapElement;
				if (ele.ActualFillMode == MapFillMode.Choropleth)
					ele.RefreshFillProperties();
				ele.OnPropertyChanged(e.Property, "ScaledValue", e.OldValue, e.NewValue);
			}));

		#endregion //ScaledValue

		#region Caption

		/// <summary>
		/// Identifies the <see cref="Caption"/> dependency property.
		/// </summary>
		/// <seealso cref="Caption"/> 
		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption",
			typeof(String), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).OnPropertyChanged(e.Property, "Caption", e.OldValue, e.NewValue);
			}));

		#endregion //Caption 

		#region IsSensitive

		/// <summary>
		/// Identifies the <see cref="IsSensitive"/> dependency property.
		/// </summary>
		/// <seealso cref="IsSensitive"/>
		public static readonly DependencyProperty IsSensitiveProperty = DependencyProperty.Register("IsSensitive",
			typeof(bool), typeof(MapElement), new PropertyMetadata(true,
			(sender, e) =>
			{
				(sender as MapElement).RefreshInteractivityProperties();
				(sender as MapElement).OnPropertyChanged(e.Property, "IsSensitive", e.OldValue, e.NewValue);
			}));

		#endregion //IsSensitive 

		#region IsSelectable

		/// <summary>
		/// Identifies the <see cref="IsSelectable"/> dependency property.
		/// </summary>
		/// <seealso cref="IsSelectable"/>
		public static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register("IsSelectable",
			typeof(bool), typeof(MapElement), new PropertyMetadata(true,
			(sender, e) =>
			{
				(sender as MapElement).RefreshInteractivityProperties();
				(sender as MapElement).OnPropertyChanged(e.Property, "IsSelectable", e.OldValue, e.NewValue);
			}));

		#endregion //IsSelectable Property

		#region IsClickable

		/// <summary>
		/// Identifies the <see cref="IsClickable"/> dependency property.
		/// </summary>
		/// <seealso cref="IsClickable"/>
		public static readonly DependencyProperty IsClickableProperty = DependencyProperty.Register("IsClickable",
			typeof(bool), typeof(MapElement), new PropertyMetadata(true,
			(sender, e) =>
			{
				(sender as MapElement).RefreshInteractivityProperties();
				(sender as MapElement).OnPropertyChanged(e.Property, "IsClickable", e.OldValue, e.NewValue);
			}));

		#endregion //IsClickable Property
        
		#region FontFamily

		/// <summary>
		/// Identifies the <see cref="FontFamily"/> dependency property.
		/// </summary>
		/// <seealso cref="FontFamily"/>
		public static readonly DependencyProperty FontFamilyProperty = DependencyProperty.Register("FontFamily",
			typeof(FontFamily), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshTextProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "FontFamily", e.OldValue, e.NewValue);
			}));

		#endregion //FontFamily 

		#region FontSize

		/// <summary>
		/// Identifies the <see cref="FontSize"/> dependency property.
		/// </summary>
		/// <seealso cref="FontSize"/>
		public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register("FontSize",
			typeof(double), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshTextProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "FontSize", e.OldValue, e.NewValue);
			}));

		#endregion //FontSize Property

		#region FontStyle

		/// <summary>
		/// Identifies the <see cref="FontStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="FontStyle"/>
		public static readonly DependencyProperty FontStyleProperty = DependencyProperty.Register("FontStyle",
			typeof(FontStyle), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshTextProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "FontStyle", e.OldValue, e.NewValue);
			}));

		#endregion //FontStyle Property

		#region FontWeight

		/// <summary>
		/// Identifies the <see cref="FontWeight"/> dependency property.
		/// </summary>
		/// <seealso cref="FontWeight"/>
		public static readonly DependencyProperty FontWeightProperty = DependencyProperty.Register("FontWeight",
			typeof(FontWeight), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshTextProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "FontWeight", e.OldValue, e.NewValue);
			}));

		#endregion //FontWeight Property

		#region Foreground

		/// <summary>
		/// Identifies the <see cref="Foreground"/> dependency property.
		/// </summary>
		/// <seealso cref="Foreground"/>
		public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground",
			typeof(Brush), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshTextProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "Foreground", e.OldValue, e.NewValue);
			}));

		#endregion //Foreground Property

		#region ShadowFill

		/// <summary>
		/// Identifies the <see cref="ShadowFill"/> dependency property.
		/// </summary>
		/// <seealso cref="ShadowFill"/>
		public static readonly DependencyProperty ShadowFillProperty = DependencyProperty.Register("ShadowFill",
			typeof(Brush), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshShadowProperties(false);
				(sender as MapElement).RefreshVisibilityProperties();
				(sender as MapElement).OnPropertyChanged(e.Property, "ShadowFill", e.OldValue, e.NewValue);
			}));

		#endregion //ShadowFill Property

		#region ShadowOffset

		/// <summary>
		/// Identifies the <see cref="ShadowOffset"/> dependency property.
		/// </summary>
		/// <seealso cref="ShadowOffset"/>
		public static readonly DependencyProperty ShadowOffsetProperty = DependencyProperty.Register("ShadowOffset",
			typeof(Point), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshShadowProperties(false);
				(sender as MapElement).RefreshVisibilityProperties();
				(sender as MapElement).OnPropertyChanged(e.Property, "ShadowOffset", e.OldValue, e.NewValue);
			}));

		#endregion //ShadowOffset Property


		#region Fill

		/// <summary>
		/// Identifies the <see cref="Fill"/> dependency property.
		/// </summary>
		/// <seealso cref="Fill"/>
		public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill",
			typeof(Brush), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshFillProperties();
				(sender as MapElement).OnPropertyChanged(e.Property, "Fill", e.OldValue, e.NewValue);
			}));

		#endregion //Fill

		#region Stroke

		/// <summary>
		/// Identifies the <see cref="Stroke"/> dependency property.
		/// </summary>
		/// <seealso cref="Stroke"/>
		public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke",
			typeof(Brush), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshStrokeProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "Stroke", e.OldValue, e.NewValue);
			}));

		#endregion //Stroke

		#region StrokeDashArray

		/// <summary>
		/// Identifies the <see cref="StrokeDashArray"/> dependency property.
		/// </summary>
		/// <seealso cref="StrokeDashArray"/>
		public static readonly DependencyProperty StrokeDashArrayProperty = DependencyProperty.Register("StrokeDashArray",
			typeof(DoubleCollection), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshStrokeProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "StrokeDashArray", e.OldValue, e.NewValue);
			}));

		#endregion //StrokeDashArray 

		#region StrokeDashCap

		/// <summary>
		/// Identifies the <see cref="StrokeDashCap"/> dependency property.
		/// </summary>
		/// <seealso cref="StrokeDashCap"/>
		public static readonly DependencyProperty StrokeDashCapProperty = DependencyProperty.Register("StrokeDashCap",
			typeof(PenLineCap), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshStrokeProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "StrokeDashCap", e.OldValue, e.NewValue);
			}));

		#endregion //StrokeDashCap 

		#region StrokeStartLineCap

		/// <summary>
		/// Identifies the <see cref="StrokeStartLineCap"/> dependency property.
		/// </summary>
		/// <seealso cref="StrokeStartLineCap"/>
		public static readonly DependencyProperty StrokeStartLineCapProperty = DependencyProperty.Register("StrokeStartLineCap",
			typeof(PenLineCap), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshStrokeProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "StrokeStartLineCap", e.OldValue, e.NewValue);
			}));

		#endregion //StrokeStartLineCap 

		#region StrokeEndLineCap

		/// <summary>
		/// Identifies the <see cref="StrokeEndLineCap"/> dependency property.
		/// </summary>
		/// <seealso cref="StrokeEndLineCap"/>
		public static readonly DependencyProperty StrokeEndLineCapProperty = DependencyProperty.Register("StrokeEndLineCap",
			typeof(PenLineCap), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshStrokeProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "StrokeEndLineCap", e.OldValue, e.NewValue);
			}));

		#endregion //StrokeEndLineCap 

		#region StrokeLineJoin

		/// <summary>
		/// Identifies the <see cref="StrokeLineJoin"/> dependency property.
		/// </summary>
		/// <seealso cref="StrokeLineJoin"/>
		public static readonly DependencyProperty StrokeLineJoinProperty = DependencyProperty.Register("StrokeLineJoin",
			typeof(PenLineJoin), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshStrokeProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "StrokeLineJoin", e.OldValue, e.NewValue);
			}));

		#endregion //StrokeLineJoin 

		#region StrokeMiterLimit

		/// <summary>
		/// Identifies the <see cref="StrokeMiterLimit"/> dependency property.
		/// </summary>
		/// <seealso cref="StrokeMiterLimit"/>
		public static readonly DependencyProperty StrokeMiterLimitProperty = DependencyProperty.Register("StrokeMiterLimit",
			typeof(double), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshStrokeProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "StrokeMiterLimit", e.OldValue, e.NewValue);
			}));

		#endregion //StrokeMiterLimit Property

		#region StrokeThickness

		/// <summary>
		/// Identifies the <see cref="StrokeThickness"/> dependency property.
		/// </summary>
		/// <seealso cref="StrokeThickness"/>
		public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness",
			typeof(double), typeof(MapElement), new PropertyMetadata(
			(sender, e) =>
			{
				(sender as MapElement).RefreshStrokeProperties(false);
				(sender as MapElement).OnPropertyChanged(e.Property, "StrokeThickness", e.OldValue, e.NewValue);
			}));

		#endregion //StrokeThickness

		#endregion //Static Members

		#region Static Properties

		#endregion //Static Properties

		#region Static Methods

		#endregion //Static Methods


		#region ILogicalObject

		/// <summary>
		/// Backing store for the ILogicalObject parent link; Layer walks upward from here.
		/// </summary>
		private ILogicalObject _logicalParent;

		public ILogicalObject LogicalParent
		{
			get { return _logicalParent; }
			set { _logicalParent = value; }
		}

		/// <summary>
		/// Walks up the LogicalParent chain until it reaches a MapLayer, so an element nested in
		/// intermediate containers still finds its layer; returns null when no ancestor is a
		/// MapLayer. The walk repeats on every access, and most Actual* getters call it more than
		/// once.
		/// </summary>
		public MapLayer Layer
		{
			get
			{
				ILogicalObject parent = _logicalParent;
				while (parent != null && !(parent is MapLayer))
					parent = parent.LogicalParent;
				return parent as MapLayer;
			}
		}
		#endregion // ILogicalObject

		#region Constructor

		/// <summary>
		/// Constructs a new instance of the MapElement class.
		/// </summary>
		protected MapElement()
		{
			// Starting as Culled keeps OnPropertyChanged from touching visuals until the layer
			// first runs Cull and the element is actually on screen.
			this.CullFlag = MapCullFlag.Culled;
			this.HoverBehavior = MapElementHoverBehavior.DefaultStoryboard;
		}

		#endregion //Constructor


		#region Properties

		#region Public

		#region HoverBehavior

		/// <summary>
		/// Hover behaviour for the element; the constructor sets it to DefaultStoryboard.
		/// </summary>
		public MapElementHoverBehavior HoverBehavior
		{
			get;
			set;
		}

		#endregion //HoverBehavior

		#region HasCustomProperties

		/// <summary>
		/// Gets whether any custom properties have been set on the element.
		/// </summary>
		public bool HasCustomProperties
		{
			// True only while the dictionary exists; RemoveCustomProperty sets it back to null
			// when the last entry goes, so this turns false again.
			get { return this.customProperties != null; }
		}

		#endregion //HasCustomProperties

		#region ActualSymbolOrigin

		/// <summary>
		/// Gets the actual symbol origin.
		/// </summary>
		public virtual Point ActualSymbolOrigin
		{
			get 
			{
				// A symbol origin counts only when both coordinates are numbers. The field starts
				// as (NaN, NaN), so by default the origin comes from RectUtil.GetCenter on
				// WorldRect.
				if (!Double.IsNaN(this.SymbolOrigin.X) && !Double.IsNaN(this.SymbolOrigin.Y))
				{
					return this.SymbolOrigin;
				}
				return RectUtil.GetCenter(this.WorldRect);
			}
		}
		#endregion
		#region SymbolOrigin

		/// <summary>
		/// Gets or sets the symbol origin.
		/// </summary>
		public virtual Point SymbolOrigin
		{
			get { return this.symbolOrigin; }
			// Kept in a plain field rather than a dependency property, so setting it raises no
			// PropertyChanged; instead, inside a layer, the element is re-rendered at once and the
			// layer re-places its window.
			set
			{
				this.symbolOrigin = value;
				if (this.Layer != null)
				{
					this.Layer.RenderElement(this);
					this.Layer.PlaceWindow();
				}
			}
		}
		#endregion
		#region Name

		public String Name
		{
			get { return (String)this.GetValue(NameProperty); }
			set { this.SetValue(NameProperty, value); }
		}
		#endregion //Name

		#region ToolTip

		public object ToolTip
		{
			get { return this.GetValue(ToolTipProperty); }
			set { this.SetValue(ToolTipProperty, value); }
		}		
		#endregion //ToolTip

		#region ActualToolTip

		public object ActualToolTip
		{
			get 
			{
				// The element's tooltip wins. Otherwise the layer's tooltip is shared by every
				// element in it, and RefreshToolTip formats it per element.
				if (this.ToolTip != null)
					return this.ToolTip;
				if (this.Layer == null)
					return null;
				return this.Layer.ToolTip;
			}
		}		
		#endregion //ActualToolTip

		#region Visibility 

		/// <summary>
		/// Gets and sets whether the element is visible
		/// </summary>
		public Visibility Visibility
		{
			get { return (Visibility)this.GetValue(VisibilityProperty); }
			set { this.SetValue(VisibilityProperty, value); }
		}
		#endregion Visibility

		#region ActualVisibility

		/// <summary>
		/// Gets whether the element is visible
		/// </summary>
		public Visibility ActualVisibility
		{
			// Returns the element's own Visibility unchanged; layer visibility is not combined
			// here.
			get { return this.Visibility; }
		}
		#endregion //ActualVisibility

		#region ZIndex 

		/// <summary>
		/// Gets the custom z index of the element.
		/// </summary>
		public int ZIndex
		{
			get { return (int)this.GetValue(ZIndexProperty); }
			set { this.SetValue(ZIndexProperty, value); }
		}
		#endregion ZIndex


		#region ActualZIndex
		/// <summary>
		/// Gets the actual custom z index of the element.
		/// </summary>
		public virtual int ActualZIndex
		{
			// Virtual so subclasses can shift the base z-index used by
			// RefreshVisibilityProperties.
			get { return this.ZIndex; }
		}
		#endregion ActualZIndex

		#region ActualValueTemplate
		public DataTemplate ActualValueTemplate
		{
			get
			{
				// The local value stays null, so the result is the layer's ValueTemplate, or null
				// when the element has no layer.
				object value = null;
				if (DependencyProperty.UnsetValue == value || null == value)
				{
					if (this.Layer == null)
						return null;
					return this.Layer.ValueTemplate;
				}
				return (DataTemplate)value;
			}
		} 
		#endregion //ActualValueTemplate


		#region ValueTemplate

		internal DataTemplate ValueTemplate
		{
			get { return (DataTemplate)this.GetValue(ValueTemplateProperty); }
			set { this.SetValue(ValueTemplateProperty, value); }
		}
		#endregion //ValueTemplate

		#region Value
		/// <summary>
		/// The dependency property is registered as Object with a default of Double.NaN, so an
		/// element whose Value was never set reads NaN here.
		/// </summary>
		public double Value
		{
			get { return (double)this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}
		#endregion //Value


		#region ScaledValue
		public double ScaledValue
		{
			get { return (double)this.GetValue(ScaledValueProperty); }
			// Only code inside this assembly sets ScaledValue; the value callback above refreshes
			// the fill when the layer is in choropleth mode.
			internal set { this.SetValue(ScaledValueProperty, value); }
		} 
		#endregion //ScaledValue

		#region ActualFillMode

		public MapFillMode ActualFillMode
		{
			get
			{
				// With no layer there is nothing to derive a fill from, so the mode reports None.
				if (this.Layer == null)
					return MapFillMode.None;
				return this.Layer.FillMode;
			}
		}
		#endregion //ActualFillMode

		#region Caption

		public string Caption
		{
			get { return this.GetValue(CaptionProperty) as string; }
			set { this.SetValue(CaptionProperty, value); }
		}
		#endregion //Caption

		#region ActualCaption

		public virtual string ActualCaption
		{
			get
			{
				// A null caption falls back to the layer's caption, which may hold format
				// placeholders resolved per element in RefreshCaptionText; an empty string is not
				// null and therefore suppresses the layer caption.
				if (this.Caption != null)
					return this.Caption;
				if (this.Layer == null)
					return null;
				return this.Layer.Caption;
			}
		} 
		#endregion //ActualCapation


		#region ActualIsSensitive

		public virtual bool ActualIsSensitive
		{
			// Sensitivity needs both the element and its layer chain: for example, element true
			// and layer false gives false. With no layer, only the element's flag counts.
			get { return this.IsSensitive && (this.Layer == null || this.Layer.ActualIsSensitive); }
		}
		#endregion //ActualIsSensitive

		#region IsSensitive

		public virtual bool IsSensitive
		{
			get { return (bool)this.GetValue(IsSensitiveProperty); }
			set { this.SetValue(IsSensitiveProperty, value); }
		}
		#endregion //IsSensitive
		#region ActualIsSelectable

		public virtual bool ActualIsSelectable
		{
			// Same rule as ActualIsSensitive: the element's flag ANDed with the layer's, or the
			// element's alone without a layer.
			get { return this.IsSelectable && (this.Layer == null || this.Layer.ActualIsSelectable); ; }
		}
		#endregion //ActualIsSelectable

		#region IsSelectable

		public virtual bool IsSelectable
		{
			get { return (bool)this.GetValue(IsSelectableProperty); }
			set { this.SetValue(IsSelectableProperty, value); }
		}

		#endregion //IsSelectable

		#region ActualIsClickable

		public virtual bool ActualIsClickable
		{
			// The element's flag ANDed with the layer's, or the element's alone without a layer.
			get { return this.IsClickable && (this.Layer == null || this.Layer.ActualIsClickable); ; }
		}
		#endregion //ActualIsClickable

		#region IsClickable

		public virtual bool IsClickable
		{
			get { return (bool)this.GetValue(IsClickableProperty); }
			set { this.SetValue(IsClickableProperty, value); }
		}

		#endregion //IsClickable

		#region FontFamily


		public FontFamily FontFamily
		{
			get { return this.GetValue(FontFamilyProperty) as FontFamily; }
			set { this.SetValue(FontFamilyProperty, value); }
		}
		#endregion //FontFamily


		#region ActualFontFamily
		public virtual FontFamily ActualFontFamily
		{
			get
			{
				// A null FontFamily means unset and defers to the layer; without a layer the
				// result is null.
				if (this.FontFamily != null)
					return this.FontFamily;
				if (this.Layer == null)
					return null;
				return this.Layer.FontFamily;
			}
		}
		#endregion //ActualFontFamily

		#region FontSize


		public double FontSize
		{
			get { return (double)this.GetValue(FontSizeProperty); }
			set { this.SetValue(FontSizeProperty, value); }
		}
		#endregion //FontSize

		#region ActualFontSize
		public virtual double ActualFontSize
		{
			get
			{
				// A FontSize of 0 is treated as unset: for example, 0 with a layer of size 12
				// gives 12, and 0 with no layer gives 10.
				if (this.FontSize != 0)
					return this.FontSize;
				if (this.Layer == null)
					return 10;
				return this.Layer.FontSize;
			}
		}
		#endregion //ActualFontSize

		#region FontStyle


		public FontStyle FontStyle
		{
			get { return (FontStyle)this.GetValue(FontStyleProperty); }
			set { this.SetValue(FontStyleProperty, value); }
		}
		#endregion //FontStyle

		#region ActualFontStyle
		public virtual FontStyle ActualFontStyle
		{
			get
			{
				// A locally set value is used even when it equals Normal. Without that check, an
				// explicit Normal could not override a layer whose style is Italic.
				var value = this.ReadLocalValue(MapElement.FontStyleProperty);
				if (value != DependencyProperty.UnsetValue)
					return (FontStyle)value;
				// A non-Normal value that was not set locally, for example one from a style or
				// binding, still wins over the layer.
				if (this.FontStyle != FontStyles.Normal)
					return this.FontStyle;
				if (this.Layer == null)
					return FontStyles.Normal;
				return this.Layer.FontStyle;
			}
		}
		#endregion //ActualFontStyle

		#region FontWeight


		public FontWeight FontWeight
		{
			get { return (FontWeight)this.GetValue(FontWeightProperty); }
			set { this.SetValue(FontWeightProperty, value); }
		}
		#endregion //FontWeight

		#region ActualFontWeight
		public virtual FontWeight ActualFontWeight
		{
			get
			{
				// Same three-step rule as ActualFontStyle: local value first (even Normal), then
				// any non-Normal effective value, then the layer or Normal.
				var value = this.ReadLocalValue(MapElement.FontWeightProperty);
				if (value != DependencyProperty.UnsetValue)
					return (FontWeight)value;
				if (this.FontWeight != FontWeights.Normal)
					return this.FontWeight;
				if (this.Layer == null)
					return FontWeights.Normal;
				return this.Layer.FontWeight;
			}
		}
		#endregion //ActualFontWeight

		#region Foreground


		public Brush Foreground
		{
			get { return (Brush)this.GetValue(ForegroundProperty); }
			set { this.SetValue(ForegroundProperty, value); }
		}
		#endregion //Foreground

		#region ActualForeground
		public virtual Brush ActualForeground
		{
			get
			{
				// A null Foreground defers to the layer; without a layer the text gets a null
				// brush.
				if (this.Foreground != null)
					return this.Foreground;
				if (this.Layer == null)
					return null;
				return this.Layer.Foreground;
			}
		}
		#endregion //ActualForeground

		#region ShadowFill

		public Brush ShadowFill
		{
			get { return (Brush)this.GetValue(ShadowFillProperty); }
			set { this.SetValue(ShadowFillProperty, value); }
		}
		#endregion //ShadowFill

		#region ActualShadowFill
		public virtual Brush ActualShadowFill
		{
			get
			{
				// A null ShadowFill defers to the layer; a null result makes
				// RefreshShadowProperties remove any shadows.
				if (this.ShadowFill != null)
					return this.ShadowFill;
				if (this.Layer == null)
					return null;
				return this.Layer.ShadowFill;
			}
		}
		#endregion //ActualShadowFill

		#region ActualShadowStroke
		public virtual Brush ActualShadowStroke
		{
			get
			{
                // Only a locally set ShadowFill produces an element-specific outline. It is a copy
                // of that brush at half opacity, so a fill of opacity 0.8 yields an outline of 0.4
                // and the original brush is left unchanged.
                var value = ReadLocalValue(MapElement.ShadowFillProperty);
				Brush brush = null;
				if (value != null && value != DependencyProperty.UnsetValue)
				{
					brush = BrushUtil.Duplicate(value as Brush);
					brush.Opacity = brush.Opacity * 0.5;
				}
				else
				{
					// Otherwise the outline brush comes from the layer, or is null without a
					// layer.
					brush = (this.Layer != null ? this.Layer.ShadowStroke : null);
				}

				return brush;
			}
		}
		#endregion //ActualShadowStroke

		#region ShadowOffset

		public Point ShadowOffset
		{
			get { return (Point)this.GetValue(ShadowOffsetProperty); }
			set { this.SetValue(ShadowOffsetProperty, value); }
		}
		#endregion //ShadowOffset

		#region ActualShadowOffset
		public virtual Point ActualShadowOffset
		{
			get
			{
                // The local value is checked first so an explicit (0,0) can turn off a shadow the
                // layer would otherwise give.
                var value = this.ReadLocalValue(MapElement.ShadowOffsetProperty);
				if (value != DependencyProperty.UnsetValue)
					return (Point)value;
				// A non-local, non-zero offset wins next; after that the layer's offset is used,
				// or (0,0), which means no shadow, when there is no layer.
				if (this.ShadowOffset != new Point(0, 0))
					return this.ShadowOffset;
				if (this.Layer == null)
					return new Point(0, 0);
				return this.Layer.ShadowOffset;
			}
		}
		#endregion //ActualShadowOffset


		#region Fill

		public Brush Fill
		{
			get { return (Brush)this.GetValue(FillProperty); }
			set { this.SetValue(FillProperty, value); }
		}
		#endregion //Fill

		#region ActualFill
		public virtual Brush ActualFill
		{
			get
			{
				// An explicit Fill always wins, and with no layer the result is just Fill,
				// possibly null. Otherwise the layer's fill mode chooses the source.
				if (this.Fill == null && this.Layer != null)
				{
					switch (this.ActualFillMode)
					{
						case MapFillMode.None:
							return this.Layer.Fill;
						case MapFillMode.RandomInterpolate:
							// Both random modes pass this element's fixed number, so the element
							// keeps the same colour across every refresh and re-render instead of
							// changing each time.
							return this.Layer.GetRandomInterpolateBrush(number);
						case MapFillMode.RandomSelect:
							return this.Layer.GetRandomSelectBrush(number);
						case MapFillMode.Choropleth:
							// Choropleth passes the element's Value to the layer to get a brush
							// for it; ScaledValue changes trigger RefreshFillProperties so the
							// shape picks this up.
							return this.Layer.GetScaledBrush(this.Value);
					}
				}
				return this.Fill;
			}
		}
		#endregion //ActualFill

		#region Stroke

		public Brush Stroke
		{
			get { return (Brush)this.GetValue(StrokeProperty); }
			set { this.SetValue(StrokeProperty, value); }
		}
		#endregion //Stroke

		#region ActualStroke
		public virtual Brush ActualStroke
		{
			get
			{
				if (this.Stroke != null)
					return this.Stroke;
				if (this.Layer == null)
					return null;
				return this.Layer.Stroke;
			}
		}
		#endregion //ActualStroke

		#region StrokeDashArray


		public DoubleCollection StrokeDashArray
		{
			get { return (DoubleCollection)this.GetValue(StrokeDashArrayProperty); }
			set { this.SetValue(StrokeDashArrayProperty, value); }
		}
		#endregion //StrokeDashArray

		#region ActualStrokeDashArray
		public virtual DoubleCollection ActualStrokeDashArray
		{
			get
			{
				// The element's own collection is returned as is.
				if (StrokeDashArray != null)
					return StrokeDashArray;
				if (this.Layer == null)
					return null;
				// The layer's dash array is duplicated, so each element's shape gets a separate
				// collection rather than sharing the layer's instance.
				return ShapeUtil.Duplicate(this.Layer.StrokeDashArray);
			}
		}
		#endregion //ActualStrokeDashArray

		#region StrokeDashCap


		public PenLineCap StrokeDashCap
		{
			get { return (PenLineCap)this.GetValue(StrokeDashCapProperty); }
			set { this.SetValue(StrokeDashCapProperty, value); }
		}
		#endregion //StrokeDashCap

		#region ActualStrokeDashCap
		public virtual PenLineCap ActualStrokeDashCap
		{
			get
			{
				// Local value first, so an explicit Flat overrides the layer.
				var value = this.ReadLocalValue(MapElement.StrokeDashCapProperty);
				if (value != DependencyProperty.UnsetValue)
					return (PenLineCap)value;
				// Then any non-Flat effective value; then the layer's cap, or Flat without a
				// layer.
				if (this.StrokeDashCap != PenLineCap.Flat)
					return this.StrokeDashCap;
				if (this.Layer == null)
					return PenLineCap.Flat;
				return this.Layer.StrokeDashCap;
			}
		}
		#endregion //ActualStrokeDashCap

		#region StrokeStartLineCap


		public PenLineCap StrokeStartLineCap
		{
			get { return (PenLineCap)this.GetValue(StrokeStartLineCapProperty); }
			set { this.SetValue(StrokeStartLineCapProperty, value); }
		}
		#endregion //StrokeStartLineCap

		#region ActualStrokeStartLineCap
		public virtual PenLineCap ActualStrokeStartLineCap
		{
			get
			{
				// Same rule as ActualStrokeDashCap: local value, then non-Flat value, then the
				// layer or Flat.
				var value = ReadLocalValue(MapElement.StrokeStartLineCapProperty);
				if (value != DependencyProperty.UnsetValue)
					return (PenLineCap)value;
				if (this.StrokeStartLineCap != PenLineCap.Flat)
					return StrokeStartLineCap;
				if (this.Layer == null)
					return PenLineCap.Flat;
				return this.Layer.StrokeStartLineCap;
			}
		}
		#endregion //ActualStrokeStartLineCap

		#region StrokeEndLineCap

		public PenLineCap StrokeEndLineCap
		{
			get { return (PenLineCap)this.GetValue(StrokeEndLineCapProperty); }
			set { this.SetValue(StrokeEndLineCapProperty, value); }
		}
		#endregion //StrokeEndLineCap

		#region ActualStrokeEndLineCap
		public virtual PenLineCap ActualStrokeEndLineCap
		{
			get
			{
                // Same rule as ActualStrokeDashCap, applied to the end cap.
                var value = ReadLocalValue(MapElement.StrokeEndLineCapProperty);
				if (value != DependencyProperty.UnsetValue)
					return (PenLineCap)value;
				if (this.StrokeEndLineCap != PenLineCap.Flat)
					return StrokeEndLineCap;
				if (this.Layer == null)
					return PenLineCap.Flat;
				return this.Layer.StrokeEndLineCap;
			}
		}
		#endregion //ActualStrokeEndLineCap

		#region StrokeLineJoin


		public PenLineJoin StrokeLineJoin
		{
			get { return (PenLineJoin)this.GetValue(StrokeLineJoinProperty); }
			set { this.SetValue(StrokeLineJoinProperty, value); }
		}
		#endregion //StrokeLineJoin

		#region ActualStrokeLineJoin
		public virtual PenLineJoin ActualStrokeLineJoin
		{
			get
			{
                // Miter is the neutral value here: local value first, then any non-Miter value,
                // then the layer's join or Miter.
                var value = ReadLocalValue(MapElement.StrokeLineJoinProperty);
				if (value != DependencyProperty.UnsetValue)
					return (PenLineJoin)value;
				if (this.StrokeLineJoin != PenLineJoin.Miter)
					return StrokeLineJoin;
				if (this.Layer == null)
					return PenLineJoin.Miter;
				return this.Layer.StrokeLineJoin;
			}
		}
		#endregion //ActualStrokeLineJoin

		#region StrokeMiterLimit


		public double StrokeMiterLimit
		{
			get { return (double)this.GetValue(StrokeMiterLimitProperty); }
			set { this.SetValue(StrokeMiterLimitProperty, value); }
		}
		#endregion //StrokeMiterLimit

		#region ActualStrokeMiterLimit
		public virtual double ActualStrokeMiterLimit
		{
			get
			{
				// A miter limit of 0 is treated as unset; without a layer the result stays 0.
				// RefreshStrokeProperties later divides it by the viewport scale.
				if (this.StrokeMiterLimit != 0)
					return StrokeMiterLimit;
				if (this.Layer == null)
					return 0;
				return this.Layer.StrokeMiterLimit;
			}
		}
		#endregion //ActualStrokeMiterLimit

		#region StrokeThickness

		public double StrokeThickness
		{
			get { return (double)this.GetValue(StrokeThicknessProperty); }
			set { this.SetValue(StrokeThicknessProperty, value); }
		}
		#endregion //StrokeThickness

		#region ActualStrokeThickness

		public virtual double ActualStrokeThickness
		{
			get
			{
				// A thickness of 0 is treated as unset; without a layer the fallback is 1. The
				// result is in screen units and is divided by the viewport scale before it reaches
				// the shape.
				if (this.StrokeThickness != 0)
					return StrokeThickness;
				if (this.Layer == null)
					return 1;
				return this.Layer.StrokeThickness;
			}
		}
		#endregion //ActualStrokeThickness


		#endregion // Public

		#region Internal

		#region CullFlag

		/// <summary>
		/// Result of the last Cull call. OnPropertyChanged skips visual refreshes while it is
		/// Culled.
		/// </summary>
		internal MapCullFlag CullFlag
		{
			get;
			set;
		}

		#endregion // CullFlag

		#region Visual

		/// <summary>
		/// Holds the WPF objects of the current rendering (shape, shadow shape, text blocks, value
		/// viewer, hover storyboard). It is null whenever the element is not rendered; Derender
		/// clears it.
		/// </summary>
		internal MapElementVisual Visual
		{
			get;
			set;
		}

		#endregion // Visual

		#region Private/Internal
		/// <summary>
		/// Named values for names that have no writable public property. It stays null until the
		/// first one is set, and RemoveCustomProperty resets it to null once empty.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, object> customProperties;

		private System.Collections.Generic.Dictionary<string, object> CustomProperties
		{
			get
			{
				// Creates the dictionary on first access.
				return this.customProperties ?? (this.customProperties = new Dictionary<string, object>());
			}
		}

		private Point symbolOrigin = new Point(Double.NaN, Double.NaN);

		/// <summary>
		/// A shared random number generator.
		/// </summary>
		static Random random = new Random();

		/// <summary>
		/// A random starting point for this element's generated values.
		/// Especially useful for random color generation. Calculated once, but allows random brushes to remain static
		/// </summary>
		private float number = (float)MapElement.random.NextDouble();
		#endregion //Private/Internal

		#endregion // Internal

		#region Private

		#endregion // Private

		#endregion // Properties

		#region Events

		/// <summary>
		/// Occurs when a property value of the element changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion // Events

		#region Methods

		#region Public

        #region INotifyPropertyChanged
        private void OnPropertyChanged(System.Windows.DependencyProperty dp, string name, object oldValue, object newValue)
        {
			// The map is told about every change, including custom properties, whether or not the
			// element is currently rendered.
			XamMap map = this.Layer?.Map;
            if (map != null)
            {
                map.OnElementPropertyChanged(this, name, oldValue, newValue);
            }

			// Visuals are refreshed only for an element that is on screen (not culled), attached
			// to a layer and already rendered.
			if (this.CullFlag != MapCullFlag.Culled && this.Layer != null && this.Visual != null)
			{
				if (dp == CaptionProperty)
				{
					// only re-render if we are going from showing a string caption to not showing a caption or vice versa
					if (String.IsNullOrEmpty((string)oldValue) != String.IsNullOrEmpty((string)newValue))
					{
						this.Render();
						this.Layer.PlaceWindow();
					}
				}
                else if (dp == ValueProperty || dp == ScaledValueProperty || dp == ToolTipProperty || dp == null)
                {
                    this.RefreshCaptionText();
					this.RefreshToolTip();
					this.Layer.PlaceWindow();   
                }
		    }
            // Runs last, so handlers see visuals that are already updated.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion //INotifyPropertyChanged

		#region Custom Properties

		/// <summary>
		/// Sets the value of a property of the element, or of a custom property if the element has no such writable property.
		/// </summary>
		/// <param name="name">The name of the property</param>
		/// <param name="value">The value to set</param>
		/// <returns>Always true</returns>
		public bool SetProperty(string name, object value)
		{
			// Looks up a public instance property on the runtime type, so subclass properties are
			// found too. A property that exists but has no setter falls through to the custom
			// dictionary.
			PropertyInfo pi = this.GetType().GetProperty(name);
			if (pi != null && pi.CanWrite)
			{
				// The value is converted to the property's type first. A failed conversion or a
				// setter exception is swallowed, leaving the property unchanged, and the method
				// still returns true.
				try
				{
					value = TypeUtil.ChangeType(pi.PropertyType, value);
					pi.SetValue(this, value, null);
				}
				catch
				{
				}
			}
			else
			{
				if (this.customProperties == null)
				{
					this.customProperties = new Dictionary<string, object>();
				}
				// The previous value, or null for a new name, is captured so the notification
				// carries the old and new values.
				object oldValue = null;
				this.customProperties.TryGetValue(name, out oldValue);
				this.customProperties[name] = value;
				// The null dp routes this through the caption and tooltip refresh branch of
				// OnPropertyChanged.
				this.OnPropertyChanged(null, name, oldValue, value);
			}
			return true;
		}

		/// <summary>
		/// Determines whether a custom property with the specified name has been set.
		/// </summary>
		/// <param name="name">The name of the custom property</param>
		/// <returns>True if the custom property exists</returns>
		public bool HasCustomProperty(string name)
		{
			// Only the custom dictionary is consulted; real properties of the same name are not
			// counted.
			return this.customProperties != null && this.customProperties.ContainsKey(name);
		}

		/// <summary>
		/// Removes the custom property with the specified name.
		/// </summary>
		/// <param name="name">The name of the custom property</param>
		/// <returns>True if the custom property was removed</returns>
		public bool RemoveCustomProperty(string name)
		{
			bool removed = false;
			if (this.customProperties != null)
			{
				// The value is read before removal so the change notification reports it as the
				// old value with null as the new one.
				object oldValue = null;
				this.customProperties.TryGetValue(name, out oldValue);
				removed = this.customProperties.Remove(name);
				if (removed)
				{
					this.OnPropertyChanged(null, name, oldValue, null);
					// Dropping the empty dictionary makes HasCustomProperties report false again.
					if (this.customProperties.Count == 0)
					{
						this.customProperties = null;
					}
				}
			}
			return removed;
		}

		/// <summary>
		/// Gets the value of a property of the element, or of a custom property if the element has no such property.
		/// </summary>
		/// <param name="name">The name of the property</param>
		/// <returns>The value, or null if none was found</returns>
		public object GetProperty(string name)
		{
			// A public property of that name takes precedence, so a custom entry with the same
			// name as a read-only property is never returned here.
			PropertyInfo pi = this.GetType().GetProperty(name);
			object value = null;
			if (pi != null)
			{
				value = pi.GetValue(this, null);
			}
			else if (this.customProperties != null)
			{
				this.customProperties.TryGetValue(name, out value);
			}
			return value;
		}

		#endregion // Custom Properties

        #region ContainsPoint

        /// <summary>
        /// Determines whether the Shape element contains the specified point.
        /// </summary>
        /// <param name="pt">The point to check</param>
        /// <returns>A boolean indicating whether the shape contains that point</returns>
		public virtual bool Contains(Point pt)
		{
			// The default test is the bounding box in world coordinates; subclasses can override
			// it with exact geometry.
			return this.WorldRect.Contains(pt);
		}
		#endregion // ContainsPoint


		#region ElementPropertyValue

		internal object ElementPropertyValue(object obj, string propertyName)
		{
			// Resolves format placeholders for StringFormatUtil: first a readable public property
			// of obj, then this element's custom properties by the same name, else null.
			PropertyInfo pi = obj.GetType().GetProperty(propertyName);
			if (pi != null && pi.CanRead)
			{
				return pi.GetValue(obj, null);
			}

			else if (this.CustomProperties.TryGetValue(propertyName, out obj))
			{
				return obj;
			}
			return null;
		}
		#endregion // ElementPropertyValue



		#endregion // Public

		#region Internal

		#region Visual Event Handlers

		internal void Visual_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Each visual event is forwarded to the map's state machine with this element as the
			// source, so selection, hover and click logic stays in one place. These handlers need
			// Layer and Layer.Map to be non-null when the event fires.
			this.Layer.Map.StateMachine.Dispatch(MapStateTrigger.Element_MouseLeftButtonUp, this, e);
		}

		internal void Visual_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.Layer.Map.StateMachine.Dispatch(MapStateTrigger.Element_MouseLeftButtonDown, this, e);
		}

		internal void Visual_MouseLeave(object sender, MouseEventArgs e)
		{
			this.Layer.Map.StateMachine.Dispatch(MapStateTrigger.Element_MouseLeave, this, e);
		}

		internal void Visual_MouseEnter(object sender, MouseEventArgs e)
		{
			this.Layer.Map.StateMachine.Dispatch(MapStateTrigger.Element_MouseEnter, this, e);
		}

		internal void Visual_MouseMove(object sender, MouseEventArgs e)
		{
			this.Layer.Map.StateMachine.Dispatch(MapStateTrigger.Element_MouseMove, this, e);
		}

		internal void Visual_GotFocus(object sender, RoutedEventArgs e)
		{
			this.Layer.Map.StateMachine.Dispatch(MapStateTrigger.Element_GotFocus, this, e);
		}

		internal void Visual_LostFocus(object sender, RoutedEventArgs e)
		{
			this.Layer.Map.StateMachine.Dispatch(MapStateTrigger.Element_LostFocus, this, e);
		}

		internal void Visual_LostMouseCapture(object sender, RoutedEventArgs e)
		{
			this.Layer.Map.StateMachine.Dispatch(MapStateTrigger.Element_LostMouseCapture, this, e);
		}

		#endregion // Visual Event Handlers

		#region Mouse Capture

		internal bool CaptureMouse()
		{
			// Capture is attempted only on a shape that exists, takes hit tests and is visible;
			// the result reports whether WPF granted it.
			return this.Visual != null
				&& this.Visual.Shape != null
				&& this.Visual.Shape.IsHitTestVisible
				&& this.Visual.Shape.Visibility == Visibility.Visible
				&& this.Visual.Shape.CaptureMouse();
		}

		internal void ReleaseMouseCapture()
		{
			// Safe to call when nothing is rendered; it does nothing then.
			if (this.Visual != null && this.Visual.Shape != null)
			{
				this.Visual.Shape.ReleaseMouseCapture();
			}
		}

		#endregion // Mouse Capture

		#region Cull

		internal MapCullFlag Cull(Rect rect)
		{
			// The computed flag is also stored, so OnPropertyChanged knows whether to refresh
			// visuals.
			return this.CullFlag = this.GetCull(rect);
		}

		internal virtual MapCullFlag GetCull(Rect rect)
		{
			// For example, with a viewport (0,0,10,10): a WorldRect of (2,2,3,3) is Visible,
			// (8,8,4,4) overlaps and is Clipped, and (20,20,1,1) is Culled.
			if (rect.Contains(this.WorldRect))
				return MapCullFlag.Visible;
			if (rect.IntersectsWith(this.WorldRect))
				return MapCullFlag.Clipped;
			return MapCullFlag.Culled;
		}

		#endregion // Cull

		#region RefreshRenderTransformProperties

		internal void RefreshRenderTransformProperties()
		{

		}
		#endregion // RefreshRenderTransformProperties

		#region RefreshInteractivityProperties

		internal void RefreshInteractivityProperties()
		{
			// Hit testing follows only ActualIsSensitive; the IsSelectable and IsClickable
			// callbacks also run this method, but those flags do not change the result.
			if (this.Visual != null
&& this.Visual.Shape != null
)
				this.Visual.Shape.IsHitTestVisible = this.ActualIsSensitive;
		}
		#endregion // RefreshInteractivityProperties

		#region RefreshTextProperties

		/// <summary>
		/// With onlyScalling true only the render transforms are rebuilt; font and brush settings
		/// are kept. This is the cheap path used after a zoom.
		/// </summary>
		internal void RefreshTextProperties(bool onlyScalling)
		{
			if (this.Visual != null && this.Visual.TextBlocks != null)
			{
				double scale = this.GetCurrentViewportScale();
				// A scale of zero or less leaves the text untouched rather than dividing by it.
				if (scale > 0)
				{
					foreach (SmartTextBlock element in this.Visual.TextBlocks)
					{
						if (!onlyScalling)
						{
							// Labels never take hit tests, so mouse events pass through to the
							// shape underneath.
							element.Element.IsHitTestVisible = false;
							element.Element.FontFamily = this.ActualFontFamily;
							element.Element.FontStyle = this.ActualFontStyle;
							element.Element.FontWeight = this.ActualFontWeight;
							element.Element.Foreground = this.ActualForeground;
							element.Element.FontSize = this.ActualFontSize;
						}

                        ScaleTransform transform = new ScaleTransform();
						// Inverse scaling keeps text at a constant screen size: at viewport scale
						// 4 the transform is 0.25, centred on the text block's own middle so the
						// label shrinks in place.
						transform.ScaleX = transform.ScaleY = 1 / scale;
						Size size = element.GetSmartElementSize();
						transform.CenterX = size.Width / 2;
						transform.CenterY = size.Height / 2;
						element.Element.RenderTransform = transform;

						if (element.ShadowElement != null)
						{
							if (!onlyScalling)
							{
								element.ShadowElement.IsHitTestVisible = false;
								// The shadow copies its font from the main text block, which must
								// therefore be updated first, as it is just above.
								element.ShadowElement.FontFamily = element.Element.FontFamily;
								element.ShadowElement.FontStyle = element.Element.FontStyle;
								element.ShadowElement.FontWeight = element.Element.FontWeight;
								element.ShadowElement.FontSize = this.ActualFontSize;
							}

							// The shadow shares the main block's transform object, so both scale
							// the same way.
							element.ShadowElement.RenderTransform = transform;
						}
					}
				}
			}
		}
		#endregion // RefreshTextProperties


		#region RefreshShadowProperties

		internal void RefreshShadowProperties(bool onlyScalling)
		{
			if (this.Visual == null)
				return;

			Point shadowOffset = this.ActualShadowOffset;
			Brush shadowFill = this.ActualShadowFill;

			// A shadow is drawn only for a numeric, non-zero offset with a non-null,
			// non-transparent fill. For example, offset (0,0) or a fill at opacity 0 removes any
			// existing shadow in the else branch.
			bool showShadow = !Double.IsNaN(shadowOffset.X) && !Double.IsNaN(shadowOffset.Y);
			showShadow &= (shadowOffset.X != 0 || shadowOffset.Y != 0) && shadowFill != null && shadowFill.Opacity != 0;

			double scale = this.GetCurrentViewportScale();
			// A non-positive scale also falls to the else branch and removes the shadows.
			if (showShadow && scale > 0)
			{
				double result = 1.0 / scale;

				if (this.Visual.TextBlocks != null)
				{
					foreach (SmartTextBlock element in this.Visual.TextBlocks)
					{
						// Shadow text blocks are created lazily and only on a full refresh; a
						// scale-only pass just updates ones that already exist.
						if (element.ShadowElement == null && !onlyScalling)
						{
							element.ShadowElement = new System.Windows.Controls.TextBlock();
							element.ShadowElement.IsHitTestVisible = false;
							element.ShadowElement.FontFamily = element.Element.FontFamily;
							element.ShadowElement.FontStyle = element.Element.FontStyle;
							element.ShadowElement.FontWeight = element.Element.FontWeight;
							element.ShadowElement.Text = element.Element.Text;
							element.ShadowElement.FontSize = element.Element.FontSize;
							// The new shadow text takes the main block's current transform; later
							// text refreshes keep the two in step.
							element.ShadowElement.RenderTransform = element.Element.RenderTransform;
							this.Layer.TextCanvas.Children.Add(element.ShadowElement);
						}

						if (element.ShadowElement != null)
						{
							// The offset is in screen units and converted to world units: for
							// example, (2,2) at scale 4 becomes (0.5,0.5), so the shadow stays 2
							// pixels away at any zoom.
							element.ShadowOffset = new Point()
							{
								X = shadowOffset.X * result,
								Y = shadowOffset.Y * result
							};
							element.ShadowElement.Foreground = shadowFill;
						}
					}
				}

				if (this.Visual.Shape != null)
				{
					// The shadow shape is a duplicate of the current shape's points or geometry,
					// so it has the same outline without sharing the collection. Only Polygon,
					// Polyline and Path shapes get one.
					if (this.Visual.ShadowShape == null && !onlyScalling)
					{
						if (this.Visual.Shape is Polygon)
						{
							this.Visual.ShadowShape = new Polygon() { Points = ShapeUtil.Duplicate((this.Visual.Shape as Polygon).Points) };
						}
						if (this.Visual.Shape is System.Windows.Shapes.Polyline)
						{
							this.Visual.ShadowShape = new System.Windows.Shapes.Polyline() { Points = ShapeUtil.Duplicate((this.Visual.Shape as System.Windows.Shapes.Polyline).Points) };
						}
						if (this.Visual.Shape is System.Windows.Shapes.Path)
							this.Visual.ShadowShape = new System.Windows.Shapes.Path() { Data = GeometryUtil.Duplicate((this.Visual.Shape as System.Windows.Shapes.Path).Data) };

                        if (this.Visual.ShadowShape != null)
                        {
                            this.Visual.ShadowShape.StrokeMiterLimit = 0;
                        }

						this.Layer.ShapeCanvas.Children.Add(this.Visual.ShadowShape);
					}

					if (this.Visual.ShadowShape != null)
					{
						// Path elements draw their colour as a stroke (see RefreshFillProperties),
						// so their shadow is a stroked line as thick as the element's stroke.
						if (this is PathElement)
						{
							if (!onlyScalling)
							{
								this.Visual.ShadowShape.Fill = null;
								this.Visual.ShadowShape.Stroke = shadowFill;
							}

							this.Visual.ShadowShape.StrokeThickness = this.ActualStrokeThickness * result;
						}
						else
						{
							if (!onlyScalling)
							{
								this.Visual.ShadowShape.Fill = shadowFill;
								this.Visual.ShadowShape.Stroke = this.ActualShadowStroke; //Work around. (Outline looks clearer.)
							}

							// Filled shapes get a fixed 3-pixel outline, converted to world units
							// by the same 1/scale factor.
							this.Visual.ShadowShape.StrokeThickness = 3 * result; //Work around. (Outline looks clearer.)
						}
						this.Visual.ShadowShape.IsHitTestVisible = false;
						// The translation uses the same scaled offset as the text shadows, so
						// shape and label shadows line up.
						this.Visual.ShadowShape.RenderTransform = new TranslateTransform()
						{ 
							X = shadowOffset.X * result, 
							Y = shadowOffset.Y * result 
						};
					}
				}
			}
			else
			{
				// Removing both the shadow text blocks and the shadow shape from their canvases
				// and clearing the references lets a later call with a valid offset and fill
				// recreate them from scratch.
				if (this.Visual.TextBlocks != null)
				{
					foreach (SmartTextBlock element in this.Visual.TextBlocks)
					{
						if (element.ShadowElement != null)
						{
							this.Layer.TextCanvas.Children.Remove(element.ShadowElement);
							element.ShadowElement = null;
						}
					}
				}
				if (this.Visual.ShadowShape != null)
				{
					this.Layer.ShapeCanvas.Children.Remove(this.Visual.ShadowShape);
					this.Visual.ShadowShape = null;
				}
			}
		}
		#endregion // RefreshShadowProperties


		#region RefreshStrokeProperties

		internal void RefreshStrokeProperties(bool onlyScalling)
		{
			if (this.Visual != null && this.Visual.Shape != null)
			{
				// Stroke sizes are given in screen pixels and divided by the viewport scale; a
				// non-positive scale leaves the shape unchanged.
				double scale = this.GetCurrentViewportScale();
				if (scale > 0)
				{
					if (!onlyScalling)
					{
						// A path element's Stroke carries its fill colour and is set by
						// RefreshFillProperties, so it is not overwritten here.
						if (!(this is PathElement))
						{
							this.Visual.Shape.Stroke = this.ActualStroke;
						}
						this.Visual.Shape.StrokeDashArray = this.ActualStrokeDashArray;
						this.Visual.Shape.StrokeDashCap = this.ActualStrokeDashCap;
						this.Visual.Shape.StrokeEndLineCap = this.ActualStrokeEndLineCap;
						this.Visual.Shape.StrokeLineJoin = this.ActualStrokeLineJoin;
						this.Visual.Shape.StrokeStartLineCap = this.ActualStrokeStartLineCap;
					}
					double result = 1.0 / scale;
					this.Visual.Shape.StrokeMiterLimit = this.ActualStrokeMiterLimit * result;
					// For example, a thickness of 2 at scale 4 gives 0.5 world units, which is 2
					// pixels on screen.
					this.Visual.Shape.StrokeThickness = this.ActualStrokeThickness * result;
				}
			}
		}
		#endregion // RefreshStrokeProperties


		#region RefreshFillProperties

		internal void RefreshFillProperties()
		{
			if (this.Visual != null && this.Visual.Shape != null)
			{
				// Path elements are lines with no interior, so their fill brush is applied as the
				// stroke.
				if (this is PathElement)
					this.Visual.Shape.Stroke = this.ActualFill;
				else
				    this.Visual.Shape.Fill = this.ActualFill;
			}
		}
		#endregion // RefreshFillProperties

		#region RefreshValueViewer

        /// <summary>
        /// The content last loaded from the value template. With useCache set it is reused instead
        /// of loading the template again, and a fresh load replaces it.
        /// </summary>
        private object _mapValueViewerCache;

		/// <summary>
		/// onlyScalling skips the rebuild and only updates the transform. useCache reuses the
		/// cached template content. reuseCurrent keeps an existing viewer when one is still needed.
		/// </summary>
		internal void RefreshValueViewer(bool onlyScalling, bool useCache, bool reuseCurrent)
		{
			if (!onlyScalling)
			{
                // A viewer is shown only for a rendered element that has a template and whose
                // symbol origin lies inside the layer's WindowRect. This expression reads Layer,
                // so it needs a layer.
                bool shouldDisplayValue =
                    this.Visual != null &&
                    this.ActualValueTemplate != null &&
                    this.Layer.WindowRect.Contains(this.ActualSymbolOrigin);
                bool alreadyDisplayed =
                    this.Visual != null &&
                    this.Visual.ValueViewer != null;
                if (reuseCurrent && shouldDisplayValue && alreadyDisplayed)
                {
                    return;

                }
                // Any existing viewer is torn down before a new one is built, so there is never
                // more than one per element and no event wiring is doubled.
                if (alreadyDisplayed)
                {
                    DerenderValueViewer();
                }

                if (shouldDisplayValue)
				{
					try
					{
						// The viewer's DataContext is the element itself, so template bindings
						// resolve against its properties.
						this.Visual.ValueViewer = new MapValueViewer(this);
						this.Visual.ValueViewer.DataContext = this;
						if (useCache && this._mapValueViewerCache != null)
						{
							this.Visual.ValueViewer.Content = this._mapValueViewerCache;
						}
						else
						{
							this.Visual.ValueViewer.Content = this.ActualValueTemplate.LoadContent();
							this._mapValueViewerCache = this.Visual.ValueViewer.Content;
						}
						// The viewer raises the same mouse triggers as the shape, so clicks on the
						// value label act like clicks on the element.
						this.Visual.ValueViewer.MouseLeftButtonUp += new MouseButtonEventHandler(Visual_MouseLeftButtonUp);
						this.Visual.ValueViewer.MouseLeftButtonDown += new MouseButtonEventHandler(Visual_MouseLeftButtonDown);
						this.Visual.ValueViewer.MouseMove += new MouseEventHandler(Visual_MouseMove);
						this.Visual.ValueViewer.MouseEnter += new MouseEventHandler(Visual_MouseEnter);
						this.Visual.ValueViewer.MouseLeave += new MouseEventHandler(Visual_MouseLeave);
						this.Visual.ValueViewer.LostMouseCapture += new MouseEventHandler(Visual_LostMouseCapture);
						this.Layer.TextCanvas.Children.Add(this.Visual.ValueViewer);

						this.Visual.ValueViewer.Origin = this.ActualSymbolOrigin;
						// The viewer is measured with unlimited space and arranged at its desired
						// size so the layer's placement logic knows its real extent.
						this.Visual.ValueViewer.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
						this.Visual.ValueViewer.Arrange(new Rect(0, 0, this.Visual.ValueViewer.DesiredSize.Width, this.Visual.ValueViewer.DesiredSize.Height));

						// While the layer animates, the viewer is marked Unpositioned.
						if (this.Layer.IsAnimationRunning)
							this.Visual.ValueViewer.SmartPosition = Synetors.SmartPosition.Unpositioned;
					}
					catch
					{
						// Any failure while building the viewer, including template loading,
						// leaves the element without one instead of propagating.
						this.Visual.ValueViewer = null;
					}
				}
			}
			if (this.Visual != null && this.Visual.ValueViewer != null)
			{
				double scale = this.GetCurrentViewportScale();
				if (scale > 0)
				{
					// Inverse scaling, as for text: at scale 2 the viewer is drawn at 0.5 so it
					// keeps its pixel size.
					double result = 1.0 / scale;
					ScaleTransform transform = new ScaleTransform()
					{
						ScaleX = result,
						ScaleY = result
					};
					this.Visual.ValueViewer.RenderTransform = transform;
				}
			}
		}

		/// <summary>
		/// The viewer must exist when this is called. The handlers are removed with new delegate
		/// instances, which works because delegates on the same target and method compare equal.
		/// </summary>
		private void DerenderValueViewer()
		{
			this.Visual.ValueViewer.DataContext = null;
			this.Visual.ValueViewer.Content = null;
			this.Visual.ValueViewer.MouseLeftButtonUp -= new MouseButtonEventHandler(Visual_MouseLeftButtonUp);
			this.Visual.ValueViewer.MouseLeftButtonDown -= new MouseButtonEventHandler(Visual_MouseLeftButtonDown);
			this.Visual.ValueViewer.MouseMove -= new MouseEventHandler(Visual_MouseMove);
			this.Visual.ValueViewer.MouseEnter -= new MouseEventHandler(Visual_MouseEnter);
			this.Visual.ValueViewer.MouseLeave -= new MouseEventHandler(Visual_MouseLeave);
			this.Visual.ValueViewer.LostMouseCapture -= new MouseEventHandler(Visual_LostMouseCapture);
			this.Layer.TextCanvas.Children.Remove(this.Visual.ValueViewer);
			this.Visual.ValueViewer = null;
		}

		internal virtual void RefreshScaleDependentProperties()
		{
			// Called when only the zoom changed: each refresh runs its scale-only path, and the
			// value viewer is rescaled without being rebuilt.
			this.RefreshTextProperties(true);
			this.RefreshStrokeProperties(true);
			this.RefreshShadowProperties(true);
			this.RefreshValueViewer(true, true, false);
		}
		#endregion // RefreshValueViewer

		#region RefreshToolTip

		internal void RefreshToolTip()
		{
			if (this.Visual != null && this.Visual.Shape != null)
			{
                // The old and new tooltips are compared by reference, so a string tooltip
                // formatted afresh on each call is normally assigned again.
                var oldTT = ToolTipService.GetToolTip(this.Visual.Shape);
                var tt = this.ActualToolTip;

                if (tt is string)
                {
					// A string tooltip is treated as a format string, with placeholders resolved
					// through ElementPropertyValue against this element.
					tt = StringFormatUtil.Format(tt as string, this, (obj, propertyName) =>
					{
						return this.ElementPropertyValue(obj, propertyName);
					} );
                }
				
				if (oldTT != tt)
				{
					if (tt is FrameworkElement)
					{
						FrameworkElement fe = (FrameworkElement)tt;
						// A WPF element can have only one logical parent, so a tooltip element
						// still held as Content by another ContentControl is detached first;
						// ToolTip parents are left alone.
						if (!(fe.Parent is ToolTip) && fe.Parent is ContentControl)
						{
							ContentControl cc = (ContentControl)fe.Parent;
							if (cc.Content == tt)
							{
								cc.Content = null;
							}
						}
						ToolTipService.SetToolTip(this.Visual.Shape, tt);
					}

					else if (tt is System.Windows.DataTemplate)
					{
						// A ContentControl that is already the tooltip is reused as is. Otherwise
						// a new one is created with the element as DataContext and the template's
						// content loaded into it.
						ContentControl cc = ToolTipService.GetToolTip(this.Visual.Shape) as ContentControl;
						if (cc == null)
						{
							cc = new ContentControl();
							cc.DataContext = this;
							cc.Content = (tt as System.Windows.DataTemplate).LoadContent();
						}

						ToolTipService.SetToolTip(Visual.Shape, cc);
					}

					else
					{
						ToolTipService.SetToolTip(this.Visual.Shape, tt);
					}
				}
			}
		}
		#endregion // RefreshToolTip

		#region RefreshCaptionText

		internal void RefreshCaptionText()
		{
			if (this.Visual != null && this.Visual.TextBlocks != null)
			{
				// One formatted caption is shared by all text blocks and their shadows, so labels
				// and shadows always show the same string.
				string s = StringFormatUtil.Format(this.ActualCaption, this, new StringFormatter.ValueDelegate(this.ElementPropertyValue));
				foreach (SmartTextBlock element in this.Visual.TextBlocks)
				{
					element.Element.Text = s;
					if (element.ShadowElement != null)
					{
						element.ShadowElement.Text = s;
					}
				}
			}
		}
		#endregion // RefreshCaptionText

		#region RefreshVisibilityProperties

		internal void RefreshVisibilityProperties()
		{
			// The offsets are added to ActualZIndex to order the parts of one element: shadow
			// shape 0, shape 1, value viewer 3, text shadow 4, text 5. For example, ZIndex 20 puts
			// the shape at 21 and its label at 25.
			const int TEXT_ZINDEX_BASE = 0;
			const int SHAPE_ZINDEX_BASE = 1;
			const int VALUE_VIEWER_ZINDEX_BASE = 3;
			const int TEXT_SHADOW_ZINDEX_BASE = 4;
			const int TEXT_ZINDEX_BASE2 = 5;

			int zBase = this.ActualZIndex;
			// A hover animation still running on an element that is being hidden is ended.
			if (this.Visual != null && this.Visual.HoverStoryboard != null && this.ActualVisibility != Visibility.Visible)
			{
				this.Visual.HoverStoryboard.End();
			}
			if (this.Visual != null && this.Visual.Shape != null)
			{
				this.Visual.Shape.Visibility = this.ActualVisibility;
				Panel.SetZIndex(this.Visual.Shape, zBase + SHAPE_ZINDEX_BASE);
			}
			if (this.Visual != null && this.Visual.ShadowShape != null)
			{
				this.Visual.ShadowShape.Visibility = this.ActualVisibility;
				Panel.SetZIndex(this.Visual.ShadowShape, zBase + TEXT_ZINDEX_BASE);
			}
			if (this.Visual != null && this.Visual.ValueViewer != null)
			{
				this.Visual.ValueViewer.Visibility = this.ActualVisibility;
				Panel.SetZIndex(this.Visual.ValueViewer, zBase + VALUE_VIEWER_ZINDEX_BASE);
			}
			if (this.Visual != null && this.Visual.TextBlocks != null)
			{
				foreach (SmartTextBlock element in this.Visual.TextBlocks)
				{
					element.Element.Visibility = this.ActualVisibility; 
					Panel.SetZIndex(element.Element, zBase + TEXT_ZINDEX_BASE2);
					if (element.ShadowElement != null)
					{
						element.ShadowElement.Visibility = this.ActualVisibility;
						Panel.SetZIndex(element.ShadowElement, zBase + TEXT_SHADOW_ZINDEX_BASE);
					}
				}
			}
		}
		#endregion // RefreshVisibilityProperties

		#region Render

		internal virtual void Render()
		{
			// Any earlier rendering is torn down first so re-rendering never leaves duplicate
			// shapes or handlers on the canvases.
			if (this.Visual != null)
				this.Derender();

			this.RenderOverride();

			if (this.Visual != null && this.Visual.Shape != null)
			{
				this.Visual.Shape.MouseLeftButtonUp += new MouseButtonEventHandler(Visual_MouseLeftButtonUp);
				this.Visual.Shape.MouseLeftButtonDown += new MouseButtonEventHandler(Visual_MouseLeftButtonDown);
				this.Visual.Shape.MouseMove += new MouseEventHandler(Visual_MouseMove);
				this.Visual.Shape.MouseEnter += new MouseEventHandler(Visual_MouseEnter);
				this.Visual.Shape.MouseLeave += new MouseEventHandler(Visual_MouseLeave);
				this.Visual.Shape.LostMouseCapture += new MouseEventHandler(Visual_LostMouseCapture);

				// This and the adds below need a non-null Layer with its canvases.
				this.Layer.ShapeCanvas.Children.Add(this.Visual.Shape);
			}
			if (this.Visual != null && this.Visual.TextBlocks != null)
			{
				foreach (SmartTextBlock element in this.Visual.TextBlocks)
				{
					Layer.TextCanvas.Children.Add(element.Element);
				}
				// Caption text is filled only after the text blocks are on the canvas.
				this.RefreshCaptionText();
			}

			// Order matters: text properties come before shadows because new shadow text copies
			// the main block's font, and visibility comes last so it sets z-order on the shadow
			// shapes and value viewer created in the earlier steps.
			this.RefreshTextProperties(false);
			this.RefreshShadowProperties(false);
			this.RefreshStrokeProperties(false);
			this.RefreshFillProperties();
			this.RefreshInteractivityProperties();
			this.RefreshToolTip();
			this.RefreshValueViewer(false, true, false);
			this.RefreshVisibilityProperties();
		}
		#endregion // Render

		#region Derender

		internal virtual void Derender()
		{
			// The hover storyboard is stopped and dropped before its targets are removed.
			if (this.Visual != null && this.Visual.HoverStoryboard != null)
			{
				this.Visual.HoverStoryboard.End();
				this.Visual.HoverStoryboard = null;
			}

			if (this.Visual != null && this.Visual.Shape != null)
			{
				// An assigned tooltip is replaced by an empty string, and the mouse handlers are
				// unhooked, so the discarded shape keeps no link back to this element.
				if (ToolTipService.GetToolTip(this.Visual.Shape) != null)
					ToolTipService.SetToolTip(this.Visual.Shape, "");

				this.Visual.Shape.MouseLeftButtonUp -= new MouseButtonEventHandler(Visual_MouseLeftButtonUp);
				this.Visual.Shape.MouseLeftButtonDown -= new MouseButtonEventHandler(Visual_MouseLeftButtonDown);
				this.Visual.Shape.MouseMove -= new MouseEventHandler(Visual_MouseMove);
				this.Visual.Shape.MouseEnter -= new MouseEventHandler(Visual_MouseEnter);
				this.Visual.Shape.MouseLeave -= new MouseEventHandler(Visual_MouseLeave);
				this.Visual.Shape.LostMouseCapture -= new MouseEventHandler(Visual_LostMouseCapture);

				this.Layer.ShapeCanvas.Children.Remove(this.Visual.Shape);
				this.Visual.Shape = null;
			}

			if (this.Visual != null && this.Visual.ShadowShape != null)
			{
				this.Layer.ShapeCanvas.Children.Remove(this.Visual.ShadowShape);
				this.Visual.ShadowShape = null;
			}

			// Text blocks and any value viewer are removed from the text canvas before Visual is
			// dropped, because afterwards nothing references them.
			this.DerenderTextBlocks();

			if (this.Visual != null && this.Visual.ValueViewer != null)
			{
				this.DerenderValueViewer();
			}

			// Visual is null once derendered, which is how the Refresh methods know there is
			// nothing to update.
			this.Visual = null;
		}
		#endregion // Derender

		#region DerenderTextBlocks

		internal void DerenderTextBlocks()
		{
			if (this.Visual != null && this.Visual.TextBlocks != null)
			{
				foreach (SmartTextBlock element in this.Visual.TextBlocks)
				{
					this.DerenderTextBlock(element);
				}
				// Clearing the list after removal marks the text as no longer rendered.
				this.Visual.TextBlocks = null;
			}
		}
		#endregion // DerenderTextBlocks

		#region DerenderTextBlock

		internal void DerenderTextBlock(SmartTextBlock textBlock)
		{
			// The shadow is removed along with its text; this needs a non-null Layer.
			if (textBlock.ShadowElement != null)
			{
				this.Layer.TextCanvas.Children.Remove(textBlock.ShadowElement);
			}
			this.Layer.TextCanvas.Children.Remove(textBlock.Element);
		}
		#endregion // DerenderTextBlock

		#region Place

		internal virtual void Place(SmartPlacer placer)
		{
			if (this.Visual != null)
			{
				Visibility v = this.ActualVisibility;

				if (this.Visual.ValueViewer != null && this.Visual.ValueViewer != null)
				{
					// The placer positions the value viewer and each text block. Any of them left
					// at opacity 0 afterwards is collapsed; the others follow the element's
					// visibility.
					placer.Place(this.Visual.ValueViewer);
                    if (this.Visual.ValueViewer.Opacity == 0d)
					{
						this.Visual.ValueViewer.Visibility = Visibility.Collapsed;
					}
					else
					{
						this.Visual.ValueViewer.Visibility = v;
					}
				}
				if (this.Visual.TextBlocks != null)
				{
					foreach (SmartTextBlock element in this.Visual.TextBlocks)
					{
						if (element != null)
						{
							placer.Place(element);

							if (element.Opacity == 0d)
							{
								element.Visibility = Visibility.Collapsed;
							}
							else
							{
								element.Visibility = v;
							}
						}
					}
				}
			}
		}
		#endregion // Place

		#endregion // Internal

		#region Private

		#region GetCurrentViewportScale
		/// <summary>
		/// Gets the viewport scale of the layer, falling back to the layer's base scale when no current scale is known.
		/// </summary>
		/// <returns>The scale to use for sizing strokes, text and value viewers.</returns>
		protected double GetCurrentViewportScale()
		{
			// A NaN or zero current scale falls back to the layer's ViewportScale. Callers still
			// check for a positive result before dividing by it. This needs a non-null Layer.
			if (Double.IsNaN(this.Layer.CurrentViewportScale) || this.Layer.CurrentViewportScale == 0)
				return this.Layer.ViewportScale;
			return this.Layer.CurrentViewportScale;
		}
		#endregion //GetCurrentViewportScale

		#endregion // Private

		#endregion // Methods
	}
}
