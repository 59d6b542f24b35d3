using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Synetors.Collections;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Charts.Scatter;
using System.Windows.Documents;
using Synetors.Controls.Charts.Annotation;
using Panel=System.Windows.Controls.Panel;

namespace Synetors.Controls.Charts 
{
	public abstract partial class ShapeSeriesBase
	{
		#region Constants

		#region IsCustomShapeStyleAllowed

		/// <summary>
		/// Name of the <see cref="IsCustomShapeStyleAllowed"/> property.
		/// </summary>
		protected internal const string IsCustomShapeStyleAllowedPropertyName = "IsCustomShapeStyleAllowed";

		/// <summary>
		/// Identifies the <see cref="IsCustomShapeStyleAllowed"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsCustomShapeStyleAllowedProperty = DependencyProperty.Register( "IsCustomShapeStyleAllowed", typeof( bool ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( false, ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "IsCustomShapeStyleAllowed", e.OldValue, e.NewValue ) ) );
		#endregion //IsCustomShapeStyleAllowed

		#region IsCustomShapeMarkerStyleAllowed

		/// <summary>
		/// Name of the <see cref="IsCustomShapeMarkerStyleAllowed"/> property.
		/// </summary>
		protected internal const string IsCustomShapeMarkerStyleAllowedPropertyName = "IsCustomShapeMarkerStyleAllowed";

		/// <summary>
		/// Identifies the <see cref="IsCustomShapeMarkerStyleAllowed"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsCustomShapeMarkerStyleAllowedProperty = DependencyProperty.Register( "IsCustomShapeMarkerStyleAllowed", typeof( bool ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( false, ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "IsCustomShapeMarkerStyleAllowed", e.OldValue, e.NewValue ) ) );
		#endregion //IsCustomShapeMarkerStyleAllowed

		#region FillMemberPath
		/// <summary>
		/// Changing FillMemberPath resets the fill scale globals and re-registers FillColumn
		/// against the current items source.
		/// </summary>
		internal const string FillMemberPathPropertyName = "FillMemberPath";

		/// <summary>
		/// Identifies the <see cref="FillMemberPath"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FillMemberPathProperty = DependencyProperty.Register( "FillMemberPath", typeof( string ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "FillMemberPath", e.OldValue, e.NewValue ) ) );
		#endregion //FillMemberPath

		#region FillScale
		/// <summary>
		/// Assigning a new FillScale adds this series to the scale's Series list and removes it
		/// from the old one, which GetActualRangeForFillColumn counts when deciding on global
		/// values.
		/// </summary>
		internal const string FillScalePropertyName = "FillScale";

		/// <summary>
		/// Identifies the <see cref="FillScale"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FillScaleProperty = DependencyProperty.Register( "FillScale", typeof( BrushScale ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "FillScale", e.OldValue, e.NewValue ) ) );
		#endregion //FillScale

		#region FillColumn
		internal const string FillColumnPropertyName = "FillColumn";
		#endregion // FillColumn

		#region FillScaleUseGlobalValues
		/// <summary>
		/// Global values are used only when the scale is a ValueBrushScale shared by more than one
		/// series.
		/// </summary>
		internal const string FillScaleUseGlobalValuesPropertyName = "FillScaleUseGlobalValues";

		/// <summary>
		/// Identifies the <see cref="FillScaleUseGlobalValues"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FillScaleUseGlobalValuesProperty = DependencyProperty.Register( "FillScaleUseGlobalValues", typeof( bool ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( false, ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "FillScaleUseGlobalValues", e.OldValue, e.NewValue ) ) );
		#endregion //FillScaleUseGlobalValues

		#region ActualItemSearchMode

		/// <summary>
		/// ActualItemSearchMode has no dependency property; it is a plain field kept in step with
		/// ItemSearchMode.
		/// </summary>
		internal const string ActualItemSearchModePropertyName = "ActualItemSearchMode";

		#endregion // ActualItemSearchMode

		#region ItemSearchMode

		internal const string ItemSearchModePropertyName = "ItemSearchMode";

		/// <summary>
		/// Identifies the <see cref="ItemSearchMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ItemSearchModeProperty = DependencyProperty.Register( "ItemSearchMode",
			typeof( ShapeItemSearchMode ), typeof( ShapeSeriesBase ),
			new PropertyMetadata(
				ShapeItemSearchMode.Auto,
				( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "ItemSearchMode", e.OldValue, e.NewValue ) ) );
		#endregion //ItemSearchMode

		#region ItemSearchThreshold

		/// <summary>
		/// Above this many items in the data source, the bounding box search and the closest shape
		/// search both give up and return -1.
		/// </summary>
		internal const string ItemSearchThresholdPropertyName = "ItemSearchThreshold";

		/// <summary>
		/// Identifies the <see cref="ItemSearchThreshold"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ItemSearchThresholdProperty = DependencyProperty.Register( "ItemSearchThreshold", typeof( int ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( 10000, ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "ItemSearchThreshold", e.OldValue, e.NewValue ) ) );
		#endregion //ItemSearchThreshold

