#region Using directives

using System;
using System.Collections.Generic;

#endregion //Using directives

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	/// <summary>
	/// Class to create objects in bulk which can be pooled and allocated as needed instead of waiting
	/// each time on the garbage collector to create them and allocate them as needed.
	/// </summary>
	internal class ObjectPool<T> where T : class
	{
		#region Private Variables

		private Func<T> _factoryMethod;
		/// <summary>
		/// Items are only added in OnItemReleased, so the pool grows as far as callers release and
		/// never shrinks on its own.
		/// </summary>
		private List<T> _availableItems = new List<T>(20);

		#endregion //Private Variables

		#region Constructor

		public ObjectPool(Func<T> factoryMethod)
        {
            _factoryMethod = factoryMethod;
        }

		#endregion //Constructor

		#region Public Methods

		#region GetItem
		
		/// <summary>
		/// Gets or creates an item to be used.
		/// </summary>
		public T GetItem()
        {
            int lastIndex = _availableItems.Count - 1;

            // An empty pool calls the factory; the new item only joins the pool once it is
            // released.
            if (lastIndex < 0)
                return _factoryMethod();

            // Get the item at the end for now; there is no need to search through all of the items in the cache.
            T returnItem = _availableItems[lastIndex];
            // Items come off the end in last-in, first-out order, and removing the last entry does
            // not shift the list.
            _availableItems.RemoveAt(lastIndex);

            return returnItem;
        }

		#endregion //GetItem

		#region OnItemReleased

		/// <summary>
		/// Should be called when the object is no longer being used.
		/// </summary>
		public void OnItemReleased(T item)
        {
            // Recycle the item
            _availableItems.Add(item);
        }

		#endregion //OnItemReleased

		#endregion //Public Methods
	}
}
