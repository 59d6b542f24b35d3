using System.Runtime.CompilerServices;
using System.Windows;
using Synetors;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// TrendLineLayerView draws a <see cref="System.Windows.Shapes.Polyline"/> which represents one or more points
	/// from a <see cref="TrendLineType"/>. The shapes it draws can be exported using the <see cref="SeriesVisualData"/>
	/// helper class.
	/// </summary>
	public class TrendLineLayerView : AnnotationLayerView
	{
		private static int _viewVersion = 0;
		private int _viewId;
		private Canvas _rootCanvas;
		
		/// <summary>
		/// The <see cref="TrendLineLayer"/> used by the view.
		/// </summary>
		protected TrendLineLayer Model { get; set; }

		/// <summary>
		///  The trend line manager obtained from the target series view.
		///</summary>
		[WeakAttribute]
		internal ITrendLineManager TrendLineManager { get; set; }

		internal bool TargetThumbnailNeedsRender { get; set; }


		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TrendLineLayerView"/> class.
		/// </summary>
		/// <param name="model">TrendLineLayer instance</param>
		public TrendLineLayerView(TrendLineLayer model)
			: base(model)
		{
			this.Model = model;
			// Each view takes the next value of a counter shared by all instances; the first view
			// gets 0.
			this._viewId = _viewVersion++;
		}

		public override void AttachUI(Canvas rootCanvas)
		{
			base.AttachUI(rootCanvas);
			this._rootCanvas = rootCanvas;
			this.SetupManager();
		}
		#endregion

		#region methods

		/// <summary>
		/// Sets up the manager.
		/// </summary>
		private void SetupManager()
		{
			// A manager is made only once per target; the view kind decides which target view
			// supplies it, so thumbnail and alternate views each get their own.
			if (TrendLineManager == null && Model.ActualTargetSeries != null)
			{
				if (this.IsThumbnailView)
				{
					
					SeriesView targetView = Model.ActualTargetSeries.ThumbnailView;
					TrendLineManager = targetView.CreateAlternateTrendLineManager();

					// The target thumbnail has to render again for this new manager to receive
					// points; RenderThumbnail clears this flag.
					this.TargetThumbnailNeedsRender = true;
				}
				else if (this.IsAlternateView)
				{
					SeriesView targetView = Model.ActualTargetSeries.SeriesInteractionManager.AlternateViews[this.AlternateViewIdentifier];
					TrendLineManager = targetView.CreateAlternateTrendLineManager();
				}
				else
				{
					SeriesView targetView = Model.ActualTargetSeries.View;

					TrendLineManager = targetView.CreateAlternateTrendLineManager();
				}

				// The manager starts from the layer's current settings, since later change
				// handlers only run while a manager exists.
				if (TrendLineManager != null)
				{
					TrendLineManager.TrendLineType = Model.TrendLineType;
					TrendLineManager.TrendLinePeriod = Model.TrendLinePeriod;

					ConfigurePolyline();
				}
			}

			// Runs on every call, including when the manager already existed, so the polyline is
			// added whenever the canvas is attached.
			if (TrendLineManager != null && _rootCanvas != null)
			{
				Polyline trendLinePolyline = TrendLineManager.TrendPolyline;
				_rootCanvas.Children.Add(trendLinePolyline);
			}
		}

		/// <summary>
		/// Called by the <see cref="TrendLineLayer"/> when the TargetSeries has changed.
		/// </summary>
		/// <param name="oldSeries">The old target series.</param>
		/// <param name="newSeries">The new target series</param>
		public void OnTargetSeriesChanged(Series oldSeries, Series newSeries)
		{
			if (oldSeries != null)
			{
				SeriesView targetView = null;

				// The old manager has to be removed from the same kind of target view it was
				// created from in SetupManager.
				if (this.IsThumbnailView)
				{
					targetView = oldSeries.ThumbnailView;

				}
				else if (this.IsAlternateView)
				{
					targetView = oldSeries.SeriesInteractionManager.AlternateViews[this.AlternateViewIdentifier];
				}
				else
				{
					targetView = oldSeries.View;
				}

				if (TrendLineManager != null)
				{
					targetView.RemoveAlternateTrendLineManager(TrendLineManager);
					if (this._rootCanvas != null)
					{
						this._rootCanvas.Children.Remove(this.TrendLineManager.TrendPolyline);
					}

					// Clearing the manager lets SetupManager create one for the new series.
					TrendLineManager = null;
				}
			}

			this.SetupManager();
		}

		/// <summary>
		/// Resets the Polyline properties to correct values.
		/// </summary>
		public void ConfigurePolyline()
		{
			if (this.TrendLineManager != null)
			{
				TrendLineManager.TrendPolyline.StrokeThickness = Model.ActualThickness;
				TrendLineManager.TrendPolyline.Stroke = Model.ActualBrush;
				TrendLineManager.TrendPolyline.StrokeDashArray = Model.ActualDashArray;
				TrendLineManager.TrendPolyline.StrokeDashCap = Model.DashCap;
			}
		}
		#endregion methods

		#region Shape Exporting

		/// <summary>
		/// Exports the shapes rendered by the view, including the trend line polyline.
		/// </summary>
		/// <param name="svd">The series visual data instance</param>
		protected internal override void ExportViewShapes(object svd)
		{
			base.ExportViewShapes(svd);

			if (this.TrendLineManager != null)
			{
				this.Model.SeriesVisualDataManager.ExportTrendlineData(Model, svd, TrendLineManager.TrendPolyline);
			}
		}
		#endregion
	}
}
