using System;
using System.Collections.Generic;

namespace Synetors.Collections
{
	/// <summary>
	/// A dictionary whose keys and/or values are held weakly. An entry whose key or value has been
	/// collected no longer counts as present; Compact removes such entries.
	/// </summary>
	internal class WeakDictionary<TKey, TValue>
	{
		private readonly bool _weakKeys;
		private readonly bool _weakValues;
		private readonly Dictionary<object, object> _table;

		internal WeakDictionary(bool weakKeys, bool weakValues)
		{
			_weakKeys = weakKeys;
			_weakValues = weakValues;
			_table = weakKeys ? new Dictionary<object, object>(new WeakKeyComparer()) : new Dictionary<object, object>();
		}

		public int Count
		{
			get { return _table.Count; }
		}

		public void Add(TKey key, TValue value)
		{
			_table.Add(this.WrapKey(key), _weakValues ? (object)new WeakReference(value) : value);
		}

		public bool ContainsKey(TKey key)
		{
			TValue value;
			return this.TryGetValue(key, out value);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			value = default(TValue);

			object stored;
			if (!_table.TryGetValue(key, out stored))
				return false;

			return this.TryUnwrapValue(stored, out value);
		}

		/// <summary>
		/// Removes the entries whose key or value has been collected. With forceCollection the
		/// garbage collector runs first.
		/// </summary>
		public void Compact(bool forceCollection)
		{
			if (forceCollection)
				GC.Collect();

			List<object> dead = new List<object>();
			foreach (KeyValuePair<object, object> entry in _table)
			{
				TValue value;
				WeakKey weakKey = entry.Key as WeakKey;
				if ((weakKey != null && !weakKey.IsAlive) || !this.TryUnwrapValue(entry.Value, out value))
					dead.Add(entry.Key);
			}

			foreach (object key in dead)
				_table.Remove(key);
		}

		private object WrapKey(TKey key)
		{
			return _weakKeys ? (object)new WeakKey(key) : key;
		}

		private bool TryUnwrapValue(object stored, out TValue value)
		{
			if (!_weakValues)
			{
				value = (TValue)stored;
				return true;
			}

			object target = ((WeakReference)stored).Target;
			value = target is TValue ? (TValue)target : default(TValue);
			return target != null;
		}

		private class WeakKey : WeakReference
		{
			internal readonly int HashCode;

			internal WeakKey(object key) : base(key)
			{
				this.HashCode = key.GetHashCode();
			}
		}

		/// <summary>
		/// Compares a stored weak key with another weak key or with a plain key looked up.
		/// </summary>
		private class WeakKeyComparer : IEqualityComparer<object>
		{
			bool IEqualityComparer<object>.Equals(object x, object y)
			{
				if (ReferenceEquals(x, y))
					return true;

				object a = x is WeakKey ? ((WeakKey)x).Target : x;
				object b = y is WeakKey ? ((WeakKey)y).Target : y;
				return a != null && object.Equals(a, b);
			}

			int IEqualityComparer<object>.GetHashCode(object obj)
			{
				WeakKey weakKey = obj as WeakKey;
				return weakKey != null ? weakKey.HashCode : obj.GetHashCode();
			}
		}
	}
}
