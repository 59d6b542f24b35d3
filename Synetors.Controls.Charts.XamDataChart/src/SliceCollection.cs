/*
 * Keeps a list of slice items and, while attached, mirrors membership onto each slice's selected
 * or exploded flag. UseForSelection picks which flag is driven, and IsAttached switches the
 * mirroring on. Inserting an item whose slice is already listed replaces that entry instead of
 * adding a second one. Removing, replacing and clearing reset the flag of the entry that leaves.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Synetors.Controls.Charts
{
    public class SliceCollection : ObservableCollection<SliceItem>
    {
        internal bool IsAttached { get; set; }

        internal bool UseForSelection { get; set; }

        protected override void InsertItem(int index, SliceItem item)
        {
            // The same item inserted twice is ignored and raises no change.
            if (this.Contains(item))
            {
                return;
            }

            // For example, with [A(slice S)], inserting B(slice S) at index 1 replaces index 0 and
            // the count stays 1. base.SetItem skips the override, so the flag of S, which both
            // entries share, is left as it is.
            int existingIndex = FindSliceItemIndexBySlice(item.Slice);
            if (existingIndex != -1)
            {
                base.SetItem(existingIndex, item);
                return;
            }

            base.InsertItem(index, item);
            // The flag is set only after the item is stored.
            if (IsAttached)
            {
                if (UseForSelection)
                {
                    item.Slice.IsSelected = true;
                }
                else
                {
                    item.Slice.IsExploded = true;
                }
            }
        }

        protected override void SetItem(int index, SliceItem item)
        {
            // The flag is cleared on the outgoing entry's slice; the incoming item's flag is not
            // set here.
            if (IsAttached)
            {
                if (UseForSelection)
                {
                    this[index].Slice.IsSelected = false;
                }
                else
                {
                    this[index].Slice.IsExploded = false;
                }
            }

            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal, because the index is no longer valid afterwards.
            SliceItem item = this[index];
            base.RemoveItem(index);
            if (IsAttached)
            {
                if (UseForSelection)
                {
                    item.Slice.IsSelected = false;
                }
                else
                {
                    item.Slice.IsExploded = false;
                }
            }
        }

        public bool Remove(SliceItem item)
        {
            // The match is by slice reference rather than by item equality, so a different
            // SliceItem wrapping the same slice removes the stored one. Calls made through a
            // Collection<SliceItem> reference reach the base Remove instead.
            int itemIndex = FindSliceItemIndexBySlice(item.Slice);
            if (itemIndex != -1)
            {
                RemoveItem(itemIndex);
                return true;
            }

            return false;
        }

        protected override void ClearItems()
        {
            // Items are removed one at a time through RemoveItem so that every slice's flag is
            // cleared. Each removal raises its own notification rather than a single reset.
            while (this.Count > 0)
            {
                RemoveItem(0);
            }
        }

        private int FindSliceItemIndexBySlice(Slice slice)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Casting to object forces a reference comparison, whatever operators Slice
                // defines. The method returns -1 when no entry matches.
                if ((object)this[i].Slice == (object)slice)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
