using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Synetors.Shared;

namespace Synetors.Controls.Charts
{
	/// <summary>A Scatter series that is plotted on a Polar Axis.</summary>
	/// <NoteForSynthesis>
	/// <pseudocode>
	/// sealed PolarScatterSeries : PolarBase
	/// </pseudocode>
	/// </NoteForSynthesis>
	public sealed class PolarScatterSeries : PolarBase
	{
		/// <summary>
		/// Creates a new instance of this chart object
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// Series CreateCloneInstance()
		///     return new PolarScatterSeries
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected override Series CreateCloneInstance()
		{
			// A fresh instance with default property values is created here; the base class calls
			// this when cloning.
			return new PolarScatterSeries();
		}

		/// <summary>
		///     Gets whether the series only has markers and no other visual elements to render
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// virtual override bool HasOnlyMarkers
		///     return true
		/// </pseudocode>
		/// </NoteForSynthesis>
		public override bool HasOnlyMarkers
		{
			get
			{
				// The series draws nothing but markers, so it has no line or area to render or hit
				// test.
				return true;
			}
		}
		/// <summary>
		/// Creates the visual representation of this element.
		/// </summary>
		/// <returns>The newly created view element.</returns>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// SeriesView CreateView()
		///     return new PolarScatterSeriesView(self)
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected override SeriesView CreateView()
		{
			return new PolarScatterSeriesView(this);
		}

		/// <param name="view">The newly created ViewElement.</param>
		/// <summary>
		/// Provides derived classes an opportunity to handle the creation of a ViewElement
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// void OnViewCreated(SeriesView view)
		///     base.OnViewCreated(view)
		/// 
		///     PolarScatterView = (PolarScatterSeriesView) view
		/// 
		/// property PolarScatterView : PolarScatterSeriesView?
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// Kept as a typed reference; the cast always succeeds because CreateView is the only
			// source of this view and returns a PolarScatterSeriesView.
			this.PolarScatterView = (PolarScatterSeriesView)view;
		}
		[TSSuppressSynthesizedInitializer]
		internal PolarScatterSeriesView PolarScatterView { get; set; }
		/// <summary>
		///     Determines the default FillOpacity to use if no appropriate value is explicitly set.
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// virtual override double ResolveDefaultMarkerFillOpacity()
		///     return 0.7
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected override double ResolveDefaultMarkerFillOpacity()
		{
			// When no opacity is set, markers are filled at 70 percent, e.g. a fully opaque brush
			// shows with alpha 0.7.
			return 0.7;
		}

		/// <summary>
		/// Gets the value of MarkerFillMode.  This overrides the default behavior, which returns PolarScatterSeries.MarkerFillMode directly, to provide the legacy default value of MatchMarkerOutline if the MarkerFillMode is not explicitly set.
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// override MarkerFillMode ResolveMarkerFillMode()
		///     if MarkerFillMode = :Automatic then
		///         return :MatchMarkerOutline
		///     end
		/// 
		///     return base.ResolveMarkerFillMode()
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected internal override MarkerFillMode ResolveMarkerFillMode()
		{
			// Only Automatic is remapped, to MatchMarkerOutline; any explicitly chosen mode goes
			// through the base resolution unchanged.
			if (this.MarkerFillMode == MarkerFillMode.Automatic)
			{
				return MarkerFillMode.MatchMarkerOutline;
			}

			return base.ResolveMarkerFillMode();
		}

