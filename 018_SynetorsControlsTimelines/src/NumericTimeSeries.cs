/*
 * Holds a series whose points are NumericTimeEntry objects in an observable Entries collection and
 * connects it to the base TimelineSeries. Replacing Entries, which the constructor does once with
 * an empty collection, detaches the old collection's handler and sets each new entry's Series to
 * this series. It then has an attached timeline re-arrange and only after that subscribes the base
 * Series_CollectionChanged handler. MinTime and MaxTime scan the entries for the smallest start
 * and the largest end, returning the start values of their scans when there are no entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Resources;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents series object that can load numeric time points from data sources or direct collections.
	/// </summary>
	public class NumericTimeSeries : TimelineSeries
	{
		#region Dependency properties

		/// <summary>
		/// Identifies the <see cref="Entries"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EntriesProperty = DependencyProperty.Register("Entries", typeof(ObservableCollection<NumericTimeEntry>), typeof(NumericTimeSeries),
			new PropertyMetadata(null, OnEntriesChanged));

		#endregion // Dependency properties

		#region Constructor

		/// <exclude />
		public NumericTimeSeries()
		{
			// Setting through the dependency property runs OnEntriesChanged, so this empty
			// collection is already tagged and subscribed.
			this.Entries = new ObservableCollection<NumericTimeEntry>();
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Collection of <see cref="NumericTimeEntry"/> objects that defines series points.
		/// </summary>
		public ObservableCollection<NumericTimeEntry> Entries
		{
			get
			{
				return (ObservableCollection<NumericTimeEntry>)GetValue(EntriesProperty);
			}
			set
			{
				SetValue(EntriesProperty, value);
			}
		}

		#endregion // Properties

		#region Methods

		#region Private static methods

		private static void OnEntriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			NumericTimeSeries series = (NumericTimeSeries)d;
			series.OnEntriesChanged((ObservableCollection<NumericTimeEntry>)e.OldValue, (ObservableCollection<NumericTimeEntry>)e.NewValue);
		}

		private void OnEntriesChanged(ObservableCollection<NumericTimeEntry> oldValue, ObservableCollection<NumericTimeEntry> newValue)
		{
			// Dropping the old subscription keeps a replaced collection from triggering redraws of
			// this series.
			if (oldValue != null)
			{
				oldValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(Series_CollectionChanged);
			}

			if (newValue != null)
			{
				// Entries are tagged before the arrange, so each one knows its series when it is
				// laid out.
				SetProperties(newValue);

				if (Timeline != null)
				{
					Timeline.ArrangeElements();
				}

				newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(Series_CollectionChanged);
			}
		}

		private void SetProperties(IList newItems)
		{
			if (newItems == null)
			{
				return;
			}

			// Every item must be an EventEntry, since the loop casts each one.
			foreach (EventEntry entry in newItems)
			{
				entry.Series = this;
			}
		}

		#endregion // Private static methodss

		#endregion // Methods

		internal override DataType DataType
		{
			get
			{
				return DataType.Numeric;
			}
		}

		internal override IList EventEntries
		{
			get
			{
				return this.Entries;
			}
		}

		/// <summary>
		/// Lets base code such as CreateEntry(object) make numeric entries from data-source items.
		/// </summary>
		internal override EventEntry CreateEntry()
		{
			return new NumericTimeEntry();
		}

		/// <exclude />
		public double MinTime
		{
			get
			{
				// Unlike the date-time series, no fallback is applied, so an empty series reports
				// double.MaxValue.
				double retVal = double.MaxValue;
				foreach (var entry in Entries)
				{
					if (retVal > entry.Time)
					{
						retVal = entry.Time;
					}
				}

				return retVal;
			}
		}

		/// <exclude />
		public double MaxTime
		{
			get
			{
				double retVal = double.MinValue;
				foreach (var entry in Entries)
				{
					// End times are compared, so an entry with a long span can set the maximum
					// even if it starts first.
					double endTimeValue = entry.EndTime;
					if (retVal < endTimeValue)
					{
						retVal = endTimeValue;
					}
				}

				// An empty series returns double.MinValue, so MinTime is then greater than
				// MaxTime.
				return retVal;
			}
		}
	}
}
