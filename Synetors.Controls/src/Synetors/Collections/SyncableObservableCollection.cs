using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Synetors.Collections
{
	/// <summary>
	/// An observable collection that can mirror another one. SyncTarget is a two-way link: the
	/// target is refilled from this collection when linked, and later changes on either side are
	/// copied to the other. One-way targets only receive this collection's changes. Items are
	/// converted with CreateTo (to the target's type) and CreateFrom (back).
	/// </summary>
	public class SyncableObservableCollection<T, TSync> : IEnumerable<T>, INotifyCollectionChanged
	{
		private readonly ObservableCollection<T> _inner = new ObservableCollection<T>();
		private SyncableObservableCollection<TSync> _syncTarget;
		private readonly List<SyncableObservableCollection<TSync>> _oneWayTargets = new List<SyncableObservableCollection<TSync>>();
		// Set while this collection writes into its sync target, so the echo is not copied back.
		private bool _pushingToTarget;
		// Set while this collection takes a change from its sync target, so it is not sent back.
		private bool _pullingFromTarget;

		public SyncableObservableCollection()
		{
			_inner.CollectionChanged += Inner_CollectionChanged;
		}

		public Func<T, TSync, bool> Compare { get; set; }

		public Func<TSync, T> CreateFrom { get; set; }

		public Func<T, TSync> CreateTo { get; set; }

		/// <summary>
		/// The live items. Changes made through it raise CollectionChanged and are synchronized.
		/// </summary>
		public IList<T> All
		{
			get
			{
				return _inner;
			}
		}

		public int Count
		{
			get
			{
				return _inner.Count;
			}
		}

		public T this[int index]
		{
			get { return _inner[index]; }
			set { _inner[index] = value; }
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		public void AddListener(NotifyCollectionChangedEventHandler listener)
		{
			this.CollectionChanged += listener;
		}

		public void RemoveListener(NotifyCollectionChangedEventHandler listener)
		{
			this.CollectionChanged -= listener;
		}

		public void Add(T item)
		{
			_inner.Add(item);
		}

		public void Insert(int index, T item)
		{
			_inner.Insert(index, item);
		}

		public bool Remove(T item)
		{
			return _inner.Remove(item);
		}

		public void RemoveAt(int index)
		{
			_inner.RemoveAt(index);
		}

		public void Clear()
		{
			_inner.Clear();
		}

		public int IndexOf(T item)
		{
			return _inner.IndexOf(item);
		}

		public bool Contains(T item)
		{
			return _inner.Contains(item);
		}

		public SyncableObservableCollection<TSync> SyncTarget
		{
			get
			{
				return _syncTarget;
			}
			set
			{
				if (ReferenceEquals(_syncTarget, value))
				{
					return;
				}
				if (_syncTarget != null)
				{
					_syncTarget.CollectionChanged -= SyncTarget_CollectionChanged;
				}
				_syncTarget = value;
				if (_syncTarget != null)
				{
					Refill(_syncTarget);
					_syncTarget.CollectionChanged += SyncTarget_CollectionChanged;
				}
			}
		}

		public void AddOneWayTarget(SyncableObservableCollection<TSync> target)
		{
			_oneWayTargets.Add(target);
			Refill(target);
		}

		public void RemoveOneWayTarget(SyncableObservableCollection<TSync> target)
		{
			_oneWayTargets.Remove(target);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _inner.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _inner.GetEnumerator();
		}

		private void Refill(SyncableObservableCollection<TSync> target)
		{
			bool wasPushing = _pushingToTarget;
			_pushingToTarget = true;
			try
			{
				target.Clear();
				foreach (T item in _inner)
				{
					target.Add(CreateTo(item));
				}
			}
			finally
			{
				_pushingToTarget = wasPushing;
			}
		}

		private void Inner_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (CollectionChanged != null)
			{
				CollectionChanged(this, e);
			}
			bool wasPushing = _pushingToTarget;
			_pushingToTarget = true;
			try
			{
				if (_syncTarget != null && !_pullingFromTarget)
				{
					Apply(e, _syncTarget.All, CreateTo, (to, from) => Compare(from, to), () => Refill(_syncTarget));
				}
				for (int i = 0; i < _oneWayTargets.Count; i++)
				{
					SyncableObservableCollection<TSync> target = _oneWayTargets[i];
					Apply(e, target.All, CreateTo, (to, from) => Compare(from, to), () => Refill(target));
				}
			}
			finally
			{
				_pushingToTarget = wasPushing;
			}
		}

		private void SyncTarget_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (_pushingToTarget)
			{
				return;
			}
			_pullingFromTarget = true;
			try
			{
				Apply(e, _inner, CreateFrom, Compare, () =>
				{
					_inner.Clear();
					foreach (TSync item in _syncTarget)
					{
						_inner.Add(CreateFrom(item));
					}
				});
			}
			finally
			{
				_pullingFromTarget = false;
			}
		}

		/// <summary>
		/// Copies one change onto a mirror list. Positions are kept in step, so an added or
		/// removed item lands at the same index; a removal whose index is unknown is found with
		/// Compare. A reset (or an unknown index) rebuilds the mirror.
		/// </summary>
		private static void Apply<TFrom, TTo>(NotifyCollectionChangedEventArgs e, IList<TTo> to, Func<TFrom, TTo> convert, Func<TTo, TFrom, bool> matches, Action rebuild)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					if (e.NewStartingIndex < 0 || e.NewStartingIndex > to.Count)
					{
						rebuild();
						return;
					}
					for (int i = 0; i < e.NewItems.Count; i++)
					{
						to.Insert(e.NewStartingIndex + i, convert((TFrom)e.NewItems[i]));
					}
					return;
				case NotifyCollectionChangedAction.Remove:
					for (int i = 0; i < e.OldItems.Count; i++)
					{
						TFrom removed = (TFrom)e.OldItems[i];
						int index = e.OldStartingIndex;
						if (index < 0 || index >= to.Count || !matches(to[index], removed))
						{
							index = -1;
							for (int j = 0; j < to.Count; j++)
							{
								if (matches(to[j], removed))
								{
									index = j;
									break;
								}
							}
						}
						if (index >= 0)
						{
							to.RemoveAt(index);
						}
					}
					return;
				case NotifyCollectionChangedAction.Replace:
					if (e.NewStartingIndex >= 0 && e.NewStartingIndex < to.Count)
					{
						to[e.NewStartingIndex] = convert((TFrom)e.NewItems[0]);
						return;
					}
					rebuild();
					return;
				default:
					rebuild();
					return;
			}
		}
	}

	/// <summary>
	/// A syncable collection whose mirrors hold the same item type; items are shared as they are.
	/// </summary>
	public class SyncableObservableCollection<T> : SyncableObservableCollection<T, T>
	{
		public SyncableObservableCollection()
		{
			this.Compare = (left, right) => Equals(left, right);
			this.CreateFrom = item => item;
			this.CreateTo = item => item;
		}
	}
}