		#region ItemSearchPointsThreshold

		/// <summary>
		/// Registered and exposed, but none of the shown search code reads this threshold.
		/// </summary>
		internal const string ItemSearchPointsThresholdPropertyName = "ItemSearchPointsThreshold";

		/// <summary>
		/// Identifies the <see cref="ItemSearchPointsThreshold"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ItemSearchPointsThresholdProperty = DependencyProperty.Register( "ItemSearchPointsThreshold", typeof( int ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( 10000, ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "ItemSearchPointsThreshold", e.OldValue, e.NewValue ) ) );
		#endregion //ItemSearchPointsThreshold
		#endregion // Constants

		#region Member Variables

		private double[] _xValues;
		private double[] _yValues;

		/// <summary>
		/// Matches what GetResolvedItemSearchMode returns for the default Auto mode, so the value
		/// is right before any ItemSearchMode change arrives.
		/// </summary>
		private ShapeItemSearchMode _actualItemSearchMode = ShapeItemSearchMode.ClosestBoundingBox;

		/// <summary>
		/// A RenderManager for ShapeSeries .
		/// </summary>
		protected ShapeSeriesRenderManager RenderManager;
		#endregion //Member Variables

		#region Public Methods
		/// <summary>
		/// Indicates whether the series uses a particular <see cref="Axis"/> as its YAxis.
		/// </summary>
		/// <param name="axis">The axis to check.</param>
		/// <returns>A boolean indicating whether this axis can be used as the YAxis.
		/// </returns>
		[XamSuppressWidgetMember]
		[UwpSuppressWidgetMember]
		[WFSuppressWidgetMember]
		public bool CanUseAsYAxis( object axis )
		{
			// Any NumericYAxis qualifies; no other axis type is accepted.
			if ( axis is NumericYAxis )
				return true;

			return false;
		}

		/// <summary>
		/// Indicates whether the series uses a particular <see cref="Axis"/> as its XAxis.
		/// </summary>
		/// <param name="axis">The axis to check.</param>
		/// <returns>A boolean indicating whether this axis can be used as the XAxis.
		/// </returns>
		[XamSuppressWidgetMember]
		[UwpSuppressWidgetMember]
		[WFSuppressWidgetMember]
		public bool CanUseAsXAxis( object axis )
		{
			// Any NumericXAxis qualifies; no other axis type is accepted.
			if ( axis is NumericXAxis )
				return true;

			return false;
		}
		#endregion // Public Methods

		#region Properties

		#region ActualIsCustomShapeStyleAllowed
		/// <summary>
		/// Indicates whether the series will render using the CustomShapeStyle event.
		/// </summary>
		protected bool ActualIsCustomShapeStyleAllowed
		{
			get;
			set;
		}
		#endregion //ActualIsCustomShapeStyleAllowed

		#region ActualIsCustomShapeMarkerStyleAllowed
		/// <summary>
		/// Indicates whether the series will render using the CustomShapeMarkerStyle event.
		/// </summary>
		protected bool ActualIsCustomShapeMarkerStyleAllowed
		{
			get;
			set;
		}
		#endregion //ActualIsCustomShapeMarkerStyleAllowed

		#region IsCustomShapeStyleAllowed
		/// <summary>
		/// Gets or sets whether the series can use the CustomShapeStyle event.
		/// </summary>
		/// <returns>
		/// A Boolean indicating whether the series can use the CustomShapeStyle event. The default value is <b>false</b>.
		/// </returns>
		[WidgetDefaultBoolean( false )]
		public bool IsCustomShapeStyleAllowed
		{
			get
			{
				return (bool)this.GetValue( ShapeSeriesBase.IsCustomShapeStyleAllowedProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.IsCustomShapeStyleAllowedProperty, value );
			}
		}
		#endregion //IsCustomShapeStyleAllowed

		#region IsCustomShapeMarkerStyleAllowed
		/// <summary>
		/// Gets or sets whether the series can use the CustomShapeMarkerStyle event.
		/// </summary>
		/// <returns>
		/// A Boolean indicating whether the series can use the CustomShapeMarkerStyle event.  The default value is <b>false</b>.
		/// </returns>
		[WidgetDefaultBoolean( false )]
		public bool IsCustomShapeMarkerStyleAllowed
		{
			get
			{
				return (bool)this.GetValue( ShapeSeriesBase.IsCustomShapeMarkerStyleAllowedProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.IsCustomShapeMarkerStyleAllowedProperty, value );
			}
		}
		#endregion //IsCustomShapeMarkerStyleAllowed

		#region FillMemberPath
		/// <summary>
		/// Gets or sets the value used to index the data instances in the ItemsSource binding 
		/// for the shapes to return when binding to shape's Fill property.
		/// </summary>
		/// <remarks>
		///	<para class="note"><b>Note:</b> This property must be set to a valid path in order to use the fill property.</para>
		/// </remarks>
		/// <returns>
		/// A System.String that specifies the property in the series's data source that includes 
		/// fill values.
		/// </returns>
		[WidgetDefaultString("null")]
		public string FillMemberPath
		{
			get
			{
				return (string)this.GetValue( ShapeSeriesBase.FillMemberPathProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.FillMemberPathProperty, value );
			}
		}
		#endregion //FillMemberPath

