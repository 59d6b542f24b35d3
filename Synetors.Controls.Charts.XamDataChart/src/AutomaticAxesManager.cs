/*
 * Keeps a target axis collection equal to the source axes merged with extra axes described by
 * requests, each placed first, last, before or after a source axis, or at the end. Changes to the
 * request list, and the two source handlers, call Refresh. Refresh sorts the requests into those
 * slots, builds the resolved order and edits the target in place to match it. While resolving,
 * companion axes are registered with AxisSynchronizer, whose static map forwards later property
 * changes from a primary axis to its companions. Removing an automatic axis from the target undoes
 * that registration.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Charts
{
	internal class AutomaticAxesManager
	{
		[Weak]
		XamDataChart _targetChart;
		/// <summary>
		/// Refresh only reads _sourceCollection, and Sync only edits _targetCollection, inserting,
		/// moving and removing axes until it matches the resolved order.
		/// </summary>
		AxisCollection _sourceCollection, _targetCollection;
		/// <summary>
		/// Every add or remove on this list raises CollectionChanged, which runs Refresh, so each
		/// single change re-resolves the whole target.
		/// </summary>
		AutomaticAxisRequestCollection _automaticAxes;


		internal void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Refresh();
		}

		internal void OnSourceReset(object sender, System.EventArgs e)
		{
			Refresh();
		}


		/// <summary>
		/// Holds the purposes of the requests placed by the last Refresh. It is rebuilt on each
		/// refresh and read by HasPurpose.
		/// </summary>
		private HashSet<AutomaticAxisPurpose> _purposes = new HashSet<AutomaticAxisPurpose>();

		public AutomaticAxesManager(XamDataChart chart,  AxisCollection sourceCollection, AxisCollection targetCollection)
		{
			_automaticAxes = new AutomaticAxisRequestCollection();
			_automaticAxes.CollectionChanged += new NotifyCollectionChangedEventHandler(OnAutomaticAxesChanged);
			_targetChart = chart;
			_sourceCollection = sourceCollection;
			_targetCollection = targetCollection;
		}


		[Weak]
		void OnAutomaticAxesChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Refresh();
		}

		private bool IsRefreshing
		{
			get;
			set;
		}

		/// <summary>
		/// A call made while a refresh is running, such as one raised by the edits it makes,
		/// returns at once instead of recursing. The finally block clears the flag even if
		/// resolving throws, so later refreshes still run.
		/// </summary>
		public void Refresh()
		{
			if (IsRefreshing)
				return;

			IsRefreshing = true;

			try
			{
				RefreshInternal();
			}
			finally
			{
				IsRefreshing = false;
			}
		}

		/// <summary>
		/// For an axis tied to a primary axis, copies the request's opposite and synchronized flags
		/// onto the primary, copies the primary's label settings onto the axis and registers the
		/// pair for forwarding. SyncProperties ignores a pair that is already registered, so
		/// repeating this on each refresh adds no subscription.
		/// </summary>
		private void AddToResolved(List<Axis> resolved, AutomaticAxisRequest s)
		{
			_purposes.Add(s.Purpose);
			if (s.Axis.PrimaryAxis != null)
			{
				s.Axis.PrimaryAxis.CompanionAxisLabelOpposite = s.IsOppositeAxis;
				s.Axis.PrimaryAxis.CompanionAxisSyncronizedWithPrimaryAxis = s.IsSyncronizedAxis;

				s.Axis.PrimaryAxis.CloneAxisLabelSettings(s.Axis);

				AxisSynchronizer.SyncProperties(s.Axis.PrimaryAxis, s.Axis);
			}

			resolved.Add(s.Axis);
		}

		/// <summary>
		/// Each request lands in one slot, tested in the order first, last, before, after, none, so
		/// a request with both IsFirstAxis and BeforeAxis set goes first. The result is the first
		/// requests, then for each source axis its before requests, the axis and its after
		/// requests, then the unplaced requests, then the last requests. Example: source [X, Y]
		/// with R1 before Y and R2 last gives [X, R1, Y, R2].
		/// </summary>
		void RefreshInternal()
		{
			List<AutomaticAxisRequest> first = new List<AutomaticAxisRequest>();
			List<AutomaticAxisRequest> last = new List<AutomaticAxisRequest>();
			List<AutomaticAxisRequest> none = new List<AutomaticAxisRequest>();

			// Keyed by the anchor axis. Requests whose anchor is not in the source collection are
			// never looked up again, so they are left out of the target.
			Dictionary<Axis, List<AutomaticAxisRequest>> beforeRequests
				= new Dictionary<Axis, List<AutomaticAxisRequest>>();

			
		
			Dictionary<Axis, List<AutomaticAxisRequest>> afterRequests
				= new Dictionary<Axis, List<AutomaticAxisRequest>>();

			// clear the set of purposes
			this._purposes.Clear();

			for (int i = 0; i < _automaticAxes.Count; i++)
			{
				AutomaticAxisRequest automaticAxis = _automaticAxes[i];

				// requested to be first
				if (automaticAxis.IsFirstAxis)
				{
					first.Add(automaticAxis);
					continue;
				}

				// requested to be last
				if (automaticAxis.IsLastAxis)
				{
					last.Add(automaticAxis);
					continue;
				}

				// beforeAxis will go right before an existing axis
				if (automaticAxis.BeforeAxis != null)
				{
					if (!beforeRequests.ContainsKey(automaticAxis.BeforeAxis))
					{
						beforeRequests.Add(automaticAxis.BeforeAxis,
							new List<AutomaticAxisRequest>());
					}
					beforeRequests[automaticAxis.BeforeAxis].Add(automaticAxis);

					continue;
				}

				// afterAxis will go right after an existing axis
				if (automaticAxis.AfterAxis != null)
				{
					if (!afterRequests.ContainsKey(automaticAxis.AfterAxis))
					{
						afterRequests.Add(automaticAxis.AfterAxis,
							new List<AutomaticAxisRequest>());
					}

					afterRequests[automaticAxis.AfterAxis].Add(automaticAxis);
					continue;
				}

				// otherwise we have no hint where to put the axis so just put it at the end
				none.Add(automaticAxis);
			}

			List<Axis> resolved = new List<Axis>();

			// put the first axes at the beginning of the list
			for (int i = 0; i < first.Count; i++)
			{
				this._purposes.Add(first[i].Purpose);
				AddToResolved(resolved, first[i]);
			}

			// for each of the source collection's axes, see if there are any before, source or after axes
			for (int i = 0; i < _sourceCollection.Count; i++)
			{
				
				Axis axis = _sourceCollection[i];

				// add any before request axes
				if (beforeRequests.ContainsKey(axis))
				{
					List<AutomaticAxisRequest> requests = beforeRequests[axis];

					for (int j = 0; j < requests.Count; j++)
					{
						AddToResolved(resolved, requests[j]);
					}
				}

				resolved.Add(axis);

				// add any after request axes
				if (afterRequests.ContainsKey(axis))
				{
					List<AutomaticAxisRequest> requests = afterRequests[axis];

					for (int j = 0; j < requests.Count; j++)
					{
						AddToResolved(resolved, requests[j]);
					}
				}
			}


			// stick the unsorted axes at the end
			// the last axes go at the very end
			for (int i = 0; i < none.Count; i++)
			{
				AddToResolved(resolved, none[i]);
			}

			for (int i = 0; i < last.Count; i++)
			{
				AddToResolved(resolved, last[i]);
			}

			this.Sync(resolved, this._targetCollection);
		}

		/// <summary>
		/// Edits target until its order matches from, using inserts and removals rather than
		/// clearing it. A cursor cnt walks from while i walks target: a match advances cnt, and a
		/// mismatch inserts from[cnt] at i, first deleting a later copy of it so the axis moves
		/// instead of appearing twice. Example: for target [A, C, B] and from [A, B, C], at i=1 B
		/// is removed from index 2 and inserted at 1, giving [A, B, C], and C then matches at i=2.
		/// </summary>
		void Sync(List<Axis> from, AxisCollection target)
		{
			// first remove any axes from the target that aren't in the source

			HashSet<Axis> fromSet = new HashSet<Axis>();
			for (int i = 0; i < from.Count; i++)
			{
				fromSet.Add(from[i]);
			}

			HashSet<Axis> toSet = new HashSet <Axis>();
			for (int i = 0; i < target.Count; i++)
			{
				toSet.Add(target[i]);
			}


			// Null entries and entries past the end of from are only marked here and deleted after
			// the scan.
			List<int> remove = new List<int>();

			int cnt = 0;
			// target.Count is re-read on each pass because inserts change it. After an insert at
			// i, the displaced entry moves to i + 1 and is compared with the next from item.
			for (int i = 0; i < target.Count; i++)
			{
				// first, check for null, this is bad and should be removed
				if (target[i] == null)
				{
					remove.Add(i);
					continue;
				}
				// if we are at the end of the source, remove
				if (cnt > from.Count - 1)
				{
					remove.Add(i);
					continue;
				}

				if (target[i].Equals(from[cnt]))
				{
					// we are equal, so skip to the next one
					cnt++;
					continue;
				}
				else
				{
					// the item isn't the same, if we are trying to add it again, just remove this instance
					if (toSet.Contains(from[cnt]))
					{
						int idx = target.IndexOf(from[cnt]);
						if (idx > i)
						{
							target.RemoveAt(idx);
						}
						
					}


					// we are different, so insert it, and then go to the next one
					target.Insert(i, from[cnt]);
					cnt++;
				}

			}

			// remove backwards
			for (int i = remove.Count - 1; i >= 0; i--)
			{
				if (fromSet.Contains(target[remove[i]]))
				{
					target.RemoveAt(remove[i]);
				}
				else
				{
					if (target[remove[i]].IsAutomaticAxis)
					{
						OnRemovingAutomaticAxis(target[remove[i]]);
						
					}
					target.RemoveAt(remove[i]);	
				}
			}

			// add any new values to be sure
			for (; cnt < from.Count; cnt++)
			{
				
				target.Add(from[cnt]);
			}
		}

		/// <summary>
		/// Stops forwarding the primary axis's property changes to this axis and clears the link,
		/// so AddToResolved no longer treats this axis as a companion.
		/// </summary>
		void OnRemovingAutomaticAxis(Axis axis)
		{
			if (axis.PrimaryAxis != null)
			{
				AxisSynchronizer.DesyncProperties(axis.PrimaryAxis, axis);
				axis.PrimaryAxis = null;
			}
		}

		internal bool HasPurpose(AutomaticAxisPurpose purpose)
		{
			return _purposes.Contains(purpose);
		}

		/// <summary>
		/// Target is compared with string equality. Walking backwards keeps RemoveAt from skipping
		/// the element that follows each removed one, and every removal runs a full Refresh.
		/// </summary>
		public void RemoveAxisWithTarget(string primaryTarget)
		{
			for (int i = this._automaticAxes.Count - 1; i >= 0; i--)
			{
				if (this._automaticAxes[i].Target == primaryTarget)
				{
					this._automaticAxes.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Matches requests by the primary axis's UniqueID, not by reference. A null argument does
		/// nothing.
		/// </summary>
		public void RemoveCompanionAxisFor(Axis primaryAxis)
		{
			if (primaryAxis == null)
			{
				return;
			}


			for (int i = this._automaticAxes.Count - 1; i >= 0; i--)
			{
				if (this._automaticAxes[i].PrirmaryAxis != null && 
					this._automaticAxes[i].PrirmaryAxis.UniqueID == primaryAxis.UniqueID)
				{
					this._automaticAxes.RemoveAt(i);
				}
			}
		}

		public void RemoveAxisWithPurpose(AutomaticAxisPurpose purpose)
		{
			for (int i = this._automaticAxes.Count - 1; i >= 0; i--)
			{
				if (this._automaticAxes[i].Purpose == purpose)
				{
					this._automaticAxes.RemoveAt(i);
				}
			}
		}

		public void RemoveAutomaticAxes()
		{

			for (int i = this._automaticAxes.Count - 1; i >= 0; i--)
			{
				this._automaticAxes.RemoveAt(i);
			}
		}

		public void RemoveCompanionAxes()
		{
			RemoveAxisWithPurpose(AutomaticAxisPurpose.CompanionAxis);
		}
		/// <summary>
		/// Returns the existing companion if a request already links one to this primary axis.
		/// Otherwise the clone is linked to its primary before the request is added, because adding
		/// the request runs Refresh at once and AddToResolved needs PrimaryAxis to register
		/// forwarding. The request carries no placement hint, so the companion lands after the
		/// source axes.
		/// </summary>
		public Axis AddCompanionAxisFor(Axis primaryAxis)
		{
			if (primaryAxis == null)
			{
				return null;
			}

			Axis companionAxis = FindCompanionAxisFor(primaryAxis);
			if (companionAxis != null)
			{
				// we already have one, so just return it
				return companionAxis;
			}

			//not found. creating a companion axis as a clone of the primary axis.
			Axis axisToClone = primaryAxis.CloneAxis();
			axisToClone.PrimaryAxis = primaryAxis;
			axisToClone.IsCompanionAxis = true;
			// request one
			AutomaticAxisRequest request = new AutomaticAxisRequest()
			{
				PrirmaryAxis = primaryAxis,
				Axis = axisToClone,
				Purpose = AutomaticAxisPurpose.CompanionAxis,
				IsOppositeAxis = true,
				IsSyncronizedAxis = true
			};

			AddAxisWithRequest(request);

			return axisToClone;
		}

		public void AddAxisWithRequest(AutomaticAxisRequest customRequest)
		{
			this._automaticAxes.Add(customRequest);
		}
		/// <summary>
		/// Copies one named property from primaryAxis onto each companion requested for it.
		/// primaryAxis is dereferenced without a null check.
		/// </summary>
		internal void UpdateCompanionAxisProperty(Axis primaryAxis, string propertyName)
		{
			for (int i = this._automaticAxes.Count - 1; i >= 0; i--)
			{
				if (this._automaticAxes[i].PrirmaryAxis != null && 
					this._automaticAxes[i].PrirmaryAxis.UniqueID == primaryAxis.UniqueID)
				{
					Axis companionAxis = this._automaticAxes[i].Axis;

					primaryAxis.CloneAxisProperty(companionAxis, propertyName);
				}
			}
		}

		/// <summary>
		/// Scans from the newest request, so when several requests match, the most recently added
		/// companion is returned. Returns null when none matches.
		/// </summary>
		internal Axis FindCompanionAxisFor(Axis primaryAxis)
		{
			for (int i = this._automaticAxes.Count - 1; i >= 0; i--)
			{
				if (this._automaticAxes[i].PrirmaryAxis != null &&
					this._automaticAxes[i].PrirmaryAxis.UniqueID == primaryAxis.UniqueID)
				{
					return this._automaticAxes[i].Axis;
				}
			}

			return null;
		}

		internal bool HasCompanionAxisFor(Axis primaryAxis)
		{
			return FindCompanionAxisFor(primaryAxis) != null;
		}
	}

	/// <summary>
	/// Describes one extra axis and where it goes, and Refresh reads the placement hints in the
	/// order IsFirstAxis, IsLastAxis, BeforeAxis, AfterAxis. The defaults make a new request a
	/// companion with the opposite and synchronized flags set.
	/// </summary>
	internal class AutomaticAxisRequest
	{
		public AutomaticAxisRequest()
		{
			IsOppositeAxis = true;
			IsSyncronizedAxis = true;
			Purpose = AutomaticAxisPurpose.CompanionAxis;

		}

		public AutomaticAxisPurpose Purpose { get; set; }

		public Axis PrirmaryAxis { get; set; }

		public string Target { get; set; }

		public Axis Axis { get; set; }

		public Axis AfterAxis { get; set; }

		public Axis BeforeAxis { get; set; }

		public bool IsLastAxis { get; set; }

		public bool IsFirstAxis { get; set; }

		public bool IsOppositeAxis { get; set; }

		public bool IsSyncronizedAxis { get; set; }
	}

	internal class AutomaticAxisRequestCollection: ObservableCollection<AutomaticAxisRequest>
	{

	}

	/// <summary>
	/// Forwards property changes from a source axis to its registered target axes. The static map
	/// is keyed by the source's UniqueID and is shared by every manager in the process. A source
	/// subscribes to PropertyUpdated when its first target is added and unsubscribes when its last
	/// target is removed.
	/// </summary>
	internal static class AxisSynchronizer
	{
		internal static void SyncProperties(Axis sourceAxis, Axis targetAxis)
		{
			if (sourceAxis == null)
			{
				return;
			}
			if (targetAxis == null)
			{
				return;
			}


			if (!SynchronizedAxis.ContainsKey(sourceAxis.UniqueID))
			{
				AxisSyncInfo axisSyncInfo = new AxisSyncInfo();
				axisSyncInfo.SourceAxis = sourceAxis;
				SynchronizedAxis.Add(sourceAxis.UniqueID, axisSyncInfo);
			}

			if (!SynchronizedAxis[sourceAxis.UniqueID].TargetAxes.ContainsKey(targetAxis.UniqueID))
			{
				SynchronizedAxis[sourceAxis.UniqueID].TargetAxes.Add(targetAxis.UniqueID, targetAxis);
			}
			else
			{
				return;
			}

			if (SynchronizedAxis[sourceAxis.UniqueID].TargetAxes.Count == 1)
			{
				sourceAxis.PropertyUpdated += new PropertyUpdatedEventHandler(OnAxisPropertyUpdated);
			}
		}

		internal static void DesyncProperties(Axis sourceAxis, Axis targetAxis)
		{
			if (sourceAxis == null)
			{
				return;
			}
			if (targetAxis == null)
			{
				return;
			}

			// The source's entry stays in the map with an empty target set. A later SyncProperties
			// finds that entry and, on reaching one target again, subscribes anew.
			if (SynchronizedAxis.ContainsKey(sourceAxis.UniqueID))
			{
				if (SynchronizedAxis[sourceAxis.UniqueID].TargetAxes.ContainsKey(targetAxis.UniqueID))
					SynchronizedAxis[sourceAxis.UniqueID].TargetAxes.Remove(targetAxis.UniqueID);

				if (SynchronizedAxis[sourceAxis.UniqueID].TargetAxes.Count == 0)
				{
					sourceAxis.PropertyUpdated -= new PropertyUpdatedEventHandler(OnAxisPropertyUpdated);
				}


			}
		}

		/// <summary>
		/// Does nothing while the source axis has CompanionAxisSyncronizedWithPrimaryAxis off, a
		/// flag that AddToResolved takes from the request's IsSyncronizedAxis. Otherwise the
		/// property named by e.PropertyName is copied to every registered target.
		/// </summary>
		[Weak]
		static void OnAxisPropertyUpdated(object sender, PropertyUpdatedEventArgs e)
		{
			Axis sourceAxis = (Axis)sender;

			if (sourceAxis.CompanionAxisSyncronizedWithPrimaryAxis == false)
				return;

			foreach (string key in SynchronizedAxis.Keys)
			{
				if (key == sourceAxis.UniqueID)
				{
					AxisSyncInfo axisSyncInfo = SynchronizedAxis[key];

					foreach (string targetKey in axisSyncInfo.TargetAxes.Keys)
					{
						Axis targetAxis = axisSyncInfo.TargetAxes[targetKey];

						axisSyncInfo.SourceAxis.CloneAxisProperty(targetAxis, e.PropertyName);
					}
				}
			}
		}

		/// <summary>
		/// Uses the same lookup as OnAxisPropertyUpdated, but copies a label property and does not
		/// check the synchronized flag.
		/// </summary>
		[Weak]
		static void OnLabelSettingUpdated(object sender, PropertyUpdatedEventArgs e)
		{
			Axis sourceAxis = (Axis)sender;

			foreach (string key in SynchronizedAxis.Keys)
			{
				if (key == sourceAxis.UniqueID)
				{
					AxisSyncInfo axisSyncInfo = SynchronizedAxis[key];

					foreach (string targetKey in axisSyncInfo.TargetAxes.Keys)
					{
						Axis targetAxis = axisSyncInfo.TargetAxes[targetKey];

						axisSyncInfo.SourceAxis.CloneAxisLabelProperty(targetAxis, e.PropertyName);
					}
				}
			}
		}



		static Dictionary<string, AxisSyncInfo> SynchronizedAxis = new Dictionary<string, AxisSyncInfo>();

	}

	internal class AxisSyncInfo
	{
		public Axis SourceAxis { get; set; }

		public AxisSyncLookup TargetAxes { get; set; }

		public AxisSyncInfo()
		{
			TargetAxes = new AxisSyncLookup();
		}
	}

	internal class AxisSyncLookup : Dictionary<string, Axis>
	{

	}
}
