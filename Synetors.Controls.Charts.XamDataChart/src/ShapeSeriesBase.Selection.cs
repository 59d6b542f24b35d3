using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Synetors.Collections;
using Synetors.Controls.Charts.Util;
using System.Windows;

namespace Synetors.Controls.Charts
{
	public abstract partial class ShapeSeriesBase
	{
		#region Constants
		private const string ShapeColumnPropertyName = "ShapeColumn";
		#endregion // "Constants"


		#region Fields

		private IFastItemColumn<object> _ShapeColumn;

		#endregion //Fields

		#region Properties
		/// <summary>
		/// The column holding the shape data of each item.
		/// </summary>
		protected internal IFastItemColumn<object> ShapeColumn
		{
			get
			{
				return this._ShapeColumn;
			}
			private set
			{
				// Assigning the same column raises no change, so bounds are not rebuilt
				// needlessly.
				if ( this.ShapeColumn != value )
				{
					object oldValue = this.ShapeColumn;
					this._ShapeColumn = value;
					this.RaisePropertyChanged( ShapeColumnPropertyName, oldValue, this.ShapeColumn );
				}
			}
		}
		#endregion //properties

		#region Methods

		#region Protected
		#region RegisterObjectColumn

		/// <summary>
		/// Ensures the plot column is registered.
		/// </summary>
		/// <param name="memberPath">The member path for the object data.</param>
		/// <returns>A FastObjectColumn</returns>
		protected override IFastItemColumn<object> RegisterObjectColumn( string memberPath )
		{
			return base.RegisterObjectColumn( memberPath );
		}
		#endregion //RegisterObjectColumn