		#region FillScale
		/// <summary>
		/// Gets or sets the <see cref="BrushScale"/> object to use to provide the brushes to the 
		/// shapes when binding to the shape's Fill property.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The fill palettes requires the data in the FillMemberPath</para>
		/// </remarks>
		/// <returns>
		/// A <see cref="BrushScale"/> instance that defines the set of colors to be rendered by the 
		/// shape series.
		/// </returns>
		[JsonAPIMustSetInCodePlatforms( "WebComponents;Blazor;React;Angular" )]
		public BrushScale FillScale
		{
			get
			{
				return (BrushScale)this.GetValue( ShapeSeriesBase.FillScaleProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.FillScaleProperty, value );
			}
		}
		#endregion //FillScale

		#region FillColumn
		/// <summary>
		/// The fill data column
		/// </summary>
		protected internal IFastItemColumn<double> FillColumn
		{
			get
			{
				return this._fillColumn;
			}
			private set
			{
				if ( this._fillColumn != value )
				{
					// The old value is captured before the field is overwritten so the change
					// notification carries both values.
					IFastItemColumn<double> oldValue = this.FillColumn;
					this._fillColumn = value;
					this.RaisePropertyChanged( FillColumnPropertyName, oldValue, this.FillColumn );
				}
			}
		}
		#endregion // FillColumn

		#region FillScaleUseGlobalValues
		/// <summary>
		/// Gets or sets a boolean that indicates if the fill series uses the global min and max of the fill scale.
		/// </summary>
		/// <returns>
		/// A Boolean that indicates if the fill series uses the global min and max of the fill scale. The default value is <b>false</b>.
		/// </returns>
		public bool FillScaleUseGlobalValues
		{
			get
			{
				return (bool)this.GetValue( ShapeSeriesBase.FillScaleUseGlobalValuesProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.FillScaleUseGlobalValuesProperty, value );
			}
		}
		#endregion //FillScaleUseGlobalValues

		#region IsHighlightingSupported
		/// <summary>
		/// Protected region to check HighlightingMode on for shapeSeries
		/// </summary>
		protected override bool IsHighlightingSupported
		{
			get
			{
				return true;
			}
		}
		#endregion // IsHilightingSupported
		
