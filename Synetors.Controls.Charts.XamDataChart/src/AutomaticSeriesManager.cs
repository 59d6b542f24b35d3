/*
 * Keeps a target series collection in step with a source collection plus series added through
 * automatic requests. Changes to the request collection, and calls to the two source handlers,
 * lead to Refresh, which guards against reentrancy and then runs RefreshInternal. RefreshInternal
 * sorts the requests into placement groups and builds one ordered list: underlays, then source
 * series with their before and after requests and the under-overlay group, then unplaced requests,
 * then overlays. Sync then edits the target in place to match that order, and `_purposes` records
 * which purposes the last refresh placed.
 */
using System;

using System.Collections.Generic;
using System.Collections.Specialized;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Manages Series that are created automatically based on a reqest to the parent Viewer (XamDataChart).
	/// Its goal is to resolve a final Series collection that contains both the automatic Series and the
	/// existing Series.
	/// </summary>
	internal class AutomaticSeriesManager
	{
        [System.Runtime.CompilerServices.WeakAttribute]
		private Synetors.Controls.SeriesViewer _viewer;		
        private AutomaticSeriesRequestCollection _automaticSeries;
		private SeriesCollection _sourceCollection;
		private SeriesCollection _targetCollection;

        internal void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        internal void OnSourceReset(object sender, EventArgs e)
        {
            Refresh();
        }

		/// <summary>
		/// Cleared and rebuilt on every refresh, so HasPurpose reflects only the most recent
		/// resolution.
		/// </summary>
		private HashSet<AutomaticSeriesPurpose> _purposes = new HashSet<AutomaticSeriesPurpose>();
		
		public bool HasPurpose(AutomaticSeriesPurpose purpose)
		{
			return _purposes.Contains(purpose);
		}

		public AutomaticSeriesManager(SeriesViewer seriesViewer, SeriesCollection sourceCollection, SeriesCollection targetCollection)
		{
			_viewer = seriesViewer;
			this._automaticSeries = new AutomaticSeriesRequestCollection();
			this._automaticSeries.CollectionChanged += new NotifyCollectionChangedEventHandler(_automaticSeries_CollectionChanged);
			_sourceCollection = sourceCollection;
			_targetCollection = targetCollection;
			
		}

        [System.Runtime.CompilerServices.WeakAttribute]
		void _automaticSeries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.Refresh();
		}

		/// <summary>
		/// Gets or sets whether refresh is suspended.
		/// </summary>
		protected bool SuspendRefresh { get; set; }

		// Prevents reentrancy issues.
		private void Refresh()
		{
			if ( this.SuspendRefresh )
			{
				return;
			}

			// Any Refresh call made while this one runs returns at once instead of recursing, and
			// the finally block clears the flag even if resolution throws.
			this.SuspendRefresh = true;
			try
			{
				this.RefreshInternal();
			}
			finally
			{
				this.SuspendRefresh = false;
			}
		}

		private void RefreshInternal()
		{
			
			List<AutomaticSeriesRequest> underlay = new List<AutomaticSeriesRequest>();
			List<AutomaticSeriesRequest> overlay = new List<AutomaticSeriesRequest>();
			List<AutomaticSeriesRequest> underOverlay = new List<AutomaticSeriesRequest>();
			Dictionary<Series, List<AutomaticSeriesRequest>> before = new Dictionary<Series, List<AutomaticSeriesRequest>>();
			Dictionary<Series, List<AutomaticSeriesRequest>> after = new Dictionary<Series, List<AutomaticSeriesRequest>>();
			List<AutomaticSeriesRequest> undefined = new List<AutomaticSeriesRequest>();

			_purposes.Clear();

			// Each request lands in exactly one group, checked in this order: IsUnderlay,
			// IsOverlay, IsUnderOverlays, BeforeSeries, AfterSeries, otherwise undefined. So a
			// request flagged both underlay and overlay is treated as an underlay.
			for (int i = 0; i < _automaticSeries.Count; i++)
			{
				AutomaticSeriesRequest s = _automaticSeries[i];

				if (s.IsUnderlay)
				{
					underlay.Add(s);
				}
				else if (s.IsOverlay)
				{
					overlay.Add(s);
				}
				else if (s.IsUnderOverlays)
				{
					underOverlay.Add(s);
				}
				else if (s.BeforeSeries != null)
				{
					if (!before.ContainsKey(s.BeforeSeries))
					{
						before.Add(s.BeforeSeries, new List<AutomaticSeriesRequest>());
					}

					before[s.BeforeSeries].Add(s);
				}
				else if (s.AfterSeries != null)
				{
					if (!after.ContainsKey(s.AfterSeries))
					{
						after.Add(s.AfterSeries, new List<AutomaticSeriesRequest>());
					}

					after[s.AfterSeries].Add(s);
				}
				else
				{
					undefined.Add(s);
				}
			}

			var resolved = new List<Series>();

			for (int i = 0; i < underlay.Count; i++)
			{
				_purposes.Add(underlay[i].Purpose);

				// Underlays are added directly rather than through AddToResolved, so their
				// IsAutomaticSeries flag is not set here.
				resolved.Add(underlay[i].Series);
			}

			bool underOverlayAdded = false;

			for (int i = 0; i < _sourceCollection.Count; i++)
			{
				Series a = _sourceCollection[i];

				// Before and after requests are found only through source series, so a request
				// anchored to a series absent from the source is never placed.
				if (before.ContainsKey(a))
				{
					var bs = before[a];

					for (int j = 0; j < bs.Count; j++)
					{
						AddToResolved(resolved, bs[j]);
					}
				}

				// The under-overlay group goes in once, just before the first qualifying source
				// series and after its before-requests. Example: source [A, Tooltip, B] with
				// under-overlay U resolves to [A, U, Tooltip, B].
				if (IsHighestType(a) && !underOverlayAdded)
				{
					underOverlayAdded = true;

					for (int j = 0; j < underOverlay.Count; j++)
					{
						AddToResolved(resolved, underOverlay[j]);
					}
				}

				resolved.Add(_sourceCollection[i]);

				if (after.ContainsKey(a))
				{
					var fs = after[a];

					for (int j = 0; j < fs.Count; j++)
					{
						AddToResolved(resolved, fs[j]);
					}
				}
			}

			for (int i = 0; i < undefined.Count; i++)
			{
				AddToResolved(resolved, undefined[i]);
			}

			// When no source series qualifies, the group falls after the unplaced requests and
			// still below the overlays.
			if (!underOverlayAdded)
			{
				for (int i = 0; i < underOverlay.Count; i++)
				{
					AddToResolved(resolved, underOverlay[i]);
				}
			}

			for (int i = 0; i < overlay.Count; i++)
			{
				AddToResolved(resolved, overlay[i]);
			}

			Sync(resolved, _targetCollection);
		}


		/// <summary>
		/// Marks the series as automatic and records its purpose before adding it.
		/// </summary>
		private void AddToResolved(
			List<Series> resolved, AutomaticSeriesRequest s)
		{
			this._purposes.Add(s.Purpose);

			s.Series.IsAutomaticSeries = true;

			resolved.Add(s.Series);
		}

		/// <summary>
		/// Reorders the target in place, inserting, moving and removing entries, so that series
		/// already in the target are kept rather than cleared and re-added.
		/// </summary>
		private void Sync(List<Series> from, SeriesCollection target)
		{
			var fromSeries = new HashSet<Series>();
			for (int i = 0; i < from.Count; i++)
			{
				fromSeries.Add(from[i]);
			}

			var targetSeries = new HashSet<Series>();
			for (int i = 0; i < target.Count; i++)
			{
				targetSeries.Add(target[i]);
			}

			var toRemove = new List<int>();

			int index = 0;

			// Walks the target with a cursor into `from`. A match advances the cursor; a mismatch
			// inserts the expected series at i, first removing a later copy so it is not
			// duplicated. Example: target [A, C], from [A, B, C]: A matches, B is inserted at 1, C
			// then matches.
			for ( int i = 0; i < target.Count; i ++ )
			{
				if (target[i] == null)
				{
					toRemove.Add(i);
				}
				else if ( index > from.Count - 1 )
				{
					toRemove.Add(i);
				}
				else if (target[i].Equals(from[index]))
				{
					++index;
				}
				else
				{
					if (targetSeries.Contains(from[index]))
					{
						var someIndex = target.IndexOf(from[index]);
						if (someIndex > i)
						{
							target.RemoveAt(someIndex);
						}
					}
					
					target.Insert(i, from[index]);
					++index;
				}
			}

			// Removes from the highest queued index down so that lower queued indexes stay valid.
			for (int i = toRemove.Count - 1; i >= 0; i--)
			{
				if (fromSeries.Contains(target[toRemove[i]]))
				{
					target.RemoveAt(toRemove[i]);
				}
				else
				{
					if (target[toRemove[i]].IsAutomaticSeries)
					{
						OnRemovingAutomaticSeries(target[toRemove[i]]);
					}

					target.RemoveAt(toRemove[i]);
				}
			}

			// Appends any `from` entries the walk did not reach, such as when the target was
			// shorter.
			for (; index < from.Count; index++)
			{
				target.Add(from[index]);
			}	
		}

		private void OnRemovingAutomaticSeries(Series series)
		{
		}

		internal void RemoveRequestsWithPurpose(AutomaticSeriesPurpose purpose)
		{
			// Walks backwards so RemoveAt does not skip entries. Each removal raises
			// CollectionChanged and so triggers its own refresh.
			for (int i = this._automaticSeries.Count - 1; i >= 0; i--)
			{
				if (this._automaticSeries[i].Purpose == purpose)
				{
					this._automaticSeries.RemoveAt(i);
				}
			}
		}


		internal void RemoveSpecificSeries(Series series)
		{
			for (int i = this._automaticSeries.Count - 1; i >= 0; i--)
			{
				if (this._automaticSeries[i].Series == series)
				{
					this._automaticSeries.RemoveAt(i);
				}
			}
		}

        internal void RemoveSeriesWith(string createdBy, AutomaticSeriesPurpose purpose)
        {
            for (int i = this._automaticSeries.Count - 1; i >= 0; i--)
            {
                if (this._automaticSeries[i].Purpose == purpose &&
                    this._automaticSeries[i].Series != null &&
                    this._automaticSeries[i].Series.CreatedBy == createdBy)
                {
                    this._automaticSeries.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The backward walk returns matches in reverse request order.
        /// </summary>
        internal List<Series> GetSeriesWith(string createdBy, AutomaticSeriesPurpose purpose)
        {
            var ret = new List<Series>();

            for (int i = this._automaticSeries.Count - 1; i >= 0; i--)
            {
                if (this._automaticSeries[i].Purpose == purpose &&
                    this._automaticSeries[i].Series != null &&
                    this._automaticSeries[i].Series.CreatedBy == createdBy)
                {
                    ret.Add(this._automaticSeries[i].Series);
                }
            }

            return ret;
        }

		/// <summary>
		/// True only for annotation layers that are tooltip, crosshair or final-value layers.
		/// </summary>
		private bool IsHighestType(Series targetSeries)
		{
			// Target if Final Value is a candidate for
			// under overlyers. All other underlayers are nested
			// below it in layer composition.
			// Only special series (Underlay/Tooltip/FinalValue/Crosshair) can reside under final 
			// value layer.
			if (targetSeries.IsAnnotationLayer)
			{
				if (targetSeries.IsToolTipLayer ||
					targetSeries.IsAnnotationCrosshairLayer ||
					targetSeries.IsAnnotationFinalValue
					)
				{
					return true;
				}
			}

			return false;
		}

		public AutomaticSeriesRequestCollection AutomaticSeries
		{
			get
			{
				return this._automaticSeries;
			}
		}
	}

	internal class AutomaticSeriesRequestCollection : System.Collections.ObjectModel.ObservableCollection<AutomaticSeriesRequest>
	{
	}
}
