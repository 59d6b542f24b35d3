using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Runtime.CompilerServices;
using Synetors.Shared;

namespace Synetors.Controls.Charts
{
	/// <summary>
	///     A Spline Area Series that is plotted on a Polar Axis.
	/// </summary>
	/// <NoteForSynthesis>
	/// <pseudocode>
	/// sealed PolarSplineAreaSeries : PolarLineSeriesBase
	/// 
	/// end
	/// </pseudocode>
	/// </NoteForSynthesis>
	public sealed class PolarSplineAreaSeries : PolarLineSeriesBase
	{
		#region Stiffness

		/// <summary>
		/// Identifies the <see cref="Stiffness"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StiffnessProperty = DependencyProperty.Register(
			"Stiffness",
			typeof(double),
			typeof(PolarSplineAreaSeries),
			new PropertyMetadata((double)0.5, new PropertyChangedCallback((sender, e) =>
				{
					(sender as PolarSplineAreaSeries).RaisePropertyChanged("Stiffness", e.OldValue, e.NewValue);
				})));

		/// <summary>
		/// Gets or sets how much the curve is drawn towards the control point. It&#39;s on a 0 to 1 scale.
		/// </summary>
		[WidgetDefaultNumber(0.5)]
		public double Stiffness
		{
			get
			{
				// The default is 0.5 from the registration metadata, and the value is passed
				// unchanged to the view on every render.
				return (double)this.GetValue(StiffnessProperty);
			}
			set
			{
				this.SetValue(StiffnessProperty, value);
			}
		}

		#endregion // Stiffness
		#region StiffnessPropertyName

		/// <summary>
		/// Must match the name registered for StiffnessProperty, since PropertyUpdatedOverride
		/// compares against it to trigger a re-render.
		/// </summary>
		internal const string StiffnessPropertyName = "Stiffness";

		#endregion // StiffnessPropertyName

		#region Methods

		/// <returns>A new data chart spline area series.</returns>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// override Series CreateCloneInstance()
		///     return new PolarSplineAreaSeries
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected override Series CreateCloneInstance()
		{
			return new PolarSplineAreaSeries();
		}

		/// <returns>False since it's never plotted for all values; always in dashed style: See GetItem.</returns>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// override bool ShouldUseDashedStyleHighlightedValueGhost()
		///     return false
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected override bool ShouldUseDashedStyleHighlightedValueGhost()
		{
			return false;
		}
		
		/// <summary>
		///     Gets whether the series represents ordinal points on an axis of numbers
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// override virtual bool IsArea
		///     return true
		/// 
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		public override bool IsArea
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		///     Gets whether the series is rendered as a spline
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// override virtual bool IsSpline
		///     return true
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		public override bool IsSpline
		{
			get
			{
				return true;
			}
		}
		#endregion // Methods

		#region ViewDerived

		/// <summary>
		/// Creates the visual representation of this element.
		/// </summary>
		/// <returns>The newly created view element.</returns>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// SeriesView CreateView()
		///     return new PolarSplineAreaSeriesView(self)
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected override SeriesView CreateView()
		{
			return new PolarSplineAreaSeriesView(this);
		}

