using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Synetors.Collections
{
	/// <summary>
	/// An observable collection whose notifications can be held back during a batch of changes
	/// (BeginUpdate/EndUpdate); the batch ends with one reset.
	/// </summary>
	public class ObservableCollectionExtended<T> : ObservableCollection<T>
	{
		private int _updateCount;

		public void BeginUpdate()
		{
			_updateCount++;
		}

		public void EndUpdate()
		{
			if (_updateCount == 0 || --_updateCount > 0)
				return;

			base.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			base.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public void AddRange(IEnumerable<T> items)
		{
			this.BeginUpdate();
			try
			{
				foreach (T item in items)
					this.Add(item);
			}
			finally
			{
				this.EndUpdate();
			}
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (_updateCount == 0)
				base.OnCollectionChanged(e);
		}

		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (_updateCount == 0)
				base.OnPropertyChanged(e);
		}
	}
}
