using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Resources;
using Synetors.Controls.Charts;
using System.Windows.Data;
using MSImaging = System.Windows.Media.Imaging;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents a series that displays tile imagery clipped to the shapes of its data.
    /// </summary>
	public class TileSeries : ShapeSeriesBase, Synetors.Controls.Maps.IMapRenderDeferralHandler
	{
        /// <summary>
        /// Name used both to raise and to match the change notification in PropertyUpdatedOverride;
        /// the two must stay identical.
        /// </summary>
        internal const string TileImageryPropertyName = "TileImagery";
        private Synetors.Controls.Maps.GeographicMapImagery _tileImagery;
		private Synetors.Controls.Maps.GeographicMapImagery _actualTileImagery;

		private const string ClippingFillRulePropertyName = "ClippingFillRule";

		private Action<bool> _tileRefreshAction;


		/// <summary>
		/// Set around the refresh callback in RenderWithView, so it is true only while that
		/// callback runs.
		/// </summary>
		private bool _avoidRerender;

        /// <summary>
        /// Overridden. Creates a 
        /// <see cref="TileSeriesView"/>
        /// object.
        /// </summary>
        /// <returns></returns>
        protected override SeriesView CreateView()
        {
            return new TileSeriesView(this);
        }

        /// <summary>
        /// Called when a new view is created for this model.
        /// </summary>
        /// <param name="view"></param>
        protected override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);

            this.TileView = (TileSeriesView)view;
        }

        /// <summary>
        /// Gets a bool that tells whether shapes are required.  In the base class, shapes
        /// are used to draw data, and automatic creation and destruction of shapes is done 
        /// based on this bool.  For this model, we are not using shapes, so we can skip 
        /// this logic for better performance.
        /// </summary>
        protected override bool RequiresShapes
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the view for this object.
        /// </summary>
        protected TileSeriesView TileView { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="GeographicMapImagery"/> for this series.
		/// </summary>
		public Synetors.Controls.Maps.GeographicMapImagery TileImagery
		{
			get
			{
				return this._tileImagery;
			}

			set
			{
				// Reassigning the same instance raises nothing, so handlers are never attached
				// twice to one imagery.
				if (value != this.TileImagery)
				{
					var oldTileImagery = this.TileImagery;
					this._tileImagery = value;

					this.RaisePropertyChanged(TileImageryPropertyName, oldTileImagery, value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="GeographicMapImagery"/> for this series.
		/// </summary>
		protected Synetors.Controls.Maps.GeographicMapImagery ActualTileImagery
		{
			get
			{
				return this._actualTileImagery;
			}

			set
			{
				// Unlike TileImagery, this setter raises a change even when the value is
				// unchanged, which reruns the event rewiring below.
				var oldActualTileImagery = this._actualTileImagery;
				this._actualTileImagery = value;

				this.RaisePropertyChanged("ActualTileImagery", oldActualTileImagery, this._actualTileImagery);
			}
		}

		#region ClippingFillRule
		/// <summary>
		/// Identifies the <see cref="ClippingFillRule"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ClippingFillRuleProperty =
			DependencyProperty.Register("ClippingFillRule",
										typeof(FillRule),
										typeof(TileSeries),
										new PropertyMetadata(FillRule.Nonzero, (sender, e) =>
										{
											((TileSeries)sender).RaisePropertyChanged(ClippingFillRulePropertyName, e.OldValue, e.NewValue);
										}));

		/// <summary>
		/// Gets or sets the <see cref="FillRule"/> 
		/// for this series.
		/// </summary>
		public FillRule ClippingFillRule
		{
			get
			{
				return (FillRule)this.GetValue(ClippingFillRuleProperty);
			}

			set
			{
				this.SetValue(ClippingFillRuleProperty, value);
			}
		}
		#endregion

		#region Overrides

		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			if (propertyName == TileImageryPropertyName)
			{
				var oldImagery = ((Synetors.Controls.Maps.GeographicMapImagery)oldValue);
				var newImagery = ((Synetors.Controls.Maps.GeographicMapImagery)newValue);

				if (oldImagery != null)
				{
					oldImagery.PropertyChanged -= Imagery_PropertyChanged;
				}
				if (newImagery != null)
				{
					newImagery.PropertyChanged += Imagery_PropertyChanged;
				}

				// The view swaps the imagery element on its canvas before the render, so the new
				// imagery is present when the series draws.
				this.TileView.OnTileImageryProvided(oldImagery, newImagery);
				this.RenderSeries(false);

				this.NotifyThumbnailAppearanceChanged();
			}
			else if (propertyName == "ActualTileImagery")
			{
				var oldImagery = ((Synetors.Controls.Maps.GeographicMapImagery)oldValue);
				var newImagery = ((Synetors.Controls.Maps.GeographicMapImagery)newValue);

				if (oldImagery != null)
				{
					oldImagery.ImageTilesReady -= this.msi_ImageTilesReady;
					// Clearing the handler on the old imagery stops it from calling back into this
					// series after it is replaced.
					oldImagery.DeferralHandler = null;
				}
				if (newImagery != null)
				{
					newImagery.ImageTilesReady += this.msi_ImageTilesReady;
					newImagery.DeferralHandler = this;
				}

				this.TileView.OnBackgroundImageryProvided(oldImagery, newImagery);

				// The map link and sizing happen only when the viewer is a XamGeographicMap; under
				// other viewers the imagery is attached but not sized here.
				if (newImagery != null && this.SeriesViewer is Synetors.Controls.Maps.XamGeographicMap)
				{
					newImagery.GeographicMap = this.SeriesViewer as Synetors.Controls.Maps.XamGeographicMap;
					this.UpdateActualTileImagery(this.View);
					this.TileView.ActualWindowRectUpdated(this.SeriesViewer.ActualWindowRect);
				}

				this.NotifyThumbnailAppearanceChanged();
			}
            else if (propertyName == "ActualWindowRect")
            {
                this.TileView.ActualWindowRectUpdated((Rect)newValue);
            }
            else if (propertyName == "WorldRect")
            {
                this.TileView.WorldRectUpdated((Rect)newValue);
            }
			else if (propertyName == ClippingFillRulePropertyName)
			{
				this.RenderSeries(false);

				this.NotifyThumbnailAppearanceChanged();
			}
		}

		private void Imagery_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Imagery without a MultiScaleImage is never promoted to ActualTileImagery, so the
			// arrival of one must retry that promotion.
			if (e.PropertyName == "MultiScaleImage")
			{
				this.UpdateActualTileImagery(this.View);
			}
		}

		public event EventHandler<EventArgs> ImageTilesReady;

		private void msi_ImageTilesReady(object sender, EventArgs e)
		{
			if (ImageTilesReady != null)
			{
				ImageTilesReady(this, new EventArgs());
			}
		}

		/// <summary>
		/// Only one refresh callback is kept; a later Register replaces the earlier one whatever
		/// the source.
		/// </summary>
		public void Register(DependencyObject source, Action<bool> refresh)
		{
			this._tileRefreshAction = refresh;
		}

		public void UnRegister(DependencyObject source)
		{
			this._tileRefreshAction = null;
		}

		public void DeferredRefresh()
		{
			this.RenderSeries(false);
		}

		protected override void ViewportRectChangedOverride(Rect oldViewportRect, Rect newViewportRect)
		{
			// The view is told before the base class handles the new viewport.
			this.TileView.ViewportUpdated();
			base.ViewportRectChangedOverride(oldViewportRect, newViewportRect);
		}

		protected override void RenderSeriesOverride(bool animate)
		{
			base.RenderSeriesOverride(animate);

			this.RenderWithView(animate, this.View);
		}

		protected virtual void RenderWithView(bool animate, SeriesView view)
		{
			var tileView = (TileSeriesView)view;

			Rect viewportRect, windowRect;
			view.GetViewInfo(out viewportRect, out windowRect);

			// Runs before the refresh callback so the imagery already has the current viewport
			// size when it redraws.
			this.UpdateActualTileImagery(view);

			if (this._tileRefreshAction != null)
			{
				// The flag is raised only around the callback; if the callback throws it stays
				// true.
				this._avoidRerender = true;
				this._tileRefreshAction(animate);
				this._avoidRerender = false;
			}

			tileView.TilesDirty();
		}

		public override void RenderAlternateView(Rect viewportRect, Rect windowRect, RenderSurface surface, string viewIdentifier, double effectiveScalingRatio)
		{
			base.RenderAlternateView(viewportRect, windowRect, surface, viewIdentifier, effectiveScalingRatio);

			SeriesView view = this.AlternateViews[viewIdentifier];
			view.PrepAltSurface(surface);

			// TFS-138398 - Make abort checks for all custom series the same
			if (ClearAndAbortIfInvalid(view))
				return;

			RenderWithView(view);
		}

		private void UpdateActualTileImagery(SeriesView view)
		{
			Rect viewportRect, windowRect;
			view.GetViewInfo(out viewportRect, out windowRect);
			// Imagery is adopted only once its MultiScaleImage exists; until then
			// ActualTileImagery keeps its previous value.
			if (this.TileImagery != null && this.TileImagery.MultiScaleImage != null)
			{
				if (this.TileImagery != this.ActualTileImagery)
				{
					this.ActualTileImagery = this.TileImagery;
				}
				// An empty viewport would give the imagery no usable size, so width and height are
				// left as they were.
				if (this.ActualTileImagery != null && !viewportRect.IsEmpty )
				{
					// Sizes are written only when they differ, avoiding change notifications on
					// every render.
					if (this.ActualTileImagery.Width != viewportRect.Width)
					{
						this.ActualTileImagery.Width = viewportRect.Width;
					}
					if (this.ActualTileImagery.Height != viewportRect.Height)
					{
						this.ActualTileImagery.Height = viewportRect.Height;
					}
				}
			}
		}

		/// <summary>
		/// Called whenever rendering is cleared in the base class.
		/// </summary>
		/// <param name="wipeClean">If true, we should completely wipe clean all areas that we draw onto.</param>
		protected override void ClearRendering(bool wipeClean, SeriesView view)
		{
			// first call the base class
			base.ClearRendering(wipeClean, view);

			// update our series-specific visual objects.
			((TileSeriesView)view).ClearClipping();
		}

		#endregion Overrides
	}

    /// <summary>
    /// Represents a view that clips tile imagery to the geometry of the series' shapes.
    /// </summary>
    public class TileSeriesView : ShapeSeriesViewBase
    {
        // Model - the model for this view.
        public TileSeriesView(TileSeries model)
            : base(model)
        {
            this.TileModel = model;
        }

        private GeometryGroup _clipGeometry = new GeometryGroup();

        /// <summary>
        /// Gets or sets the model for this view.
        /// </summary>
        protected TileSeries TileModel { get; set; }

        #region ShapeSeriesViewBase implmentation

        protected override void ApplyData(System.Windows.FrameworkElement element, PathGeometry data)
        {
            // Shapes with no figures are skipped; an empty clip group would hide all imagery once
            // applied.
            if (data.Figures.Count > 0)
                this._clipGeometry.Children.Add(data);
        }

        protected override PathGeometry GetShapeGeometry(int i, List<PointCollection> points)
        {
            return base.GetShapeGeometry(i, points, true);
        }
        #endregion //ShapeSeriesViewBase implmentation

        #region Overrides
		public override void AttachUI(Canvas rootCanvas)
		{
			base.AttachUI(rootCanvas);
			if(this.TileModel.TileImagery != null)
			{
				// Detaching first lets the same imagery element move to this canvas, since an
				// element can have only one visual parent.
				this.TileModel.TileImagery.Detach();
				rootCanvas.Children.Add(this.TileModel.TileImagery);
			}
		}

        /// <summary>
        /// Returns no shape, as this view draws no shapes of its own.
        /// </summary>
        /// <param name="i">The index into the shape we are trying to create or retrieve.</param>
        /// <param name="item">The item</param>
        /// <returns>Always null.</returns>
        protected override FrameworkElement GetShapeElement(
            int i, 
            object item)
        {
            return null;
        }

        /// <summary>
        /// Overridden. No values are stored on the element.
        /// </summary>
        /// <param name="element">The shape.</param>
        protected override void ClearValues(FrameworkElement element)
        {
        }

        /// <summary>
        /// Overridden. No styling is applied to the shape.
        /// </summary>
        /// <param name="shape">The shape to set the appearance</param>
        /// <param name="item">The data item with which the shape is associated</param>
        protected override void ApplyStyling(
            FrameworkElement shape,
            object item)
        {
        }

        /// <summary>
        /// Overridden. No shape canvas is attached, as this view draws no shapes.
        /// </summary>
        /// <param name="rootCanvas">The canvas to attach the shape canvas to.</param>
        protected override void AttachShapeCanvas(Canvas rootCanvas)
        {
        }

        /// <summary>
        /// Called before we process the results of re-rendering this series. Perform any 
        /// preparation needed for shape operation.
        /// </summary>
        protected override void InitializeShapes()
        {
            base.InitializeShapes();

            // Rebuilt on every render pass; without clearing, shapes from earlier passes would
            // keep widening the clip.
            this._clipGeometry.Children.Clear();
        }

        /// <summary>
        /// Called after processing the re-render results. Update any shapes or properties that 
        /// rely on all shapes being present, because at the time ApplyData is called for the 
        /// first data item, additional shapes may not be generated yet.
        /// </summary>
        protected override void FinalizeShapes()
        {
            base.FinalizeShapes();

			// The fill rule is read at finalize time, so a change to ClippingFillRule takes effect
			// on the next render.
			this._clipGeometry.FillRule = this.TileModel.ClippingFillRule;

            // The whole root canvas, imagery included, is clipped to the union of the shape
            // geometries gathered in ApplyData.
            this.RootCanvas.Clip = this._clipGeometry;
        }

        #endregion  // Overrides

        internal void ActualWindowRectUpdated(Rect actualWindowRect)
        {
           
        }

        internal void OnBackgroundImageryProvided(Synetors.Controls.Maps.GeographicMapImagery oldImagery, Synetors.Controls.Maps.GeographicMapImagery newImagery)
        {
            if (this.TileModel.TileImagery != null)
            {
                // The imagery's WindowRect follows the viewer's ActualWindowRect through a
                // binding, so later window changes need no code here.
                this.TileModel.TileImagery.SetBinding(
                    Synetors.Controls.Maps.GeographicMapImagery.WindowRectProperty,
                    new System.Windows.Data.Binding { Path = new System.Windows.PropertyPath("ActualWindowRect"), Source = this.TileModel.SeriesViewer });
            }
        }

		internal void OnTileImageryProvided(Synetors.Controls.Maps.GeographicMapImagery oldImagery, Synetors.Controls.Maps.GeographicMapImagery newImagery)
        {
            // Before the UI is attached there is no canvas; AttachUI adds the imagery at that
            // point instead.
            if (this.RootCanvas != null)
            {
                if (oldImagery != null)
                {
                    this.RootCanvas.Children.Remove(oldImagery);
                }

                if (newImagery != null)
                {
                    this.RootCanvas.Children.Add(newImagery);
                }
            }
        }

        internal void ViewportUpdated()
        {
        }

        internal void TilesDirty()
		{
			if (this.TileModel.TileImagery != null)
			{
				// Keeps the imagery's visibility in step with the series, as the imagery is a
				// separate element on the canvas.
				this.TileModel.TileImagery.Visibility = this.Model.Visibility;
			}
		}

        public void ClearClipping()
        {
			if (this.TileModel.TileImagery != null)
			{
				this.TileModel.TileImagery.Visibility = this.Model.Visibility;
			}
			if (this.RootCanvas != null)
			{
				// Removing the clip means imagery is no longer limited to shapes until
				// FinalizeShapes sets it again.
				this.RootCanvas.Clip = null;
			}
        }

        internal void WorldRectUpdated(Rect rect)
        {
			if (this.TileModel.TileImagery != null)
			{
				this.TileModel.TileImagery.NeedsRefresh();
			}
        }
    }
}