		/// <summary>
		/// Instantiates a default instance of the PolarScatterSeries class.
		/// </summary>
		public PolarScatterSeries()
		{
			// Lets WPF find the theme style keyed to this exact type rather than the base series
			// style.
			this.DefaultStyleKey = typeof(PolarScatterSeries);
		}
	}
	/// <summary>
	/// Manages the rendering of Polar Series.
	/// </summary>
	[WidgetIgnoreDependsAttribute("MarkerSeries")]
	[WidgetIgnoreDependsAttribute("PolarSeries")]
	[WidgetIgnoreDependsAttribute("NumericYAxis")]
	[WidgetIgnoreDependsAttribute("NumericXAxis")]
	public class PolarSeriesRenderManager : SeriesRenderManager
	{
		/// <summary>
		/// Each field holds the most recent args from its Create method and is replaced on every
		/// call; it stays null until the first call.
		/// </summary>
		public AssigningPolarMarkerStyleEventArgs PolarMarkerOverrideArgs = null;
		public AssigningPolarStyleEventArgs PolarOverrideArgs = null;

		/// <returns>returns the event arguments to be used with the override event.</returns>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// override AssigningSeriesStyleEventArgsBase CreateMarkerOverrideArgs()
		///     PolarMarkerOverrideArgs = new AssigningPolarMarkerStyleEventArgs
		///     return PolarMarkerOverrideArgs
		/// 
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected override AssigningSeriesStyleEventArgsBase CreateMarkerOverrideArgs()
		{
			// Kept in the field so the polar-specific marker args can be read back after the
			// override event.
			PolarMarkerOverrideArgs = new AssigningPolarMarkerStyleEventArgs();
			return PolarMarkerOverrideArgs;
		}
		/// <returns>returns the event arguments to be used with the override event.</returns>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// override AssigningSeriesShapeStyleEventArgsBase CreateShapeStyleOverrideArgs()
		///     PolarOverrideArgs = new AssigningPolarStyleEventArgs
		///     return PolarOverrideArgs
		/// 
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		protected override AssigningSeriesShapeStyleEventArgsBase CreateShapeStyleOverrideArgs()
		{
			// Kept in the field so the polar-specific shape args can be read back after the
			// override event.
			PolarOverrideArgs = new AssigningPolarStyleEventArgs();
			return PolarOverrideArgs;
		}
		/// <summary>Initializes the render settings based on the source provided. Used when the plot segments have markers.</summary>
		/// <param name="source">The indexed series that handles the rendering.</param>
		/// <param name="shouldOverrideMarkerStyle">Whether or not to raise the InternalAssigningCategorySeriesStyle event</param>
		/// <param name="getItems">The method to be called for getting stacked items.</param>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// void InitPolarMarkerRenderSettings(PolarBase source, bool shouldOverrideMarkerStyle, GetCategoryItemsHandler getItems)
		///     InitMarkerRenderSettings(source, shouldOverrideMarkerStyle, getItems)
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		public void InitPolarMarkerRenderSettings(PolarBase source, bool shouldOverrideMarkerStyle, GetCategoryItemsHandler getItems)
		{
			// Adds no logic; it gives polar series a polar-named entry point into the base marker
			// initialization.
			this.InitMarkerRenderSettings(source, shouldOverrideMarkerStyle, getItems);
		}
		/// <param name="source">The indexed series to initialize the render settings from.</param>
		/// <param name="shouldOverrideCategoryStyle">Whether or not to raise the InternalAssigningCategorySeriesStyle event.</param>
		/// <param name="getItems">The method to be called for getting stacked items.</param>
		/// <summary>
		/// Sets the settings used to render the series.
		/// </summary>
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// void InitPolarRenderSettings(Series source, bool shouldOverrideCategoryStyle, GetCategoryItemsHandler getItems)
		///     InitRenderSettings(source, shouldOverrideCategoryStyle, getItems)
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		public void InitPolarRenderSettings(Series source, bool shouldOverrideCategoryStyle, GetCategoryItemsHandler getItems)
		{
			this.InitRenderSettings(source, shouldOverrideCategoryStyle, getItems);
		}
		/// <NoteForSynthesis>
		/// <pseudocode>
		/// void PopulateArgsBounds(AssigningSeriesStyleEventArgsBase args, int currentIndex, int valueCount, bool isMarker)
		///     if currentIndex = -1 then
		///         args.HasDateRange = false;
		///         args.StartIndex = 0
		///         args.EndIndex = valueCount - 1
		///     else
		///         if isMarker then
		///             args.StartIndex = currentIndex
		///             args.EndIndex = currentIndex
		///         else
		///             args.HasDateRange = false
		///             args.StartIndex = currentIndex
		///             args.EndIndex = currentIndex
		///         end
		///     end
		/// end
		/// </pseudocode>
		/// </NoteForSynthesis>
		public void PopulateArgsBounds(AssigningSeriesStyleEventArgsBase args, int currentIndex, int valueCount, bool isMarker)
		{
			// An index of -1 means the whole series: the range becomes 0 to valueCount - 1, so 10
			// values give 0..9.
			if (currentIndex == -1)
			{
				args.HasDateRange = false;
				args.StartIndex = 0;
				args.EndIndex = valueCount - 1;
			}
			else
			{
				// A single item gets a one-item range, e.g. index 4 gives StartIndex 4 and
				// EndIndex 4.
				if (isMarker)
				{
					args.StartIndex = currentIndex;
					args.EndIndex = currentIndex;
				}
				else
				{
					args.HasDateRange = false;
					args.StartIndex = currentIndex;
					args.EndIndex = currentIndex;
				}
			}
		}
	}
}
