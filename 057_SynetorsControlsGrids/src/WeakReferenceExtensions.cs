/*
 * Extension methods let lists and dictionaries of WeakReference be queried and changed using the
 * target objects themselves, matched by reference. Each lookup scans backwards and removes entries
 * whose target has been collected, so the collections shrink as controls and separators are
 * released. The dictionary methods copy the keys to a list first because the dictionary is changed
 * during the scan.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Grids
{
    internal static class WeakReferenceExtensions
    {
        #region WeakArray

        public static void Add(this IList<WeakReference> list, UIElement item)
        {
            list.Add(new WeakReference(item));
        }

        /// <summary>
        /// Stops at the first live match, so dead entries at lower indexes than the match are not
        /// pruned by this call.
        /// </summary>
        public static bool Contains(this IList<WeakReference> list, UIElement item)
        {
            for (int i = list.Count - 1; i > -1; i--)
            {
                if (list[i].Target == null)
                {
                    list.RemoveAt(i);
                }
                else if (list[i].Target == item)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Removes every live match, not just the first, together with all dead entries.
        /// </summary>
        public static void Remove(this IList<WeakReference> list, UIElement item)
        {
            for (int i = list.Count - 1; i > -1; i--)
            {
                if (list[i].Target == null || list[i].Target == item)
                {
                    list.RemoveAt(i);
                }
            }
        }

        #endregion


        #region WeakArrayDictionary


        /// <summary>
        /// Accepts any IList, such as a list of controls, and stores a new list holding a
        /// WeakReference to each item, so neither the key nor the items are held strongly by the
        /// dictionary.
        /// </summary>
        public static void Add(this Dictionary<WeakReference, IList<WeakReference>> list, object key, IList value)
        {
            List<WeakReference> buffer = new List<WeakReference>();
            foreach (var item in value)
            {
                buffer.Add(new WeakReference(item));
            }
            list.Add(new WeakReference(key), buffer);
        }


        public static void Remove(this Dictionary<WeakReference, IList<WeakReference>> list, object key)
        {
            var keyList = list.Keys.ToList();
            for (int i = keyList.Count - 1; i > -1; i--)
            {
                if (keyList[i].Target == null || keyList[i].Target == key)
                {
                    list.Remove(keyList[i]);
                }
            }
        }

        public static bool ContainsKey(this Dictionary<WeakReference, IList<WeakReference>> list, object key)
        {
            var keyList = list.Keys.ToList();
            for (int i = keyList.Count - 1; i > -1; i--)
            {
                if (keyList[i].Target == null)
                {
                    list.Remove(keyList[i]);
                }
                else if (keyList[i].Target == key)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only for a live matching key whose list is not null; a match with a null
        /// list lets the scan continue.
        /// </summary>
        public static bool TryGetValue(this Dictionary<WeakReference, IList<WeakReference>> list, object key, out IList<WeakReference> items)
        {
            items = null;
            var keyList = list.Keys.ToList();
            for (int i = keyList.Count - 1; i > -1; i--)
            {
                if (keyList[i].Target == null)
                {
                    list.Remove(keyList[i]);
                }
                else if (keyList[i].Target == key)
                {
                    items = list[keyList[i]];
                    if (items != null)
                        return true;
                }
            }
            return false;
        }
        #endregion
    }
}
