using System;
using System.Text;
using System.ComponentModel;
using System.Collections.Specialized;

namespace Synetors.Olap
{
	/// <summary>
	/// Class for holding view model items in Rows, Columns, Measures and Filters.
	/// </summary>
	public class AreaItemsCollection : SwapCollection<IAreaItemViewModel>
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="uniqueGroup">Unique group which contain current collection.</param>
		public AreaItemsCollection(UniqueItemsCollectionsGroup<AreaItemsCollection> uniqueGroup)
		{
			// The IsEditable setter raises PropertyChanged, but nothing can be subscribed yet
			// inside the constructor.
			IsEditable = true;
			UniqueGroup = uniqueGroup;
		}

		#endregion

		#region InitialValue



		/// <summary>
		/// Population values before user changes.
		/// </summary>
		public string InitialValue { get; set; }

		#endregion

		#region UniqueGroup
		private UniqueItemsCollectionsGroup<AreaItemsCollection> _uniqueGroup;

		/// <summary>
		/// UniqueItemsCollectionsGroup which contain current collection.
		/// </summary>
		public UniqueItemsCollectionsGroup<AreaItemsCollection> UniqueGroup
		{
			get
			{
				return _uniqueGroup;
			}
			set
			{
				_uniqueGroup = value;
				// Every assignment appends this collection to the group, so setting the same group
				// twice registers it twice and the old group keeps it.
				this.UniqueGroup.Collections.Add(this);
			}
		}
		#endregion //UniqueGroup

		#region IsReadOnly

		private bool _isEditable;

		/// <summary>
		/// Gets or sets whether the collection is editable.
		/// </summary>
		public bool IsEditable
		{
			get { return _isEditable; }
			set
			{
				if (_isEditable != value)
				{
					_isEditable = value;
					PropertyChangedEventArgs args = new PropertyChangedEventArgs("IsEditable");
					OnPropertyChanged(args);
				}
			}
		}




		/// <summary>
		///  Provides items adding.
		/// </summary>
		/// <param name="index">Position index where need to insert.</param>
		/// <param name="item">Item to insert.</param>
		protected override void InsertItem(int index, IAreaItemViewModel item)
		{
			base.InsertItem(index, item);
		}

		/// <summary>
		/// Provides items deleting.
		/// </summary>
		/// <param name="index">Position index where need to delete.</param>
		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
		}

		/// <summary>
		/// Occurs when CollectionChanging event has been invoked
		/// </summary>
		protected override void OnCollectionChanging(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// The base raises the event first so a listener's cancel is honoured before the
			// duplicate check runs.
			base.OnCollectionChanging(e);

			// Duplicate checking is skipped when the add was cancelled or when messages were
			// suppressed.
			if (!this.CancelCollectionChanging)
			{
				if (e.Action == NotifyCollectionChangedAction.Add)
				{
					foreach (object newItem in e.NewItems)
					{
						// Only comparable items are checked; other items may be added as
						// duplicates.
						if (newItem is IComparable)
						{
							// Scans every collection in the unique group, including this one, so
							// an item may appear in only one area of the group.
							foreach (AreaItemsCollection oc in this.UniqueGroup.Collections)
							{
								foreach (IAreaItemViewModel areaItem in oc)
								{
									IComparable comparableItem = areaItem as IComparable;

									if (comparableItem != null
										&& comparableItem.CompareTo(newItem) == 0)
									{
										// Throwing here aborts the insert before base.InsertItem
										// is reached, but SuppressMessages and the cancel flag are
										// not reset by InsertItemInternal.
										throw new ArgumentException(OlapResources.GetString("ItemAlreadyAdded")); //Item already added.
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion //IsReadOnly

	}
}
