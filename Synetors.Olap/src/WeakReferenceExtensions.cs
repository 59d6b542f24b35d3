/*
 * Stores objects and UIElement groups through WeakReference, so holding them here does not keep
 * them alive. Every lookup also prunes entries whose targets are gone. Items are matched by
 * reference. Lists are walked from the end so RemoveAt never shifts an index still to be visited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Synetors.Olap
{
    internal static class WeakReferenceExtensions
    {
        public static void Add(this IList<WeakReference> list, object item)
        {
            list.Add(new WeakReference(item));
        }

        /// <summary>
        /// Returns at the first match, so dead entries at lower indices stay until a later call
        /// reaches them.
        /// </summary>
        public static bool Contains(this IList<WeakReference> list, object item)
        {
            for (int i = list.Count - 1; i > -1; i--)
            {
                if (!list[i].IsAlive)
                {
                    list.RemoveAt(i);
                    continue;
                }

                if (list[i].Target == item)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Removes every entry pointing to the item, not just one, along with all dead entries, and
        /// returns true if any of them matched.
        /// </summary>
        public static bool Remove(this IList<WeakReference> list, object item)
        {
            bool result = false;
            for (int i = list.Count - 1; i > -1; i--)
            {
                if (!result)
                {
                    result = list[i].Target == item;
                }

                if (!list[i].IsAlive || list[i].Target == item)
                    list.RemoveAt(i);
            }

            return result;
        }

        /// <summary>
        /// The result is a new list of strong references in reverse order, so entries [a, b, c]
        /// give c, b, a; a target that is not a T throws on the cast.
        /// </summary>
        public static IEnumerable<T> GetItems<T>(this IList<WeakReference> list)
        {
            IList<T> result = new List<T>();
            for (int i = list.Count - 1; i > -1; i--)
            {
                if (list[i].Target == null)
                {
                    list.RemoveAt(i);
                    continue;
                }

                result.Add((T)list[i].Target);
            }

            return result;
        }

        /// <summary>
        /// Each call wraps the key in a new WeakReference, so adding the same element twice gives
        /// two separate keys rather than a duplicate-key error.
        /// </summary>
        public static void Add(this Dictionary<WeakReference, IList<WeakReference>> list, UIElement key, IList<UIElement> value)
        {
            IList<WeakReference> valueList = new List<WeakReference>();

            foreach (UIElement obj in value)
            {
                valueList.Add(new WeakReference(obj));
            }

            list.Add(new WeakReference(key), valueList);
        }

        public static void Remove(this Dictionary<WeakReference, IList<WeakReference>> list, UIElement key)
        {
            // The keys are copied first because removing from the dictionary while enumerating its
            // Keys would throw; every dead or matching key is removed.
            IList<WeakReference> keysCopy = list.Keys.ToList();
            for (int i = keysCopy.Count - 1; i > -1; i--)
            {
                if (keysCopy[i].Target == null || keysCopy[i].Target == key)
                    list.Remove(keysCopy[i]);
            }
        }

        /// <summary>
        /// WeakReference keys are compared by identity, so the element cannot be looked up
        /// directly; the keys are scanned and compared by Target instead.
        /// </summary>
        public static bool ContainsKey(this Dictionary<WeakReference, IList<WeakReference>> list, UIElement key)
        {
            IList<WeakReference> keysCopy = list.Keys.ToList();
            for (int i = keysCopy.Count - 1; i > -1; i--)
            {
                if (keysCopy[i].Target == null)
                {
                    list.Remove(keysCopy[i]);
                    continue;
                }

                if (keysCopy[i].Target == key)
                    return true;
            }

            return false;
        }

        public static bool TryGetValue(this Dictionary<WeakReference, IList<WeakReference>> list, UIElement key, out IList<WeakReference> items)
        {
            items = null;
            IList<WeakReference> keysCopy = list.Keys.ToList();
            for (int i = keysCopy.Count - 1; i > -1; i--)
            {
                if (keysCopy[i].Target == null)
                {
                    list.Remove(keysCopy[i]);
                    continue;
                }

                if (keysCopy[i].Target == key)
                {
                    items = list[keysCopy[i]];
                    // A matching key whose value list is null does not end the search; if no other
                    // key matches, the method returns false with items null.
                    if (items != null)
                        return true;
                }
            }

            return false;
        }
    }
}
