/*
 * Holds a series whose points are DateTimeEntry objects kept in an observable Entries collection,
 * and connects that collection to the base TimelineSeries. Setting Entries unhooks the old
 * collection and sets each new item's Series to this series. It then has an attached timeline
 * re-arrange and only afterwards subscribes the base Series_CollectionChanged handler, so later
 * adds and replaces are tagged as well. MinTime and MaxTime scan the entries for the earliest
 * start and the latest end, with fallbacks when nothing is found.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Resources;
using Synetors.Controls.Charts;
using System.Collections.Generic;
using System.Collections.Specialized;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using System.Windows.Controls;
namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents series object that has the date time data source.
	/// </summary>
	public class DateTimeSeries : TimelineSeries
	{
		#region Dependency properties

		/// <summary>
		/// Identifies the <see cref="Entries"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EntriesProperty = DependencyProperty.Register("Entries", typeof(ObservableCollection<DateTimeEntry>),
			typeof(DateTimeSeries), new PropertyMetadata(null, OnEntriesChanged));

		#endregion // Dependency properties

		#region Constructor

		/// <exclude />
		public DateTimeSeries()
		{
			// Setting through the dependency property runs OnEntriesChanged, so even this default
			// empty collection is tagged and subscribed.
			this.Entries = new ObservableCollection<DateTimeEntry>();
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Collection of <see cref="DateTimeEntry"/> objects that defines series points.
		/// </summary>
		public ObservableCollection<DateTimeEntry> Entries
		{
			get
			{
				return (ObservableCollection<DateTimeEntry>)GetValue(EntriesProperty);
			}
			set
			{
				SetValue(EntriesProperty, value);
			}
		}

		#endregion // Properties

		#region Event handlers

		private static void OnEntriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DateTimeSeries series = (DateTimeSeries)d;
			series.OnEntriesChanged((ObservableCollection<DateTimeEntry>)e.OldValue, (ObservableCollection<DateTimeEntry>)e.NewValue);
		}

		/// <exclude />
		protected virtual void OnEntriesChanged(ObservableCollection<DateTimeEntry> oldValue, ObservableCollection<DateTimeEntry> newValue)
		{
			// Dropping the old subscription keeps edits to a replaced collection from redrawing
			// this series.
			if (oldValue != null)
			{
				oldValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(Series_CollectionChanged);
			}

			if (newValue != null)
			{
				// Entries are tagged before the arrange, so each one already knows its series when
				// it is laid out.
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
			// Each item is cast to EventEntry, so the list must hold only EventEntry objects or
			// subtypes of it.
			foreach (EventEntry entry in newItems)
			{
				entry.Series = this;
			}
		}

		#endregion // Event handlers

		/// <exclude />
		public DateTime MinTime
		{
			get
			{
				// Starting at DateTime.MaxValue means an empty collection leaves the value
				// unchanged, and the check below reports that case as DateTime.MinValue.
				DateTime time = DateTime.MaxValue;
				foreach (var entry in Entries)
				{
					if (time > entry.Time)
					{
						time = entry.Time;
					}
				}
				if (time == DateTime.MaxValue)
				{
					return DateTime.MinValue;
				}
				return time;
			}
		}

		/// <exclude />
		public DateTime MaxTime
		{
			get
			{
				DateTime time = DateTime.MinValue;
				foreach (var entry in Entries)
				{
					// The end, not the start, is compared, so an entry with a long span can set
					// the maximum even if it starts first.
					DateTime endTimeValue = entry.EndTime;
					if (time < endTimeValue)
					{
						time = endTimeValue;
					}
				}
				// With no entries the result is DateTime.MaxValue, so an empty series gives
				// MinTime of DateTime.MinValue and MaxTime of DateTime.MaxValue.
				if (time == DateTime.MinValue)
				{
					return DateTime.MaxValue;
				}
				return time;
			}
		}

		internal override DataType DataType
		{
			get
			{
				return DataType.DateTime;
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
		/// Lets base code such as CreateEntry(object) make date-time entries from data-source
		/// items.
		/// </summary>
		internal override EventEntry CreateEntry()
		{
			return new DateTimeEntry();
		}
	}
}
