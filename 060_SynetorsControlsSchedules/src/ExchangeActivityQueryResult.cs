/*
 * Holds the activities found by one activity query in an observable collection, keeping each
 * activity at most once and removing them singly, by index, or by their shared root activity. A
 * flag set at construction marks the result as coming from a reminders query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Collections;

namespace Synetors.Controls.Schedules
{
	internal class ExchangeActivityQueryResult : ActivityQueryResult
	{
		#region Member Variables

		private ObservableCollectionExtended<ActivityBase> _activitiesInternal;
		private bool _isRemindersQueryResult;

		#endregion //Member Variables

		#region Constructor

		public ExchangeActivityQueryResult(ActivityQuery query, bool isRemindersQueryResult = false)
			: base(query)
		{
			_activitiesInternal = new ObservableCollectionExtended<ActivityBase>(false, true);
			_isRemindersQueryResult = isRemindersQueryResult;
		}

		#endregion //Constructor

		#region Properties

		public ObservableCollectionExtended<ActivityBase> ActivitiesInternal
		{
			get
			{
				return _activitiesInternal;
			}
		}

		public bool IsRemindersQueryResult
		{
			get
			{
				return _isRemindersQueryResult;
			}
		}

		#endregion // Properties

		#region Methods

		#region AddActivity

		public void AddActivity(ActivityBase activity)
		{
			// Skipping activities already present keeps each one listed once, so AddActivities can
			// take overlapping sets.
			if (this._activitiesInternal.Contains(activity) == true)
				return;

			this._activitiesInternal.Add(activity);
		}

		#endregion //AddActivity
		#region AddActivities

		public void AddActivities(IEnumerable<ActivityBase> activities)
		{
			foreach (ActivityBase activity in activities)
			{
				this.AddActivity(activity);
			}
		}

		#endregion //AddActivities
		#region RemoveActivity

		public void RemoveActivity(ActivityBase activity)
		{
			this._activitiesInternal.Remove(activity);
		}

		#endregion //RemoveActivity

		#region RemoveActivityAt

		internal void RemoveActivityAt(int index)
		{
			this._activitiesInternal.RemoveAt(index);
		} 

		#endregion //RemoveActivityAt

		#region RemoveAllOccurrences

		internal void RemoveAllOccurrences(ActivityBase rootActivity)
		{
			// Walks backward so removing index i leaves the lower, unvisited indices unchanged;
			// with matches at 1 and 2, removing 2 first keeps 1 in place.
			for (int i = this._activitiesInternal.Count - 1; i >= 0; i--)
			{
				// Every item whose RootActivity equals the given root by == is removed, not only
				// the root itself.
				if (this._activitiesInternal[i].RootActivity == rootActivity)
					this.RemoveActivityAt(i);
			}
		} 

		#endregion //RemoveAllOccurrences

		#endregion // Methods
	}
}
