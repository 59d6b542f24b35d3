using System.Windows;
using System.Windows.Controls;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Exposes a visualization of the model.
    /// </summary>
    /// <remarks>This class is used internally to expose a logical mvvm like visualization of the AnchoredCategorySeries element.</remarks>
    internal class AnchoredCategorySeriesView : CategorySeriesView
    {
		private ITrendLineManager _trendLineManager;
		#region Constructor
		/// <summary>
		/// Initializes an new instance of the <see cref="AnchoredCategorySeriesView"/> class.
		/// </summary>
		/// <param name="model">The model that is being visualized.</param>
        public AnchoredCategorySeriesView(AnchoredCategorySeries model)
            : base(model)
        {
			this.AnchoredModel = model;
			// A manager always exists after construction, so the lazy SelectManager path below
			// runs only after the setter assigns null.
			this._trendLineManager = new CategoryTrendLineManager();
		}
		#endregion //Constructor

		#region Properties

		internal AnchoredCategorySeries AnchoredModel { get; private set; }

		#region TrendLineManager
		internal ITrendLineManager TrendLineManager
		{
			get 
			{ 
				if (_trendLineManager == null)
				{
					// The current manager passed here is always null, because this branch only
					// runs when the field is null.
					_trendLineManager = CategoryTrendLineManagerFactory.SelectManager(
						_trendLineManager,
						this.Model.GetCategoryAxisIfPresent(),
						this.Model.RootCanvas,
						this.Model,
						Model.Res);
				}

				return _trendLineManager; 
			}
			set { _trendLineManager = value; }
		}

		/// <summary>
		/// Reads the field directly so asking does not trigger the lazy creation in
		/// TrendLineManager.
		/// </summary>
		internal bool HasTrendLineManager
		{ 
			get 
			{ 
				return _trendLineManager != null;
			} 
		}
		#endregion //TrendLineManager

		#endregion //Properties

		#region AttachUI
		/// <summary>
		/// Called when the UI is attached to a canvas control.
		/// </summary>
		/// <param name="rootCanvas">The canvas.</param>
		public override void AttachUI(Canvas rootCanvas)
		{

			// We must call the method first since it attaches the UIElements to the canvas.
			base.AttachUI(rootCanvas);

			Series protoSeries = this.Model.GetSeriesComponentsForView().Series;
			// The trend line goes onto the same canvas as the series after the base elements,
			// using the series returned by GetSeriesComponentsForView.
			this.TrendLineManager.AttachPolyLine(rootCanvas, protoSeries);
		}
		#endregion //AttachUI

		#region Public methods

		#region ResetTrendlineBrush
		internal void ResetTrendlineBrush()
		{
			// Clearing removes whichever binding the two methods below set, so the property falls
			// back to its default.
			this.Model.ClearValue(AnchoredCategorySeries.ActualTrendLineBrushProperty);
		}
		#endregion //ResetTrendlineBrush

		#region BindTrendlineBrushToActualTrendlineBrush
		internal void BindTrendlineBrushToActualTrendlineBrush()
		{
			// This and BindTrendlineBrushToActualBrush replace each other's binding on the same
			// property; the last call decides the trend line brush.
			this.Model.SetBinding(AnchoredCategorySeries.ActualTrendLineBrushProperty,
				new System.Windows.Data.Binding("TrendLineBrush") { Source = this.Model });
		}
		#endregion //BindTrendlineBrushToActualTrendlineBrush

		#region BindTrendlineBrushToActualBrush
		internal void BindTrendlineBrushToActualBrush()
		{
			this.Model.SetBinding(AnchoredCategorySeries.ActualTrendLineBrushProperty,
				new System.Windows.Data.Binding("ActualBrush") { Source = this.Model });
		}
		#endregion //BindTrendlineBrushToActualBrush

		#region CreateBucketCalculator
		internal override CategoryBucketCalculator CreateBucketCalculator()
		{
			return new AnchoredCategoryBucketCalculator(this);
		}
		#endregion //CreateBucketCalculator

		#region GetMarkerBoundingBox
		internal Rect GetMarkerBoundingBox(int index)
		{
			// index must lie within Markers, or the indexer throws.
			Marker marker = this.Markers[index];
			return this.GetBoundingBoxForMarker(marker);
		}
		#endregion //GetMarkerBoundingBox

		#endregion //Public methods
	}
}
