/*
 * Turns IVsHierarchy callbacks into .NET events with typed arguments. A HierarchyEventsListener
 * subscribes itself to one hierarchy in its constructor and keeps the returned cookie; Dispose
 * uses that cookie to unsubscribe once. Of the callbacks, only item-added and item-deleted raise
 * events, each carrying the item ids and the source hierarchy; the rest just return S_OK. Callers
 * must Dispose the listener to stop receiving callbacks.
 */
namespace Synetors.ColorTuner.VisualStudio
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.Win32;
    using EnvDTE80;
    using EnvDTE;

    /// <summary>
    /// Shared base that holds the hierarchy the event came from.
    /// </summary>
    internal abstract class ItemEventArgs : EventArgs
    {
        protected ItemEventArgs(IVsHierarchy hierarchy)
        {
            Hierarchy = hierarchy;
        }

        public string Name { get; protected set; }
        public IVsHierarchy Hierarchy { get; private set; }
    }

    internal class ItemDeletedEventArgs : ItemEventArgs
    {
        public ItemDeletedEventArgs(uint itemid, IVsHierarchy hierarchy)
            : base(hierarchy)
        {
            Itemid = itemid;
        }

        public uint Itemid { get; private set; }
    }

    internal class ItemAddedEventArgs : ItemEventArgs
    {
        public ItemAddedEventArgs(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded, IVsHierarchy hierarchy)
            : base(hierarchy)
        {
            ItemidParent = itemidParent;
            ItemidSiblingPrev = itemidSiblingPrev;
            ItemidAdded = itemidAdded;
        }

        public uint ItemidParent { get; private set; }
        public uint ItemidSiblingPrev { get; private set; }
        public uint ItemidAdded { get; private set; }
    }

    internal class HierarchyEventsListener : IVsHierarchyEvents, IDisposable
    {
        private readonly IVsHierarchy _hierarchy;
        /// <summary>
        /// Zero means not subscribed; AdviseHierarchyEvents sets it and Dispose resets it to zero.
        /// </summary>
        uint _pdwCookie = 0;

        public HierarchyEventsListener(IVsHierarchy hierarchy)
        {
            _hierarchy = hierarchy;
            // The null check comes before advising, so a null hierarchy fails with
            // ArgumentNullException rather than a null dereference on the next line.
            if (_hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }
            _hierarchy.AdviseHierarchyEvents(this, out _pdwCookie);
        }



        #region IDisposable Members

        public void Dispose()
        {
            // The cookie check makes Dispose idempotent: a second call finds zero and does
            // nothing.
            if (_hierarchy != null && _pdwCookie != 0)
            {
                _hierarchy.UnadviseHierarchyEvents(_pdwCookie);
                _pdwCookie = 0;
            }
        }

        #endregion

        #region IVsHierarchyEvents Members

        public int OnInvalidateIcon(IntPtr hicon)
        {
            // Ignored notifications still return S_OK, so the shell sees success.
            return VSConstants.S_OK;
        }

        public int OnInvalidateItems(uint itemidParent)
        {
            return VSConstants.S_OK;
        }

        public int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call can't leave it null.
            var handler = ItemAdded;
            if (handler != null)
            {
                handler(this, new ItemAddedEventArgs(itemidParent,
                    itemidSiblingPrev, itemidAdded, _hierarchy));
            }

            return VSConstants.S_OK;
        }

        public int OnItemDeleted(uint itemid)
        {

            var handler = ItemDeleted;
            if (handler != null)
            {
                handler(this, new ItemDeletedEventArgs(itemid, _hierarchy));
            }

            return VSConstants.S_OK;
        }

        public int OnItemsAppended(uint itemidParent)
        {
            return VSConstants.S_OK;
        }

        public int OnPropertyChanged(uint itemid, int propid, uint flags)
        {
            return VSConstants.S_OK;
        }

        #endregion

        public event EventHandler<ItemAddedEventArgs> ItemAdded;

        public event EventHandler<ItemDeletedEventArgs> ItemDeleted;
    }
}