		#region PropertyUpdatedOverride
		/// <summary>
		/// Allows policy classes to determine if a reset event should occur when a certain property has been updated.
		/// </summary>
		/// <param name="propertyName">The name of the property that was updated.</param>
		/// <param name="oldValue">The value that the property had prior to be updated.</param>
		/// <param name="newValue">The value that the property has after being updated.</param>
		protected override void PropertyUpdatedOverride( object sender, string propertyName, object oldValue, object newValue )
		{
			base.PropertyUpdatedOverride( sender, propertyName, oldValue, newValue );

			switch ( propertyName )
			{
				case FastItemsSourcePropertyName:
					{
						IFastItemsSource oldFastItemsSource = oldValue as IFastItemsSource;
						if ( null != oldFastItemsSource )
						{
							if ( null != this.FillColumn )
								oldFastItemsSource.DeregisterColumn( this.FillColumn );

							if ( null != this.ShapeColumn )
								oldFastItemsSource.DeregisterColumn( this.ShapeColumn );

							// Only the shape column is cleared here; FillColumn keeps its old
							// reference until a new source registers another one.
							this.ShapeColumn = null;
						}

						if ( newValue is IFastItemsSource )
						{
							if ( null != this.ShapeMemberPath )
								this.ShapeColumn = this.RegisterObjectColumn( this.ShapeMemberPath );

							// register fill column
							if ( null != this.FillMemberPath )
								this.FillColumn = this.RegisterDoubleColumn( this.FillMemberPath );
						}

						// UpdateRange returning false leads to an explicit re-render here.
						bool updateRange = this.XAxis != null && !this.XAxis.UpdateRange();
						bool otherUpdateRange = this.YAxis != null && !this.YAxis.UpdateRange();

						if ( updateRange || otherUpdateRange )
							this.RenderSeries( this.ShouldAnimateOnDataSourceSwap && oldValue != null );
					}
					break;

				case ShapeMemberPathPropertyName:
					if ( null != this.FastItemsSource )
					{
                        // Deregisters the current column before registering the new path;
                        // ShapeColumn may be null here.
                        this.FastItemsSource.DeregisterColumn(this.ShapeColumn);
						this.ShapeColumn = this.RegisterObjectColumn( this.ShapeMemberPath );
					}
					break;
				case ShapeColumnPropertyName:

					// The bounding boxes of the shapes are cached and need to be rebuilt
					// when the shape column changes.
					this.ResetBoundsColumn( );

					bool updateRange1 = this.XAxis != null && !this.XAxis.UpdateRange();
					bool otherUpdateRange1 = this.YAxis != null && !this.YAxis.UpdateRange();
					
					if ( updateRange1 || otherUpdateRange1 )
						base.RenderSeries(this.ShouldAnimateOnDataSourceSwap && DuringDataSwap);

					this.NotifyThumbnailAppearanceChanged( );

					break;

				case XAxisPropertyName:
				case YAxisPropertyName:
					// Both cached axes are refreshed whichever one changed, keeping the fields
					// MapPoints uses in step.
					this._xAxis = XAxis;
					this._yAxis = YAxis;
					Axis pre = (Axis)oldValue;
					Axis post = (Axis)newValue;
					this.UnInitializeAxis( pre );
					this.InitializeAxis( post );

					// Re-render when the new axis does not update its range, or when an axis was
					// removed.
					if ( ( post != null && !post.UpdateRange() ) ||
						( post == null && pre != null ) )
					{
						base.RenderSeries( false );
					}

					this.NotifyThumbnailAppearanceChanged( );

					break;

				case ActualResolutionPropertyName:
					// The cached value feeds the flattener tolerance in MapAndFlatten.
					this._resolution = this.ActualResolution;

					this.NotifyThumbnailAppearanceChanged( );

					break;

				case ActualBrushPropertyName:
					base.RenderSeries( false );
					break;

				case ShapeFilterResolutionPropertyName:
					this.ShapeFilterResolutionCached = this.ShapeFilterResolution;
					base.RenderSeries( false );

					this.NotifyThumbnailAppearanceChanged( );

					break;

				case ActualThicknessPropertyName:
				case FillScaleUseGlobalValuesPropertyName:
					base.RenderSeries( false );

					this.NotifyThumbnailAppearanceChanged( );

					break;
				case IsCustomShapeStyleAllowedPropertyName:
					this.ActualIsCustomShapeStyleAllowed = this.ResolveIsCustomShapeStyleAllowed();
					base.RenderSeries( false );
					break;

				case IsCustomShapeMarkerStyleAllowedPropertyName:
					this.ActualIsCustomShapeMarkerStyleAllowed = this.ResolveIsCustomShapeMarkerStyleAllowed();
					base.RenderSeries ( false );
					break;
					
				case FillScalePropertyName:
					
					// The old scale's globals are reset after removal so its remaining series
					// recompute without this one.
					if ( null != oldValue )
					{
						((BrushScale) oldValue).Series.Remove( this );
						((BrushScale)oldValue).ResetGlobals();

						this._customPaletteScale = null;
						this._valueBrushScale = null;
					}

					if ( null != newValue )
					{
						((BrushScale)newValue).Series.Add(this);
						((BrushScale)newValue).ResetGlobals();

						// Cache the fill scale as custom palette and value brush scale so that
						// the derived type does not have to be resolved on every draw.
						this._customPaletteScale = newValue as CustomPaletteBrushScale;
						this._valueBrushScale = newValue as ValueBrushScale;
					}

					base.RenderSeries( false );

					this.NotifyThumbnailAppearanceChanged( );

					break;

				case FillColumnPropertyName:
					// Animate only when the column changes because the data source is being swapped.
					base.RenderSeries(this.ShouldAnimateOnDataSourceSwap && this.DuringDataSwap);

					this.NotifyThumbnailAppearanceChanged();

					break;

				case FillMemberPathPropertyName:
					// Globals are reset because they depend on every series' fill data.
					if ( null != this.FillScale )
						this.FillScale.ResetGlobals( );

					if ( null != this.FastItemsSource )
					{
						this.FastItemsSource.DeregisterColumn( this.FillColumn );
						this.FillColumn = this.RegisterDoubleColumn( this.FillMemberPath );
					}
					break;

				case ItemSearchModePropertyName:
					{
						// Only ItemSearchMode changes refresh the actual mode; the field
						// initializer supplies the starting value.
						this.ActualItemSearchMode = this.GetResolvedItemSearchMode( );
					}
					break;
                   
			}


		}

        #endregion PropertyUpdatedOverride
        
		#region ResolveIsCustomShapeStyleAllowed
		/// <summary>
		/// Returns the resolved value of the <see cref="IsCustomShapeStyleAllowed"/> property.
		/// </summary>
		protected virtual bool ResolveIsCustomShapeStyleAllowed()
		{
			return this.IsCustomShapeStyleAllowed;
		}
		#endregion //ResolveIsCustomShapeStyleAllowed

		#region ResolveIsCustomShapeMarkerStyleAllowed
		/// <summary>
		/// Returns the resolved value of the <see cref="IsCustomShapeMarkerStyleAllowed"/> property.
		/// </summary>
		protected virtual bool ResolveIsCustomShapeMarkerStyleAllowed()
		{
			return this.IsCustomShapeMarkerStyleAllowed;
		}
		#endregion //ResolveIsCustomShapeMarkerStyleAllowed
		#endregion //Protected
		#endregion //Methods
	}
}
