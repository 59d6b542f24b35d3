using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;

namespace Synetors.Olap
{
	/// <summary>
	/// This class is used in the collection of SwapItems.
	/// </summary>
	/// <remarks>
	/// This class is enhancment for standard IList collection.
	/// It has some notification with addition possibility
	/// to suppress this notifications. All the opreations
	/// with collection (delete, add, wrap and other operations)
	/// should be invoked through OnPropertyChanged, OnCollectionChanged
	/// and OnCollectionChanging methods.
	/// The OnCollectionChanging method should check the 
	/// CancelCollectionChanging property. If this property is true 
	/// then the sender: 
	/// 1. should release it
	/// 2. should cancel this operation
	/// 3. should sent no event to property or collection changed
	/// 
	/// This used for custom logic. The CollectionChanging event could be
	/// cancelled in UI layer.
	/// </remarks>
	/// <typeparam name="T">Type of object controlled by this collection</typeparam>
	public class SwapCollection<T> : System.Collections.ObjectModel.Collection<T>, 
		System.Collections.Specialized.INotifyCollectionChanged, 
		INotifyPropertyChanged
	{
		#region Ctor

		/// <summary>
		/// Ctor. Creates instanse of SwapCollection class.
		/// </summary>
		public SwapCollection()
		{
			
		}

		/// <summary>
		/// Ctor. Creates instanse of SwapCollection class.
		/// </summary>
		/// <param name="collection">Generic collection of items.</param>
		public SwapCollection(IEnumerable<T> collection)
		{
			// A null source is rejected before anything is added, so the collection is never left
			// half-filled by this constructor.
			if (collection == null)
				throw new System.ArgumentNullException("collection");

			// Goes through the notifying insert path, but no handlers can be attached yet during
			// construction, so no events reach anyone.
			AddRange(collection);
		}
		#endregion //Ctor
		/// <summary>
		/// True only while a PropertyChanged or CollectionChanged handler runs; CheckReentrancy
		/// uses it to refuse edits made from inside those handlers.
		/// </summary>
		private bool _busy;
		#region Events

		#region Property Changed

		private PropertyChangedEventHandler _propertyChangedEventHandler;
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				_propertyChangedEventHandler += value;
			}
			remove
			{
				_propertyChangedEventHandler -= value;
			}
		}

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="PropertyChangedEventArgs"/> that contains the event data.</param>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			var handler = _propertyChangedEventHandler;
			
			if (handler != null)
			{
				// Marks the collection busy so a handler that tries to modify it gets an
				// InvalidOperationException instead of nesting a change inside the notification.
				_busy = true;
				try
				{
					handler(this, e);
				}
				finally
				{
					// Cleared in finally so a throwing handler does not leave the collection
					// permanently locked.
					_busy = false;
				}
			}
		}
		#endregion //Property Changed 

		#region Collection Changed

		private NotifyCollectionChangedEventHandler _collectionChangedEventHandler;
		/// <summary>
		/// Occurs when the collection changes or items are added/removed.
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged
		{
			add
			{
				_collectionChangedEventHandler += value;
			}
			remove
			{
				_collectionChangedEventHandler -= value;
			}
		}

		/// <summary>
		/// Raises the <see cref="CollectionChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="NotifyCollectionChangedEventArgs"/> that contains the event data.</param>
		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			var handler = _collectionChangedEventHandler;
			
			if (handler != null)
			{
				// Busy is set even when the event is suppressed, so the guard behaves the same
				// whether or not messages are delivered.
				_busy = true;
				try
				{
					if (!SuppressMessages)
						handler(this, e);
				}
				finally
				{
					_busy = false;
				}
			}
		}
		#endregion //Collection Changed 

		#region Collection Changing

		private NotifyCollectionChangedEventHandler _collectionChangingEventHandler;
		/// <summary>
		/// Occurs when the collection is changing or items are added/removed.
		/// Can be cancelled with CancelCollectionChanging property of this object.
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanging
		{
			add
			{
				_collectionChangingEventHandler += value;
			}
			remove
			{
				_collectionChangingEventHandler -= value;
			}
		}

		/// <summary>
		/// Provides 'Collection Changing' event. 
		/// </summary>
		protected virtual void OnCollectionChanging(NotifyCollectionChangedEventArgs e)
		{
			// The changing event does not set the busy flag, so handlers here may still modify the
			// collection without tripping CheckReentrancy.
			var handler = _collectionChangingEventHandler;

			if (handler != null)
			{
				// When suppressed, no handler runs, so CancelCollectionChanging cannot be set by a
				// listener and the change always proceeds.
				if (!SuppressMessages)
					handler(this, e);
			}
		}
		#endregion //Collection Changing

		#endregion //Events

		#region Properties
		#region CancelCollectionChanging property
		/// <summary>
		/// False by default. If this property is true
		/// then sender should cancel the operation they
		/// are doing and should release it anyway.
		/// </summary>
		public bool CancelCollectionChanging { get; set; }
		#endregion //CancelCollectionChanging property

		/// <summary>
		/// Gets whether messages (Events) are to be suppressed.
		/// </summary>
		protected bool SuppressMessages { get; private set; }

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Adds the elements of the specified collection to the end of the Collection<T>.
		/// </summary>
		/// <param name="collection">Elements to add in the Collection<T>.</param>
		public void AddRange(IEnumerable<T> collection)
		{
			AddRangeInternal(collection, false);
		}

		/// <summary>
		/// Inserts the elements of a collection into the Collection<T> at the specified index.
		/// </summary>
		/// <param name="index">Index where new item whould be inserted.</param>
		/// <param name="collection">Collection which elements should be inserted.</param>
		public void InsertRange(int index, IEnumerable<T> collection)
		{
			InsertRangeInternal(index, collection, false);
		}

		/// <summary>
		/// Removes the first occurrence of specific objects from the Collection<T>.
		/// </summary>
		/// <param name="collection">Objects to remove</param>
		public void RemoveRange(IEnumerable<T> collection)
		{
			RemoveRangeInternal(collection, false);
		}

		/// <summary>
		/// Replaces all the objects in the collection starting from the specified index.
		/// </summary>
		/// <param name="items">Items to insert.</param>
		/// <param name="index">Index to insert from</param>
		public void SwapItems(IEnumerable<T> items, int index)
		{
			SwapItemsInternal(items, index, false);
		}


		/// <summary>
		/// Replaces all the objects in the collection starting from the specified item.
		/// </summary>
		/// <param name="items">Items to insert.</param>
		/// <param name="item">Object after which new items will be inserted.</param>
		public void SwapItems(IEnumerable<T> items, T item)
		{
			SwapItemsInternal(items, item, false);
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Adds the elements of the specified collection to the end of the Collection<T>.
		/// </summary>
		/// <param name="collection">Elements to add in the Collection<T>.</param>
		/// <param name="suppressMessages">Whether to suppress messages.</param>
		protected internal void AddRangeInternal(IEnumerable<T> collection, bool suppressMessages)
		{
			// SuppressMessages is a shared flag, not a parameter; it stays set for the duration of
			// every per-item insert below.
			SuppressMessages = suppressMessages;
			InsertRangeInternal(Count, collection, suppressMessages);
			// Reset is not in a finally block, so an exception during insertion leaves messages
			// suppressed.
			SuppressMessages = false;
		}

		/// <summary>
		/// Внутренний метод удаляет все элементы из коллекции.
		/// </summary>
		/// <param name="suppressMessages">Подавлять ли сообщения</param>
		protected internal void ClearItemsInternal(bool suppressMessages)
		{
			SuppressMessages = suppressMessages;

			// Checked before the changing event so an edit from inside a changed handler fails
			// before any state changes.
			CheckReentrancy();

			OnCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

			// A listener can veto the whole clear by setting CancelCollectionChanging during the
			// changing event.
			if (!CancelCollectionChanging)
			{
				for (int i = Count - 1; i >= 0; i--)
				{
					// Removes from the end through RemoveItem, so every item also raises its own
					// changing and Remove events and can be vetoed one by one.
					RemoveAt(i);
				}

				// These property and Reset notifications still go out even if some individual
				// removals above were cancelled and items remain.
				OnPropertyChanged("Count");
				OnPropertyChanged("Item[]");
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}

			// The cancel flag is one-shot: it is reset after every operation, whether or not it
			// was used.
			CancelCollectionChanging = false;
			SuppressMessages = false;
		}

		/// <summary>
		/// Вставляет элемент в координату. Заменил Base.InsertItem
		/// </summary>
		/// <param name="index">Координата для вставки</param>
		/// <param name="item">Элемент для вставки</param>
		/// <param name="suppressMessages">Подавлять ли сообщения</param>
		protected internal void InsertItemInternal(int index, T item, bool suppressMessages)
		{
			SuppressMessages = suppressMessages;

			CheckReentrancy();

			// Raised before the insert so listeners, such as AreaItemsCollection's duplicate
			// check, can veto or throw while the collection is unchanged.
			OnCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));

			if (!CancelCollectionChanging)
			{
				// base.InsertItem is called here directly to avoid recursing into the InsertItem
				// override.
				base.InsertItem(index, item);
				OnPropertyChanged("Count");
				OnPropertyChanged("Item[]");
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
			}

			CancelCollectionChanging = false;
			SuppressMessages = false;
		}

		/// <summary>
		/// Inserts the elements of a collection into the Collection<T> at the specified index.
		/// </summary>
		/// <param name="index">Index where new item whould be inserted.</param>
		/// <param name="collection">Collection which elements should be inserted.</param>
		/// <param name="suppressMessages">Whether to suppress messages.</param>
		protected internal void InsertRangeInternal(int index, IEnumerable<T> collection, bool suppressMessages)
		{
			SuppressMessages = suppressMessages;

			// Validation happens after SuppressMessages was set, so a throw here leaves the flag
			// set.
			if (collection == null)
				throw new ArgumentNullException("collection");

			// Index equal to Count is allowed and means append; negative indexes are left to the
			// base insert to reject.
			if (index > Count)
				throw new ArgumentOutOfRangeException("index");

			// When inserting the collection into itself, it is copied first; enumerating a list
			// while inserting into it would fail.
			if (collection == this)
			{
				T[] items = collection.ToArray<T>();
				foreach (T value in items)
				{
					// Each item is inserted separately, so each can be vetoed; the index
					// advances only when an insert took place.
					int countBefore = Count;
					InsertItemInternal(index, value, suppressMessages);
					if (Count > countBefore)
						index++;
				}
			}
			else
			{
				foreach (T value in collection)
				{
					int countBefore = Count;
					InsertItemInternal(index, value, suppressMessages);
					if (Count > countBefore)
						index++;
				}
			}

			SuppressMessages = false;
		}

		/// <summary>
		/// Removes the first occurrence of specific object from the Collection<T>.
		/// </summary>
		/// <param name="item">Object to remove.</param>
		/// <param name="suppressMessages">Whether to suppress messages.</param>
		protected internal void RemoveInternal(T item, bool suppressMessages)
		{
			SuppressMessages = suppressMessages;
			// Only the first occurrence is removed; an item not present is ignored.
			if (Contains(item))
				RemoveItem(IndexOf(item));

			SuppressMessages = false;
		}

		/// <summary>
		/// Removes the first occurrence of specific objects from the Collection<T>.
		/// </summary>
		/// <param name="collection">Collection of objects to remove</param>
		/// <param name="suppressMessages">Whether to suppress messages.</param>
		protected internal IEnumerable<T> RemoveRangeInternal(IEnumerable<T> collection, bool suppressMessages)
		{
			SuppressMessages = suppressMessages;
			List<T> removedItems = new List<T>();
			// The source is enumerated while items are removed, so passing this collection itself
			// would modify it during enumeration.
			foreach (T item in collection)
			{
				if (Contains(item))
				{
					// The returned list holds only items that were actually found, added before
					// removal whether or not the removal is later cancelled.
					removedItems.Add(item);
					RemoveItem(IndexOf(item));
				}
			}

			SuppressMessages = false;
			return removedItems.AsEnumerable<T>();
		}

		/// <summary>
		/// Replaces all the objects in the collection starting from the specified index.
		/// </summary>
		/// <param name="items">Collection items to insert.</param>
		/// <param name="index">Item index to insert from.</param>
		/// <param name="suppressMessages">Whether to suppress messages.</param>
		protected internal void SwapItemsInternal(IEnumerable<T> items, int index, bool suppressMessages)
		{
			// Smallest current index of any moved item; stays long.MaxValue if none of them are
			// already in the collection.
			long minIndex = long.MaxValue;
			// Number of moved items already present that sit before the target index, i.e. how
			// far the target shifts left once they are removed.
			int itemsCount = 0;

			foreach (T item in items)
			{
				if (Contains(item))
				{
					int itemIndex = IndexOf(item);
					
					//Выясняем сколько айтемов находится до текущего индекса
					if (itemIndex < index)
					{
						itemsCount++;
					}

					minIndex = Math.Min(minIndex, itemIndex);
				}
			}

			// Out-of-range targets make the whole swap a no-op, though the index scan above has
			// already run.
			if (index > -1 && index <= Count)
			{
				this.RemoveRangeInternal(items, suppressMessages);
				int correctedIndex = index;
				// Example: items at 1 and 2 moved to index 5 leave itemsCount 2, so they are
				// reinserted at 3, which is where index 5 ended up.
				if (index > minIndex)
				{
					correctedIndex = index - itemsCount;
				}
				// Items not already present are inserted too, so a swap can also add new items.
				this.InsertRangeInternal(correctedIndex, items, suppressMessages);

				SuppressMessages = suppressMessages;
				OnPropertyChanged("Count");
				OnPropertyChanged("Item[]");
				// A single Reset follows the individual Remove and Add events, so listeners may
				// see both.
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
				SuppressMessages = false;
			}
		}

		/// <summary>
		/// Replaces all the objects in the collection starting from the specified item.
		/// </summary>
		/// <param name="items">Collection items to insert.</param>
		/// <param name="item">Item after which all items to be inserted.</param>
		/// <param name="suppressMessages">Whether to suppress messages.</param>
		protected internal void SwapItemsInternal(IEnumerable<T> items, T item, bool suppressMessages)
		{
			// An anchor item not in the collection makes the call a no-op.
			if (Contains(item))
			{
				int index = IndexOf(item);
				// Items are placed starting at the anchor's index, i.e. before the anchor, not
				// after it.
				SwapItemsInternal(items, index, suppressMessages);
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Удаляет все элементы из коллекции.
		/// </summary>
		protected override void ClearItems()
		{
			ClearItemsInternal(false);
		}

		/// <summary>
		/// Вставляет элемент в координату. Заменили Base.InsertItem
		/// </summary>
		/// <param name="index">Координата для вставки</param>
		/// <param name="item">Элемент для вставки</param>
		protected override void InsertItem(int index, T item)
		{
			InsertItemInternal(index, item, false);
		}

		/// <summary>
		/// Removes the item at the specified index location of the Collection<T>.
		/// </summary>
		/// <param name="index">Index of the item to remove.</param>
		protected override void RemoveItem(int index)
		{
			// Unlike the insert path, removal does not touch SuppressMessages, so it honours
			// whatever setting the caller left.
			CheckReentrancy();

			// The item is captured before removal so both the changing and changed events can
			// report it with its old index.
			T removedItem = this[index];

			OnCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, index));            

			if (!CancelCollectionChanging)
			{
				base.RemoveItem(index);
				OnPropertyChanged("Count");
				OnPropertyChanged("Item[]");
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, index));
			}
			CancelCollectionChanging = false;
		}


		#endregion

		/// <summary>
		/// Helper for the string-named notifications; suppression is checked here because the
		/// event-args overload does not check it.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if (!SuppressMessages)
				OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Guards against edits made from within a property or collection changed handler.
		/// </summary>
		private void CheckReentrancy()
		{
			if (_busy)
				throw new InvalidOperationException("SwapCollection is busy!");
		}
	}
}
