using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Charts
{
	public abstract partial class ShapeSeriesBase
	{
		#region Constants

        #region HighlightedShapeMemberPath
		
		/// <summary>
		/// Name of the <see cref="ShapeMemberPath"/> property.
		/// </summary>
		public const string ShapeMemberPathPropertyName = "ShapeMemberPath";
		/// <summary>
		/// The constant holds "HighlightedShapeMemberPath", the name the dependency property is
		/// registered under, which matches the CLR property name.
		/// </summary>
		internal const string HighlightedShapeMemberPathPropertyName = "HighlightedShapeMemberPath";

		/// <summary>
		/// Identifies the <see cref="ShapeMemberPath"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShapeMemberPathProperty = DependencyProperty.Register( "ShapeMemberPath", typeof( string ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( null, ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "ShapeMemberPath", e.OldValue, e.NewValue ) ) );

		/// <summary>
		/// Identifies the <see cref="HighlightedShapeMemberPath"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HighlightedShapeMemberPathProperty = DependencyProperty.Register( "HighlightedShapeMemberPath", typeof( string ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( null, ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "HighlightedShapeMemberPath", e.OldValue, e.NewValue ) ) );

		#endregion //HighlightedShapeMemberPath


		#endregion // Constants

		#region Properties

		#region ShapeMemberPath

		/// <summary>
		/// Gets or sets the path used to obtain the shape data of each item in the data source.
		/// </summary>
		public string ShapeMemberPath
		{
			get
			{
				return (string)this.GetValue( ShapeSeriesBase.ShapeMemberPathProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.ShapeMemberPathProperty, value );
			}
		}

		#endregion // ShapeMemberPath

		#region HighlightedShapeMemberPath

		/// <summary>
		/// Gets or sets the path used to obtain the shape data of each highlighted item.
		/// </summary>
		[WidgetDefaultString("null")]
		[XamTwoWayProperty(true)]
		public string HighlightedShapeMemberPath
		{
			get
			{
				return (string)this.GetValue( ShapeSeriesBase.HighlightedShapeMemberPathProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.HighlightedShapeMemberPathProperty, value );
			}
		}

		#endregion // HighlightedShapeMemberPath

		#endregion // Properties

		#region Methods

		#region Overrides

		#region GetHighlightedValueLayerPropertyOverlaysOverride

		/// <summary>
		/// Overriden. Gets a list of property overlays for series highlighted layers.
		/// </summary>
		/// <returns>A list of property overlays for series highlighted layers.</returns>
		protected override List<SeriesLayerPropertyOverlay> GetHighlightedValueLayerPropertyOverlaysOverride( )
		{
			// The overlays are added after the base list, so the shape path, brush and outline
			// also switch on the highlighted layer.
			List<SeriesLayerPropertyOverlay> list = base.GetHighlightedValueLayerPropertyOverlaysOverride( );

			SeriesLayerPropertyOverlay propOverlayXValueMemberPath = new SeriesLayerPropertyOverlay( );
			propOverlayXValueMemberPath.PropertyName = ShapeSeriesBase.ShapeMemberPathPropertyName;
			propOverlayXValueMemberPath.IsAlwaysApplied = true;
			// The overlay takes its current value from HighlightedShapeMemberPath, and the
			// resolver falls back to ShapeMemberPath.
			propOverlayXValueMemberPath.CurrentValuePropertyName = "HighlightedShapeMemberPath";
			propOverlayXValueMemberPath.IsInternalProperty = true;
			propOverlayXValueMemberPath.ValueResolving += new SeriesLayerPropertyOverlayValueResolvingEventHandler( HighlightedShapeMemberPath_ValueResolving );

			list.Add( propOverlayXValueMemberPath );

			SeriesLayerPropertyOverlay  propOverlayBrush = new SeriesLayerPropertyOverlay( );
			propOverlayBrush.IsSourceOverlay = true;
			propOverlayBrush.PropertyName = ShapeSeriesBase.BrushPropertyName;
			propOverlayBrush.IsAlwaysApplied = true;
			propOverlayBrush.CurrentValuePropertyName = ShapeSeriesBase.ActualBrushPropertyName;
			propOverlayBrush.IsInternalProperty = true;
			propOverlayBrush.ValueResolving += new SeriesLayerPropertyOverlayValueResolvingEventHandler( SeriesLayerPropertyOverlay_ValueResolving );

			list.Add( propOverlayBrush );

			SeriesLayerPropertyOverlay  propOverlayOutline = new SeriesLayerPropertyOverlay( );
			propOverlayOutline.IsSourceOverlay = true;
			propOverlayOutline.PropertyName = ShapeSeriesBase.OutlinePropertyName;
			propOverlayOutline.IsAlwaysApplied = true;
			propOverlayOutline.CurrentValuePropertyName = ShapeSeriesBase.ActualOutlinePropertyName;
			propOverlayOutline.IsInternalProperty = true;
			propOverlayOutline.ValueResolving += new SeriesLayerPropertyOverlayValueResolvingEventHandler( SeriesLayerPropertyOverlay_ValueResolving );

			list.Add( propOverlayOutline );

			return list;
		}

		#endregion GetHighlightedValueLayerPropertyOverlaysOverride
		
		#region ResolveHighlightedValuesValid

		/// <summary>
		/// Determines if the highlighted items source or the highlighted shape member path is set.
		/// </summary>
		protected override bool ResolveHighlightedValuesValid( )
		{
			// Either source on its own makes the highlighted values valid.
			return ( null != this.HighlightedItemsSource || null != this.HighlightedShapeMemberPath );
		}

		#endregion // ResolveHighlightedValuesValid

		#endregion // Overrides

		#endregion // Methods

		#region Event Handlers

		#region HighlightedShapeMemberPath_ValueResolving

		[SuppressMessage( "Microsoft.Performance", "CA1800:DoNotCastUnnecessarily" )]
		[Weak]
		private void HighlightedShapeMemberPath_ValueResolving( object sender, SeriesLayerPropertyOverlayValueResolvingEventArgs e )
		{
			// When no highlighted path is set, the highlighted layer reads shapes from the normal
			// path.
			if ( null != this.HighlightedShapeMemberPath )
				e.Value = this.HighlightedShapeMemberPath;
			else
				e.Value = this.ShapeMemberPath;
		}

		#endregion // HighlightedShapeMemberPath_ValueResolving

		#endregion // Event Handlers
	}
}
