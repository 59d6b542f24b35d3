/*
 * Holds the timeline's series and, for the axis's current window, decides which event entries are
 * shown as titles, points and spans. UpdateVisibleEntriesData drives one pass. It clears the
 * pool's used items, rebuilds axis.VisibleEntries with points from AddItemPoints and then spans
 * from AddItemSpans, and ends with Pool.RemoveUnused. An item comes either from a series' fast
 * data source, turned into an entry through CreateEntry, or from the series' own EventEntries
 * list. Titles and points are thinned against lists of time values already accepted. AddItemPoints
 * recreates those lists, so they hold only the current pass.
 */
namespace Synetors.Controls.Timelines
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	#region Synetors References
	using System.Collections.ObjectModel;
	#endregion //Synetors References

	/// <summary>
	/// Represents a collection of <see cref="TimelineSeries" /> objects.
	/// </summary>
	public class TimelineSeriesCollection : ObservableCollection<TimelineSeries>
	{
		#region Constructors

		/// <summary>
		/// Creates instance of the TimelineSeriesCollection class.
		/// </summary>
		public TimelineSeriesCollection()
		{
			// The pool is created once and lives as long as the collection, so CreateEntry can
			// look entries up in it on every pass.
			this.Pool = new Pool();
		}

		#endregion //Constructors

		#region Constants

		/// <summary>
		/// Only series with more items than this get their points thinned by overlap; smaller
		/// series add every point inside the window.
		/// </summary>
		private const int MinCountForUsingPerformance = 40;
		/// <summary>
		/// The window's time range is split into this many slices to get TitlesInterval; a window
		/// of 0..200 gives an interval of 10.
		/// </summary>
		private const double TitleIntervalsCount = 20.0;
		/// <summary>
		/// CheckIfTitlePossible refuses a title once seven or more accepted titles on the same side
		/// lie in [time - TitlesInterval, time].
		/// </summary>
		private const int MaxTitlesInInterval = 6;
		/// <summary>
		/// Pixel width of one point slot; the axis width divided by this gives the slot count
		/// behind PointsInterval.
		/// </summary>
		internal const int EventPointWidth = 8;

		#endregion //Constants

		#region Public Properties

		#region Range

		/// <summary>
		/// Returns range of all visible data.
		/// </summary>
		public DataRange Range
		{
			get
			{
				// With no visible series the loop changes nothing, and the result has min
				// Double.MaxValue and max Double.MinValue.
				double min = Double.MaxValue;
				double max = Double.MinValue;
				foreach (TimelineSeries series in this)
				{
					if (series.Visibility == Visibility.Visible)
					{
						double currMin = series.MinTimeValue;
						double currMax = series.MaxTimeValue;
						if (min > currMin)
							min = currMin;
						if (max < currMax)
							max = currMax;
					}
				}
				return new DataRange(min, max);
			}
		}

		#endregion //Range

		#endregion //Public Properties

		#region Internal Properties

		#region Timeline

		internal XamTimeline Timeline
		{
			get { return this.timeline; }
			set { this.timeline = value; }
		}

		#endregion //Timeline

		#region TopTitles

		internal List<EventEntry> TopTitles
		{
			get { return this.topTitles; }
			set { this.topTitles = value; }
		}

		#endregion //TopTitles

		#region BottomTitles

		internal List<EventEntry> BottomTitles
		{
			get { return this.bottomTitles; }
			set { this.bottomTitles = value; }
		}

		#endregion //BottomTitles

		#region TopTitlesValues

		private List<double> TopTitlesValues
		{
			get { return this.topTitlesValues; }
			set { this.topTitlesValues = value; }
		}

		#endregion //TopTitlesValues

		#region BottomTitlesValues

		private List<double> BottomTitlesValues
		{
			get { return this.bottomTitlesValues; }
			set { this.bottomTitlesValues = value; }
		}

		#endregion //BottomTitlesValues

		#region AxisPointsValues

		private List<double> AxisPointsValues
		{
			get { return this.axisPointsValues; }
			set { this.axisPointsValues = value; }
		}

		#endregion //AxisPointsValues

		#region TitlesInterval

		private double TitlesInterval
		{
			get { return this.titlesInterval; }
			set { this.titlesInterval = value; }
		}

		#endregion //TitlesInterval

		#region PointsInterval

		private double PointsInterval
		{
			get { return this.pointsInterval; }
			set { this.pointsInterval = value; }
		}

		#endregion //PointsInterval

		#region Pool

		internal Pool Pool
		{
			get { return this.pool; }
			set { this.pool = value; }
		}

		#endregion //Pool

		#endregion //Internal Properties

		#region Internal Methods

		#region UpdateVisibleEntriesData

		internal void UpdateVisibleEntriesData()
		{
			// Used items are cleared before any entry is requested, and RemoveUnused runs only
			// after both passes. Every CreateEntry call of this pass therefore falls between the
			// two pool calls.
			this.Pool.ClearUsedSeriesItems();

			TimelineAxis axis = this.Timeline.Axis;
			// On an absent or invalid axis this returns after the pool is cleared and leaves
			// VisibleEntries from the previous pass untouched.
			if (axis == null || !axis.IsValid)
				return;

			axis.VisibleEntries = new List<EventEntry>();

			// Points go in first, so VisibleEntries holds points, then top spans, then bottom
			// spans.
			AddItemPoints(axis);

			AddItemSpans(axis);

			this.Pool.RemoveUnused();
		}

		#endregion //UpdateVisibleEntriesData

		#region CleanAddedEntries

		// remove added event entries that are no longer used, in order to free memory
		internal void CleanAddedEntries()
		{
			foreach (TimelineSeries series in this)
			{
				// Only series that don't use a valid data source and have their own entries get
				// the title and control links cleared.
				if (!series.IsValidDataSource &&
					series.EventEntries != null)
				{
					foreach (EventEntry entry in series.EventEntries)
					{
						entry.EventTitle = null;
						entry.Control = null;
					}
				}
			}
		}

		#endregion //CleanAddedEntries

		#endregion //Internal Methods

		#region Private Methods

		#region AddItemPoints

		private void AddItemPoints(TimelineAxis axis)
		{
			this.TopTitles = new List<EventEntry>();
			this.BottomTitles = new List<EventEntry>();
			this.TopTitlesValues = new List<double>();
			this.BottomTitlesValues = new List<double>();
			this.AxisPointsValues = new List<double>();

			// Example: a window of 100 time units on a 400-pixel axis gives 50 slots and a
			// PointsInterval of 2.
			double maxTimeRange = axis.WindowMaximum - axis.WindowMinimum;
			this.TitlesInterval = maxTimeRange / TitleIntervalsCount;
			double axisPointsCount = axis.ActualWidth / EventPointWidth;
			this.PointsInterval = maxTimeRange / axisPointsCount;

			foreach (TimelineSeries series in this)
			{
				if (series.Visibility == Visibility.Visible)
				{
					if (series.IsValidDataSource)
					{
						FastItemsSource fastItemsSource = series.FastItemsSource;
						bool useCollectionForOverlapping = fastItemsSource.Count > TimelineSeriesCollection.MinCountForUsingPerformance;
						for (int i = 0; i < fastItemsSource.Count; i++)
						{
							// Without a time column every item sits at 0; without a duration
							// column the item is a point.
							double firstValue = 0;
							if (series.FastTimeColumn != null)
								firstValue = series.FastTimeColumn[i];
							double secondValue = firstValue;
							if (series.FastDurationColumn != null)
								secondValue = firstValue + series.FastDurationColumn[i];
							EventEntry entry = null;


							// An item is kept when [firstValue, secondValue] touches the window,
							// ends included. With a window of 10..20, a span 5..10 is kept and a
							// point at 21 is dropped.
							if (!(axis.WindowMinimum > secondValue) && !(axis.WindowMaximum < firstValue))
							{
								// The title is tried first, and its returned entry is handed on to
								// AddItemPoint, so one item yields at most one entry. If the title
								// is refused, entry stays null and AddItemPoint creates it when
								// needed.
								entry = AddItemTitle(entry, series, fastItemsSource[i], firstValue);
								bool isPoint = (firstValue == secondValue);
								if (isPoint)
									entry = AddItemPoint(entry, series, fastItemsSource[i], firstValue, useCollectionForOverlapping);
							}
						}
					}

					else if (series.EventEntries != null)
					{
						bool useCollectionForOverlapping = series.EventEntries.Count > MinCountForUsingPerformance;
						foreach (EventEntry entry in series.EventEntries)
						{
							double startValue = entry.TimeValue;
							double endValue = entry.EndTimeValue;
							if (!(axis.WindowMinimum > endValue) && !(axis.WindowMaximum < startValue))
							{
								// These entries already exist, so the returned values are not
								// needed.
								AddItemTitle(entry, series, null, startValue);
								if (!entry.IsSpan)
									AddItemPoint(entry, series, null, startValue, useCollectionForOverlapping);
							}
						}
					}
				}
			}
		}

		#endregion //AddItemPoints

		#region AddItemTitle

		private EventEntry AddItemTitle(EventEntry entry, TimelineSeries series, object fastItem, double time)
		{
			if (series.Position == TimelinePosition.Top)
			{
				// The title window ends at the item's own time, so only earlier or equal accepted
				// titles count against it.
				if (CheckIfTitlePossible(this.TopTitlesValues, time - this.TitlesInterval, time))
				{
					if (entry == null)
						entry = CreateEntry(series, fastItem);
					this.TopTitles.Add(entry);
					this.TopTitlesValues.Add(time);
				}
			}
			else
			{
				if (CheckIfTitlePossible(this.BottomTitlesValues, time - this.TitlesInterval, time))
				{
					if (entry == null)
						entry = CreateEntry(series, fastItem);
					this.BottomTitles.Add(entry);
					this.BottomTitlesValues.Add(time);
				}
			}
			return entry;
		}

		#endregion //AddItemTitle

		#region AddItemPoint

		private EventEntry AddItemPoint(EventEntry entry, TimelineSeries series, object fastItem, double time, bool checkForOverlapping)
		{
			// With checking off the point is always added. With it on, strict bounds apply. For an
			// interval of 2 and an accepted 10, a new 11 is refused, while 12 and a second 10 are
			// accepted.
			if (!checkForOverlapping || CheckIfEventPointPossible(AxisPointsValues, time - this.PointsInterval, time))
			{
				if (entry == null)
					entry = CreateEntry(series, fastItem);
				this.Timeline.Axis.VisibleEntries.Add(entry);
				// Values are recorded even when checking is off. The list is shared by every
				// series and both positions, so points from one series can block points of
				// another.
				this.AxisPointsValues.Add(time);
			}
			return entry;
		}

		#endregion //AddItemPoint

		#region AddItemSpans

		private void AddItemSpans(TimelineAxis axis)
		{
			List<SpanInfo> allTopSpans = new List<SpanInfo>();
			List<SpanInfo> allBottomSpans = new List<SpanInfo>();
			foreach (TimelineSeries series in this)
			{
				if (series.Visibility == Visibility.Visible)
				{
					if (series.IsValidDataSource)
					{
						for (int i = 0; i < series.FastItemsSource.Count; i++)
						{
							// Fast-source items without a duration column never become spans.
							if (series.FastDurationColumn != null)
							{
								double x = 0;
								if (series.FastTimeColumn != null)
									x = series.FastTimeColumn[i];
								double endValue = x + series.FastDurationColumn[i];
								// A zero duration marks a point, which AddItemPoints already
								// handled.
								bool isSpan = x != endValue;
								if (isSpan)
								{
									SpanInfo span = new SpanInfo();
									span.Index = i;
									span.Series = series;
									span.Start = x;
									span.End = endValue;
									if (series.Position == TimelinePosition.Top)
										allTopSpans.Add(span);
									else
										allBottomSpans.Add(span);
								}
							}
						}
					}

					else if (series.EventEntries != null)
					{
						for (int i = 0; i < series.EventEntries.Count; i++)
						{
							EventEntry entry = series.EventEntries[i] as EventEntry;
							if (entry.IsSpan)
							{
								SpanInfo span = new SpanInfo();
								span.Series = series;
								span.Index = i;
								span.Start = entry.TimeValue;
								span.End = entry.EndTimeValue;
								if (series.Position == TimelinePosition.Top)
									allTopSpans.Add(span);
								else
									allBottomSpans.Add(span);
							}
						}
					}
				}
			}

			// Spans use 6-pixel slots. A 600-pixel axis over a window of 0..50 gives 100 slots and
			// a zoomStep of 0.5.
			double spanPointsCount = axis.ActualWidth / 6.0;
			double zoomStep = (axis.WindowMaximum - axis.WindowMinimum) / spanPointsCount;

			// The returned numbers index into allTopSpans, and SpanInfo.Index then points back
			// into the series' own items.
			List<int> spanIndexes = PreviewAxis.GetVisibleSpanIndexes(axis.WindowMinimum, axis.WindowMaximum, zoomStep, allTopSpans);
			foreach (int index in spanIndexes)
			{
				SpanInfo spanInfo = allTopSpans[index];
				if (spanInfo.Series.IsValidDataSource)
				{
					// Fast-source spans get their entry through the pool here. Entry-list spans
					// are added as stored.
					EventEntry spanEntry = CreateEntry(spanInfo.Series, spanInfo.Series.FastItemsSource[spanInfo.Index]);
					axis.VisibleEntries.Add(spanEntry);
				}
				else if (spanInfo.Series.EventEntries != null)
					axis.VisibleEntries.Add(spanInfo.Series.EventEntries[spanInfo.Index] as EventEntry);
			}

			// Bottom spans are filtered separately from top spans, so the two sides don't thin
			// each other.
			spanIndexes = PreviewAxis.GetVisibleSpanIndexes(axis.WindowMinimum, axis.WindowMaximum, zoomStep, allBottomSpans);
			foreach (int index in spanIndexes)
			{
				SpanInfo spanInfo = allBottomSpans[index];
				if (spanInfo.Series.IsValidDataSource)
				{
					EventEntry spanEntry = CreateEntry(spanInfo.Series, spanInfo.Series.FastItemsSource[spanInfo.Index]);
					axis.VisibleEntries.Add(spanEntry);
				}
				else if (spanInfo.Series.EventEntries != null)
					axis.VisibleEntries.Add(spanInfo.Series.EventEntries[spanInfo.Index] as EventEntry);
			}
		}

		#endregion //AddItemSpans

		#region CreateEntry

		private EventEntry CreateEntry(TimelineSeries series, object fastItem)
		{
			// An entry found in the pool for this series and item is reused; otherwise the series
			// creates one. Either way it is registered with the pool for this pass.
			EventEntry entry = this.Pool.GetEntry(series, fastItem);
			if (entry == null)
				entry = series.CreateEntry(fastItem);

			this.Pool.AddSeriesEntry(series, fastItem, entry);
			return entry;
		}

		#endregion

		#region CheckIfTitlePossible

		private static bool CheckIfTitlePossible(List<double> values, double min, double max)
		{
			int count = 0;
			foreach (double v in values)
			{
				// Bounds are inclusive, unlike CheckIfEventPointPossible, and counting stops as
				// soon as the limit is passed.
				if (v >= min && v <= max)
				{
					count++;
					if (count > MaxTitlesInInterval)
						return false;
				}
			}
			return true;
		}

		#endregion //CheckIfTitlePossible

		#region CheckIfEventPointPossible

		private static bool CheckIfEventPointPossible(List<double> values, double min, double max)
		{
			foreach (double v in values)
			{
				// A value exactly at min or max does not block, so equal times never collide with
				// each other.
				if (v > min && v < max)
					return false;
			}
			return true;
		}

		#endregion //CheckIfEventPointPossible

		#endregion //Private Methods

		private XamTimeline timeline;
		private List<EventEntry> topTitles;
		private List<EventEntry> bottomTitles;
		private List<double> topTitlesValues;
		private List<double> bottomTitlesValues;
		private List<double> axisPointsValues;
		private double titlesInterval;
		private double pointsInterval;
		private Pool pool;
	}
}