		/// <param name="view">The newly created ViewElement.</param>
		/// <summary>
		/// Provides derived classes an opportunity to handle the creation of a ViewElement
		/// </summary>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			this.PolarSplineAreaView = (PolarSplineAreaSeriesView)view;
		}
		[TSSuppressSynthesizedInitializer]
		internal PolarSplineAreaSeriesView PolarSplineAreaView { get; set; }
		#endregion // ViewDerived

		#region Constructor

		/// <summary>
		/// Instantiates a default instance of the PolarSplineAreaSeries class.
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// constructor()
		///     DefaultStyleKey = PolarSplineAreaSeries
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		public PolarSplineAreaSeries()
		{
			this.DefaultStyleKey = typeof(PolarSplineAreaSeries);
		}
		#endregion // Constructor

		#region Overrides

		/// <summary>
		/// Overridable by series to clear their points. 
		/// Being called on PlotArea rectangle changed and for other reason. 
		/// </summary>
		protected override void ClearPoints(SeriesView view)
		{
			((PolarSplineAreaSeriesView)view).ClearPolarSplineArea();
		}

		/// <param name="position">The position of the device in the container.</param>
		/// <param name="isFinger">True if a long pressed was executed as the result of a 'long' finger press; otherwise, false, indicating some other behavior or input device, such as a mouse.</param>
		/// <returns>Whether this scatter series was the target for a hit test.</returns>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// override bool TestHit(Point position, bool isFinger)
		///     if TestMarkersOver(position, isFinger) then
		///         result = true
		///     else
		///         if FastItemsSource.Count <= ItemSearchThreshold then
		///             if TestScatterStrokeOver(position, isFinger) then
		///                 result = true
		///             else
		///                 if TestAreaOver(position, isFinger) then
		///                     result = true
		///                 else
		///                     result = false
		///                 end
		///             end
		///         else
		///             result = false
		///         end
		///     end
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		public override bool TestHit(Point position, bool isFinger)
		{
			bool result;

			// Markers are tested first and win outright; the outline and fill are tested only when
			// the item count is at or below ItemSearchThreshold, otherwise only markers can hit.
			if (TestMarkersOver(position, isFinger))
			{
				result = true;
			}
			else if (FastItemsSource.Count <= ItemSearchThreshold)
			{
				// The outline is tested before the fill, so a point just outside the filled region
				// but within the stroke allowance still counts as a hit.
				if (TestScatterStrokeOver(position, isFinger))
				{
					result = true;
				}
				else if (TestAreaOver(position, isFinger))
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}

			return result;
		}
		private bool TestScatterStrokeOver(Point position, bool isFinger)
		{
			Path relPath  = ((PolarSplineAreaSeriesView)this.View).Polyline;
            // The tolerance reaches past the stroke's center line, e.g. an allowance of 5 and a
            // thickness of 4 accept points up to 7 away.
            double allowance = this.GetHitTestAllowance(isFinger) + (double) this.ActualThickness / (double) 2; 
			return CoreGeometryUtil.IsPointNearPath(position, relPath, allowance);
		}
		private bool TestAreaOver(Point position, bool isFinger)
		{
			Path relPath  = ((PolarSplineAreaSeriesView)this.View).Polyline;
			// The fill test uses the same Polyline path, checking containment instead of distance.
			return CoreGeometryUtil.IsPointInPath(position, relPath);
		}
		internal override void RenderPoints(PolarFrame frame, PolarBaseView view)
		{
			// Cleared first so that an empty frame leaves no shapes behind from the previous
			// render.
			this.ClearPoints(view);

			// With no points, nothing is drawn and neither render settings nor style overrides are
			// applied.
			if (frame.Points.Count < 1)
			{
				return;
			}

			PolarSplineAreaSeriesView polarSplineAreaView = (PolarSplineAreaSeriesView)view;
			polarSplineAreaView.RenderPolarSplineArea(frame.Points, this.Stiffness);

			// Settings are initialized after the geometry is built and before any appearance is
			// applied to the shapes.
			this.RenderManager.InitPolarRenderSettings(this, ShouldOverridePolarStyle(), new GetCategoryItemsHandler(this.GetPolarItems));
			
			bool isOverriden = false;
			if (this.RenderManager.OverrideArgs != null)
				isOverriden = true;

			if (isOverriden)
			{
				// Passes -1 rather than a single item index, with the angle column count as the
				// value count.
				this.PerformPolarStyleOverride(-1, this.AngleColumn.Count, view.IsThumbnailView);
			}

			Path line = polarSplineAreaView.Polyline;
			Path area = polarSplineAreaView.Polygon;

			// The outline and the fill get different appearance flags from the same render
			// settings.
			this.RenderManager.SetShapeAppearance(line, true, false, true, true);
			this.RenderManager.SetShapeAppearance(area, false, true, false, false);


			// The area's opacity combines both factors, e.g. a render opacity of 0.8 and an area
			// fill opacity of 0.5 give 0.4.
			area.Opacity = this.RenderManager.ActualRenderOpacity * this.ActualAreaFillOpacity;

		}
		protected override bool IsClosed
		{
			get { return true; }
		}
		#endregion // Overrides
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			// Stiffness changes only the curve shape, so a change re-renders the series.
			if (propertyName == StiffnessPropertyName)
				this.RenderSeries(false);

		}
	}
	class AnchoredRadialBucketCalculator : RadialBucketCalculator
	{
		#region Properties

		[Weak]
		private AnchoredRadialSeriesView AnchoredView { get; set; }

		#endregion

		#region Constructor
		public AnchoredRadialBucketCalculator(AnchoredRadialSeriesView view) : base(view)
		{
			// Kept as the anchored view type so GetBucket can reach AnchoredRadialModel.
			AnchoredView = view;
		}

		#endregion

		#region Methods

		#region Public
		/// <param name="index"></param>
		/// <summary>
		/// Gets the bucket of values at the specified index.
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// virtual override double[] GetBucket(int index)
		///     valueColumn = AnchoredView.AnchoredRadialModel.ValueColumn
		///     startValueIndex = Math.Min(index * BucketSize, valueColumn.Count - 1)
		///     endValueIndex = Math.Min(startValueIndex + BucketSize - 1, valueColumn.Count - 1)
		///     bucketMaxValue = double.NaN
		///     bucketMinValue = double.NaN
		///     for valueIndex = startValueIndex to endValueIndex do
		///         value = valueColumn[valueIndex]
		///         if not Double.IsNaN(bucketMaxValue) then
		///             if not Double.IsNaN(value) then
		///                 bucketMaxValue = Math.Min(bucketMaxValue, value)
		///                 bucketMinValue = Math.Max(bucketMinValue, value)
		///             end
		///         else
		///             bucketMaxValue = value
		///             bucketMinValue = value
		///         end
		///     end
		/// 
		///     isBucketAllNaN = Double.IsNaN(bucketMaxValue) || Double.IsNaN(bucketMinValue)
		///     if not isBucketAllNaN then
		///         return new double[] {0.5 * (startValueIndex + endValueIndex), bucketMaxValue, bucketMinValue, 0.0}
		///     else
		///         return new double[] {0.5 * (startValueIndex + endValueIndex), NaN, NaN, 0.0}
		///     end
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		public override double[] GetBucket(int index)
		{
			IFastItemColumn<double> valueColumn = this.AnchoredView.AnchoredRadialModel.ValueColumn;
			// Both ends are clamped to the last index, e.g. BucketSize 4 over 10 values gives
			// index 2 the range 8..9.
			int startValueIndex = Math.Min(index * this.BucketSize, valueColumn.Count - 1);
			int endValueIndex = Math.Min(startValueIndex + this.BucketSize - 1, valueColumn.Count - 1);

			// NaN marks that no usable value has been seen yet in this bucket.
			double bucketMaxValue = Double.NaN;
			double bucketMinValue = Double.NaN;
			for (int valueIndex = startValueIndex; valueIndex <= endValueIndex; ++valueIndex)
			{
				double value = valueColumn[valueIndex];

				// If there is a NaN somewhere in the bucket values
				// we simply skip it. However, if the whole bucket dataset consists of 
				// all NaN values we should return a value of type 
				// (middle of that bucket, NaN, NaN, 0).
				// In this manner we'll preserve the order of the categories after they are
				// sorted in the bucketized mode.
				if (!Double.IsNaN(bucketMaxValue))
				{
					if (!Double.IsNaN(value))
					{
						// The names are swapped relative to the math: bucketMaxValue keeps the
						// smallest value and bucketMinValue the largest, e.g. 3, 7, 5 give 3 and
						// 7.
						bucketMaxValue = Math.Min(bucketMaxValue, value);
						bucketMinValue = Math.Max(bucketMinValue, value);
					}
				}
				else
				{
					// While the pair is still NaN, each value seeds it, so leading NaN values are
					// replaced by the first real one.
					bucketMaxValue = value;
					bucketMinValue = value;
				}
			}

			// The pair is always assigned together, so if one is NaN the bucket held only NaN
			// values.
			bool isBucketAllNaN = Double.IsNaN(bucketMaxValue) || Double.IsNaN(bucketMinValue);
		
			// the catergory values are based on bucket indexes, so we use the same here for the lack of better ones.
			if (!isBucketAllNaN)
				return new double[] { 0.5 * (startValueIndex + endValueIndex), bucketMaxValue, bucketMinValue, 0.0 };
			else
				return new double[] { 0.5 * (startValueIndex + endValueIndex), Double.NaN, Double.NaN, 0.0 };

		}
		#endregion // Public
		#endregion // Methods
	}
}