		#region PrevHighlightingInfo
		/// <summary>
		/// Store the last HighlightingInfo to avoid repeated visuals work
		/// </summary>
		[SuppressMessage( "Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "We are... via an internal property." )]
		private HighlightingInfo PrevHighlightingInfo
		{
			get;
			set;
		}
		#endregion // PrevHighlightingInfo

		#region PrevMarkerHighlightingInfo
		/// <summary>
		/// Store the last HighlightingInfo to avoid repeated visuals work
		/// </summary>
		[SuppressMessage( "Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "We are... via an internal property." )]
		private HighlightingInfo PrevMarkerHighlightingInfo
		{
			get;
			set;
		}
		#endregion // PrevMarkerHighlightingInfo

		/// <summary>
		/// Specify that shape series support highlighting
		/// </summary>
		protected internal override bool HasIndividualElements
		{
			get
			{
				return true;
			}
		}

		#region GetSpecificHighlightingInfo
		/// <summary>
		/// Resizes the overlay element to fit the data series element specified 
		/// </summary>
		/// <param name="item">Item on the series to highlight</param>
		/// <param name="world">Coordinates in world space</param>
		/// <param name="prevValue">Previous value to check for repeat calls</param>
		protected virtual HighlightingInfo GetSpecificHighlightingInfo( object item, Point world, HighlightingInfo prevValue )
		{
			// Without an items source there is no index space, so nothing can be highlighted.
			if ( null == this.FastItemsSource )
				return null;

			Point position = FromWorldPosition( world );
			FrameworkElement hitShape = this.ShapeSeriesView.GetHitShape( position, false );

			int index = -1;
			// When the pointer is over no shape, the passed item is used instead; with neither a
			// shape nor an item there is nothing to highlight.
			if ( null == hitShape )
			{
				if ( item != null )
					index = this.FastItemsSource.IndexOf( item );
				else
					return null;
			}
			else if ( hitShape.DataContext != null )
			{
				// A hit shape whose DataContext is null leaves index at -1, so it yields no
				// highlight.
				index = ( (DataContext)hitShape.DataContext ).CachedIndex;
			}

			if ( index == -1 )
				return null;

			HighlightingInfo hi = new HighlightingInfo( );
			hi.Context = this;
			hi.StartIndex = index;
			hi.EndIndex = index;
			hi.IsFullRange = false;

			// The previous object is returned for the same index so callers can detect an
			// unchanged highlight by reference and skip visual work.
			if ( prevValue != null && prevValue.StartIndex == hi.StartIndex && prevValue.EndIndex == hi.EndIndex )
				return prevValue;

			return hi;
		}
		#endregion GetSpecificHighlightingInfo

		#region GetSpecificMarkerHighlightingInfo
		/// <summary>
		/// Resizes the overlay element to fit the data series element specified 
		/// </summary>
		/// <param name="item">Item on the series to highlight</param>
		/// <param name="world">Coordinates in world space</param>
		/// <param name="prevValue">Previous value to check for repeat calls</param>
		protected HighlightingInfo GetSpecificMarkerHighlightingInfo( object item, Point world, HighlightingInfo prevValue )
		{
			if ( null == this.FastItemsSource )
				return null;

			Point position = FromWorldPosition( world );
			Marker markerElement = this.ShapeSeriesView.GetHitMarker( position );

			int index = -1;
			if ( null == markerElement )
			{
				if ( item != null )
					index = this.FastItemsSource.IndexOf( item );
				else
					return null;
			}
			else
			{
				// Markers carry their own item index, so no DataContext lookup is needed.
				index = markerElement.CurrentIndex;
			}

			if ( index == -1 )
				return null;

			HighlightingInfo hi = new HighlightingInfo( );
			hi.Context = this;
			hi.StartIndex = index;
			hi.EndIndex = index;
			hi.IsFullRange = false;
			hi.IsMarker = true;

			// As with shapes, the previous object is returned unchanged when the index is the
			// same.
			if ( prevValue != null && prevValue.StartIndex == hi.StartIndex && prevValue.EndIndex == hi.EndIndex )
				return prevValue;

			return hi;
		}
		#endregion // GetSpecificMarkerHighlightingInfo

		#region ActualItemSearchMode
		/// <summary>
		/// Gets the item search mode actually used by the series.
		/// </summary>
		public ShapeItemSearchMode ActualItemSearchMode 
		{ 
			get
			{
				return this._actualItemSearchMode;

			}
			private set
			{
				// The change event fires only when the mode actually differs.
				ShapeItemSearchMode oldValue = _actualItemSearchMode;
				this._actualItemSearchMode = value;

				if ( oldValue != this._actualItemSearchMode )
					this.RaisePropertyChanged( ActualItemSearchModePropertyName, oldValue, _actualItemSearchMode );
			}
		}
		#endregion // ActualItemSearchMode

		#region GetResolvedItemSearchMode
		/// <summary>
		/// Returns the item search mode specified on the series.
		/// </summary>
		/// <returns></returns>
		protected virtual ShapeItemSearchMode GetResolvedItemSearchMode( )
		{
			// Auto resolves to ClosestBoundingBox here; derived series may override this to choose
			// something else.
			if ( this.ItemSearchMode != ShapeItemSearchMode.Auto )
				return this.ItemSearchMode;

			return ShapeItemSearchMode.ClosestBoundingBox;
		}
		#endregion // GetResolvedItemSearchMode

		#region ItemSearchMode

		/// <summary>
		/// Gets or sets whether the <see cref="GetItemIndex"/> method should navigate to find the most relevant data item.
		/// </summary>
		/// <returns>
		/// A <see cref="ShapeItemSearchMode"/> indicating the search mode for <see cref="GetItemIndex"/>. It's default value is <b>ShapeItemSearchMode.Auto</b>.
		/// </returns>
		[WidgetDefaultString("auto")]
		public ShapeItemSearchMode ItemSearchMode
		{
			get
			{
				return (ShapeItemSearchMode)this.GetValue( ShapeSeriesBase.ItemSearchModeProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.ItemSearchModeProperty, value );
			}
		}

		#endregion // ItemSearchMode

		#region ItemSearchThreshold

		/// <summary>
		/// Gets or sets the threshold after which the closest data item is determined 
		/// based on the bounding box of the polygons instead of the actual polygon.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="ItemSearchThreshold"/> property works in conjunction with the <see cref="ItemSearchPointsThreshold"/>.
		/// The chart first makes sure the actual polygon is in our cache and then starts executing a search
		/// algorithm to find the closest polygon. The chart first applies the points count threshold, and if
		/// the resulting polygon doesn't match the item count in the bounding box, it then applies the
		/// bounding box threshold. If the search loop goes below the threshold then the chart will execute
		/// a more optimized searching algorithm that uses the bounding box to trim our searches
		/// and much less points by themselves.</p>
		/// </remarks>
		/// <seealso cref="ItemSearchPointsThreshold"/>
		/// <seealso cref="ItemSearchMode"/>
		[WidgetDefaultNumber( 10000 )]
		public int ItemSearchThreshold
		{
			get
			{
				return (int)this.GetValue( ShapeSeriesBase.ItemSearchThresholdProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.ItemSearchThresholdProperty, value );
			}
		}

		#endregion // ItemSearchThreshold

		#region ItemSearchPointsThreshold

		/// <summary>
		/// Gets or sets the threshold for the flatted points that it might contain.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="ItemSearchThreshold"/> property works in conjunction with the <see cref="ItemSearchPointsThreshold"/>.
		/// The chart first makes sure the actual polygon is in our cache and then starts executing a search
		/// algorithm to find the closest polygon. The chart first applies the points count threshold, and if
		/// the resulting polygon doesn't match the item count in the bounding box, it then applies the
		/// bounding box threshold. If the search loop goes below the threshold then the chart will execute
		/// a more optimized searching algorithm that uses the bounding box to trim our searches
		/// and much less points by themselves.</p>
		/// </remarks>
		/// <seealso cref="ItemSearchThreshold"/>
		/// <seealso cref="ItemSearchMode"/>
		[WidgetDefaultNumber( 10000 )]
		public int ItemSearchPointsThreshold
		{
			get
			{
				return (int)this.GetValue( ShapeSeriesBase.ItemSearchPointsThresholdProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.ItemSearchPointsThresholdProperty, value );
			}
		}

		#endregion // ItemSearchPointsThreshold

		#endregion // Properties

		#region Methods

		#region Protected

		#region GetExactItemIndex

		/// <summary>
		/// Returns the zero-based integer index of the closest data item within this series to the given position.
		/// </summary>
		/// <remarks>
		/// used for selecting individual data items</remarks>
		/// <param name="world">The position (in world coordinates) for which to determine the closest item.</param>
		/// <returns>The zero-based index of the closest data item, or -1 if it cannot be determined.</returns>
		public override double GetExactItemIndex( Point world )
		{
			// ClosestShape and ClosestPointOnClosestShape give the same index; they differ only in
			// the position GetSeriesValuePosition returns.
			switch ( this.ActualItemSearchMode )
			{
				case ShapeItemSearchMode.ClosestBoundingBox:
					return this.GetExactItemIndexForClosestBoundingBox( world ).Item1;
				case ShapeItemSearchMode.ClosestShape:
					return this.GetExactItemIndexForClosestShape( world );
				case ShapeItemSearchMode.ClosestPointOnClosestShape:
					return this.GetExactItemIndexForClosestShape( world );
				default:
					return -1;
			}
		}

		#region GetExactItemIndexForClosestBoundingBox

		/// <summary>
		/// Returns the exact item index for mode
		/// </summary>
		/// <param name="world"></param>
		/// <returns></returns>
		protected virtual Tuple<double, Point> GetExactItemIndexForClosestBoundingBox( Point world )
		{
			// Hit regions are kept in view coordinates, so the world point is converted first.
			Point position = FromWorldPosition( world );
			Point closestPoint = new Point( double.NaN, double.NaN );

			List<ShapeHitRegion> hitRegions = this.ShapeSeriesView.ShapeHitRegions;
			if ( hitRegions == null )
				return new Tuple<double, Point>( -1, closestPoint );

			// A direct hit wins outright; shapes that are not closed are hit-tested as open
			// outlines.
			ShapeHitRegion hr = this.ShapeSeriesView.GetHitRegion( position, false, !this.AreShapesClosed );
			if ( hr != null )
			{
				closestPoint = RectUtil.GetCenter( hr.Bounds );
				return new Tuple<double, Point>( hr.Index, closestPoint );
			}

			double x = position.X;
			double y = position.Y;

			if ( null == this.FastItemsSource || null == this.XAxis || null == this.YAxis || null == this.BoundsColumn )
				return new Tuple<double, Point>( -1, closestPoint );

			// Large data sets skip the nearest-box scan and return -1, but a direct hit above is
			// still reported.
			if ( this.FastItemsSource.Count > this.ItemSearchThreshold )
				return new Tuple<double, Point>( -1, closestPoint );

			double closest = double.MaxValue;
			int idx = -1;
			for ( int i = 0; i < hitRegions.Count; i++ )
			{
				// The distance is squared because it is only compared, so no square root is
				// needed; a point inside a box has distance 0.
				double val = RectUtil.GetDistanceSquared( hitRegions[i].Bounds, position );

				if ( val < closest )
				{
					closest = val;
					idx = hitRegions[i].Index;
					closestPoint = RectUtil.GetCenter( hitRegions[i].Bounds );
				}
			}

			return new Tuple<double, Point>( idx, closestPoint );
		}

		#endregion // GetExactItemIndexForClosestBoundingBox

		#region GetClosestShape

		private Tuple<int, Point, Point> GetClosestShape( Point world )
		{
			// Unlike the bounding box search, the item count and axis checks here run before any
			// hit test, so a direct hit over a large data set still returns -1.
			Point position = FromWorldPosition( world );
			double x = position.X;
			double y = position.Y;
			Point closestPoint = new Point( double.NaN, double.NaN );

			if ( null == this.FastItemsSource || null == this.XAxis || null == this.YAxis || null == this.BoundsColumn )
				return new Tuple<int, Point, Point>( -1, closestPoint, closestPoint );

			if ( this.FastItemsSource.Count > this.ItemSearchThreshold )
				return new Tuple<int, Point, Point>( -1, closestPoint, closestPoint );

			double closest = double.MaxValue;

			List<ShapeHitRegion> hitRegions = this.ShapeSeriesView.ShapeHitRegions;
			if ( hitRegions == null )
				return new Tuple<int, Point, Point>( -1, closestPoint, closestPoint );

			ShapeHitRegion hr = this.ShapeSeriesView.GetHitRegion( position, false, !this.AreShapesClosed );
			if ( hr != null )
			{
				Point center = RectUtil.GetCenter( hr.Bounds );
				Tuple<double, Point> distToPolygon = this.DistanceSquaredToPolygon( position, hr.Points, this.AreShapesClosed );
				return new Tuple<int, Point, Point>( hr.Index, distToPolygon.Item2, center );
			}

			// First pass: this sets the smallest "near distance plus diagonal" upper bound among all boxes,
			// so the second pass tests every region that could be closest. For a 3x4 box 5 away, val2 is (5+5)^2 = 100.
			for ( int i = 0; i < hitRegions.Count; i++ )
			{
				Rect r = hitRegions[i].Bounds;
				double val = RectUtil.GetDistanceSquared( r, position );

				// Find the distance to the far corner.
				double diag = Math.Sqrt( r.Width * r.Width + r.Height * r.Height ) + Math.Sqrt( val );
				double val2 = diag * diag;

				// Make the search exhaustive.
				if ( val2 <= closest )
				{
					closest = val2;
				}
			}

			double closestToPolygon = double.MaxValue;
			int closestIndex = -1;
			// Second pass: only boxes nearer than the bound are measured against their polygon
			// outline, and the closest outline point is kept.
			for ( int i = 0; i < hitRegions.Count; i++ )
			{
				Rect r = hitRegions[i].Bounds;
				double val = RectUtil.GetDistanceSquared( r, position );

				if ( val <= closest )
				{
					Tuple<double, Point> polygonDist = this.DistanceSquaredToPolygon( position, hitRegions[i].Points, this.AreShapesClosed );
					if ( polygonDist.Item1 < closestToPolygon )
					{
						closestToPolygon = polygonDist.Item1;
						closestPoint = polygonDist.Item2;
						closestIndex = i;
					}
				}
			}

			if ( closestIndex >= 0 )
			{
				// The result maps the region position back to its data index through
				// hitRegions[i].Index.
				return new Tuple<int, Point, Point>( hitRegions[closestIndex].Index, closestPoint, RectUtil.GetCenter( hitRegions[closestIndex].Bounds ) );
			}

			return new Tuple<int, Point, Point>( -1, closestPoint, closestPoint );
		}

		#endregion // GetClosestShape

		#region AreShapesClosed

		/// <summary>
		/// Indicates whether the shapes of the series are closed polygons.
		/// </summary>
		protected virtual bool AreShapesClosed
		{
			get
			{
				return true;
			}
		}

		#endregion // AreShapesClosed

		#region DistanceSquaredToPolygon

		/// <summary>
		/// Returns the squared distance from pos to the nearest edge and the projected point on
		/// that edge. An empty list leaves MaxValue and a NaN point when open, and the closed case
		/// reads points[0].
		/// </summary>
		private Tuple<double, Point> DistanceSquaredToPolygon( Point pos, List<Point> points, bool isClosed )
		{
			Point prevPoint = new Point(double.NaN, double.NaN);

			double closest = double.MaxValue;
			Point closestPoint = new Point(double.NaN, double.NaN);
			bool found = false;
			int foundIndex = -1;
			// Each edge joins points[i-1] and points[i]; a single point has no edges.
			for ( int i = 0; i < points.Count; i++ )
			{
				Point currPoint = points[i];
				if ( i >= 1 )
				{
					// Find the distance to all the shape boundary lines ( or segments ) so
					// we can store the minimum distance.
					double distToLine = CoreGeometryUtil.DistSquaredToLineSegment( pos, prevPoint, currPoint );
					if ( distToLine < closest )
					{
						closest = distToLine;
						found = true;
						foundIndex = i;
					}
				}

				prevPoint = currPoint;
			}

			// Check that the shape is closed. If it is, consider the shape's
			// closing boundary line in our searches, since it wasn't done
			// in the loop above.
			if ( isClosed )
			{
				// The closing edge from the last point back to the first point is only checked for
				// closed shapes, and wins outright when it is nearest.
				Point firstPoint = points[0];
				double distToLine = CoreGeometryUtil.DistSquaredToLineSegment( pos, prevPoint, firstPoint );
				if ( distToLine < closest )
				{
					closest = distToLine;
					// The ratio is the fraction along the segment; for example, 0.25 on a segment
					// from (0,0) to (8,0) gives (2,0).
					double ratio = GeometryUtil.ProjectPointToLineSegment( pos, prevPoint, firstPoint );
					closestPoint = new Point( prevPoint.X + ( firstPoint.X - prevPoint.X ) * ratio, prevPoint.Y + ( firstPoint.Y - prevPoint.Y ) * ratio );
					return new Tuple<double, Point>( closest, closestPoint );
				}
			}

			if ( found )
			{
				// foundIndex is at least 1 whenever found is true, so foundIndex - 1 is a valid
				// index.
				Point lineStart = points[foundIndex - 1];
				Point lineEnd = points[foundIndex];
				double ratio = GeometryUtil.ProjectPointToLineSegment( pos, lineStart, lineEnd );
				closestPoint = new Point( lineStart.X + ( lineEnd.X - lineStart.X ) * ratio, lineStart.Y + ( lineEnd.Y - lineStart.Y ) * ratio );
			}

			return new Tuple<double, Point>( closest, closestPoint );
		}
		#endregion // DistanceSquaredToPolygon

		#region GetExactItemIndexForClosestShape

		/// <summary>
		/// Returns the exact item index for mode
		/// </summary>
		/// <param name="world"></param>
		/// <returns></returns>
		protected virtual double GetExactItemIndexForClosestShape( Point world )
		{
			return this.GetClosestShape( world ).Item1;
		}

		#endregion // GetExactItemIndexForClosestShape

		#endregion // GetExactItemIndex

		#region GetSeriesValuePosition	
	
		/// <summary>
		/// Returns the series value position in world coordinates, associated a given position in world coordinates.
		/// </summary>
		/// <remarks>
		/// <para class="body">If the given position is within the extents of the plot area, the returned series value position
		/// will be the closest value position to the given position in world coordinates.</para></remarks>
		/// <param name="world">The position from which to find the closest value position in world coordinates.</param>
		/// <param name="useInterpolation">If true, interpolation will take place. If not, the position of the closest index will be used.</param>
		/// <param name="skipUnknowns">If true, only the known y-values will be interpolated.</param>
		/// <returns>
		/// The closest value position in world coordinates, or a point with NaN coordinates if there is not one.</returns>
		/// <seealso cref="GetItemIndex"/>
		public override Point GetSeriesValuePosition( Point world, bool useInterpolation, bool skipUnknowns )
		{
			// All modes need both axes and the cached bounds; without them the position is NaN.
			if ( null == this.XAxis || null == this.YAxis || null == this.BoundsColumn )
				return new Point( double.NaN, double.NaN );

			switch ( this.ActualItemSearchMode )
			{
				case ShapeItemSearchMode.ClosestBoundingBox:
					return this.GetExactItemIndexForClosestBoundingBox( world ).Item2;
				case ShapeItemSearchMode.ClosestShape:
					// ClosestShape reports the centre of the chosen shape's box, while
					// ClosestPointOnClosestShape reports the nearest point on its outline.
					return this.GetClosestShape( world ).Item3;
				case ShapeItemSearchMode.ClosestPointOnClosestShape:
					return this.GetClosestShape( world ).Item2;
				default:
					return new Point( double.NaN, double.NaN );
			} 
		}
		#endregion //GetSeriesValuePosition	

		#region GetItem

		/// <summary>
		/// Gets the item that is closest to the position in world coordinates
		/// </summary>
		/// <param name="world">The position in world coordinates</param>
		/// <returns>Returns the item that is closest to the specified position.</returns>
		public override object GetItem( Point world )
		{
			int itemIndex = this.GetItemIndex( world );

			// GetItemIndex can return -1 or a stale index, so the index is range-checked before
			// the lookup.
			if ( null != this.FastItemsSource && itemIndex >= 0 && itemIndex < this.FastItemsSource.Count )
				return this.FastItemsSource[itemIndex];

			return null;
		}
		#endregion //GetItem

		#region GetFullSeriesInfo
		/// <summary>
		/// Indicates that the HighlightInfo extends to the full range of the Series
		/// </summary>
		/// <param name="prevValue">Highlighting held at ShapeSeriesBase level for comparison</param>
		protected HighlightingInfo GetFullSeriesInfo( object item, Point world, HighlightingInfo prevValue )
		{
			HighlightingInfo hi = new HighlightingInfo( );
			hi.Context = this;
			hi.StartIndex = 0;
			// Reads FastItemsSource with no null check; with no items source this throws, and with
			// an empty one EndIndex is -1.
			hi.EndIndex = this.FastItemsSource.Count - 1;
			hi.IsFullRange = true;

			if ( prevValue != null && prevValue.StartIndex == hi.StartIndex && prevValue.EndIndex == hi.EndIndex )
				return prevValue;

			return hi;
		}
		#endregion // GetFullSeriesInfo

		#region GetHighlightingInfo
		/// <summary>
		/// Resizes the overlay element to fit the data series element specified 
		/// </summary>
		/// <param name="item">Item on the series to highlight</param>
		/// <param name="world">Coordinates in world space</param>
		/// <param name="forceFullRange">Indicates that the full range should be selected</param>
		protected internal override HighlightingInfo GetHighlightingInfo( object item, Point world, bool forceFullRange )
		{
			// Specific highlighting needs individual elements, which this class always reports,
			// and no forced full range.
			if ( this.HasIndividualElements && IsSpecificHighlightingMode( this.ActualHighlightingMode ) && ! forceFullRange )
			{
				HighlightingInfo hi = GetSpecificHighlightingInfo( item, world, this.PrevHighlightingInfo );
				// The result is stored even when null, so the next call compares against the
				// latest state.
				PrevHighlightingInfo = hi;
				return hi;
			}
			else
			{
				HighlightingInfo hi = GetFullSeriesInfo( item, world, PrevHighlightingInfo );
				PrevHighlightingInfo = hi;
				return hi;
			}
		}
		#endregion // GetHighlightingInfo

		#region GetMarkerHighlightingInfo
		/// <summary>
		/// Resizes the overlay element to fit the data series element specified 
		/// </summary>
		/// <param name="item">Item on the series to highlight</param>
		/// <param name="world">Coordinates in world space</param>
		/// <param name="forceFullRange">Indicates that the full range should be selected</param>
		protected internal override HighlightingInfo GetMarkerHighlightingInfo( object item, Point world, bool forceFullRange )
		{
			if ( IsSpecificHighlightingMode( this.ActualHighlightingMode ) && ! forceFullRange )
			{
				HighlightingInfo hi = GetSpecificMarkerHighlightingInfo( item, world, PrevMarkerHighlightingInfo );
				PrevMarkerHighlightingInfo = hi;
				return hi;
			}
			else
			{
				HighlightingInfo hi = GetFullSeriesInfo( item, world, PrevMarkerHighlightingInfo );
				// The flag is set on the returned object, which may be the previous object when
				// the range is unchanged.
				hi.IsMarker = true;
				PrevMarkerHighlightingInfo = hi;
				return hi;
			}
		}
		#endregion // GetMarkerHighlightingInfo
	
		#endregion // Protected

		#endregion // Methods

		#region Events

		#region AssigningShapeStyle

		/// <summary>
		/// Occurs when the series is about to render the individual shapes.
		/// </summary>
		/// <seealso cref="AssigningShapeStyleEventHandler"/> 
		/// <seealso cref="AssigningShapeStyleEventArgs"/> 
		[WidgetHighFrequencyEvent]
		public event AssigningShapeStyleEventHandler AssigningShapeStyle;
		#endregion //AssigningShapeStyle

		#region AssigningShapeMarkerStyle

		/// <summary>
		/// Occurs when the series is about to render the individual shapes' markers.
		/// </summary>
		/// <seealso cref="AssigningShapeMarkerStyleEventHandler"/> 
		/// <seealso cref="AssigningShapeMarkerStyleEventArgs"/> 
		[WidgetHighFrequencyEvent]
		public event AssigningShapeMarkerStyleEventHandler AssigningShapeMarkerStyle;
		#endregion //AssigningShapeMarkerStyle

		#endregion //Events

		#region Methods

		#region Protected

		#region ShouldOverrideShapeStyle

		/// <summary>
		/// Determines if a <see cref=" CustomShapeStyle"/> or set of shape manipulators are 
		/// required to render every shape.
		/// </summary>
		/// <returns>A boolean indicating whether the shapes should be manipulated.</returns>
		protected bool ShouldOverrideShapeStyle()
		{
			// Per-shape styling is needed when the custom event is live, or when item-wise
			// colours, highlighting, selection, focus or a fill scale with data are in use.
			if ( this.AssigningShapeStyle == null || !this.ActualIsCustomShapeStyleAllowed )
			{
				if ( !this.ActualUseItemWiseColors && this.ActualHighlightingMode == SeriesHighlightingMode.None &&
					this.ActualSelectionMode == SeriesSelectionMode.None && this.ActualFocusMode == SeriesSelectionMode.None )
				{
					// A fill colour needs both the data column and the scale; either alone leaves
					// the default styling.
					return this.FillColumn != null && this.FillScale != null;
				}
			}
			return true;
		}
		#endregion //ShouldOverrideShapeStyle

		#region ShouldOverrideMarkerStyle

		/// <summary>
		/// Determines if a <see cref=" CustomShapeStyle"/> or set of shape manipulators are 
		/// required to render every shape.
		/// </summary>
		/// <returns>A boolean indicating whether the shapes should be manipulated.</returns>
		protected bool ShouldOverrideMarkerStyle()
		{
			// This mirrors ShouldOverrideShapeStyle, except that a fill scale never forces a
			// marker override.
			if ( this.AssigningShapeMarkerStyle == null || !this.ActualIsCustomShapeMarkerStyleAllowed )
			{
				if ( !this.ActualUseItemWiseColors && this.ActualHighlightingMode == SeriesHighlightingMode.None &&
					this.ActualSelectionMode == SeriesSelectionMode.None && this.ActualFocusMode == SeriesSelectionMode.None )
				{
					return false;
				}
			}
			return true;
		}
		#endregion //ShouldOverrideMarkerStyle

		#endregion // Protected

		#endregion // Methods
	}
}
