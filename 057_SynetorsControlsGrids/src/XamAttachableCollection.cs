using System;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using Synetors.Olap.Data;
using Synetors.DragDrop;
using Synetors.Controls.Grids.Primitives;
using System.Windows.Threading;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// An ObservableCollection of triggers that can be attached to a DependencyObject.
	/// </summary>
	public abstract class XamAttachableCollection<T> : ObservableCollection<T>, IAttachableObject
    {
		/// <summary>
		/// Called when the collection is being attached.
		/// </summary>
		public abstract void OnAttached();
		/// <summary>
		/// Called whent he collection is being detached.
		/// </summary>
		public abstract void OnDetaching();

		/// <summary>
		/// Called for each item in an Add or Remove collection change. Replace, Move and Reset are
		/// not forwarded, so items swapped in those ways are not attached or detached.
		/// </summary>
		internal abstract void ItemAdded(T item);
		internal abstract void ItemRemoved(T item);

		/// <summary>
        /// Gets the DependencyObject to which the collection is attached.
        /// </summary>
        /// <value></value>
        /// <returns>The <see cref="T:System.Windows.DependencyObject" /> to which the collection is attached.</returns>
        public DependencyObject AssociatedObject { get; private set; }
		
		/// <summary>
		/// Attaches the collection to the specified DependencyObject.
		/// </summary>
		public void Attach(DependencyObject dependencyObject)
		{
			// Attaching twice to the same object does nothing. Attaching to a different object
			// while already attached throws, so a collection serves a single owner at a time.
			if (dependencyObject != this.AssociatedObject)
			{
				if (this.AssociatedObject != null)
				{
					throw new InvalidOperationException();
				}

				this.AssociatedObject = dependencyObject;
				this.OnAttached();
			}
		}

		/// <summary>
		/// Detaches the collection from its DependencyObject.
		/// </summary>
		public void Detach()
		{
			// Items detach while AssociatedObject is still set. The reference is cleared only
			// after that.
			this.OnDetaching();
			this.AssociatedObject = null;
		}

		/// <summary>
        /// Attaches added items and detaches removed items.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The base method is not called here, so CollectionChanged is not raised to outside
            // listeners.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (T item in e.NewItems)
                    {
                        this.ItemAdded(item);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (T item in e.OldItems)
                    {
                        this.ItemRemoved(item);
                    }
                    break;
            }
        }
	}
}
