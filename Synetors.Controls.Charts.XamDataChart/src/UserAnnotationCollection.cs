/*
 * Holds user annotations and adds removal and replacement by DataTarget, searching from either the
 * front or the back. Clearing raises CollectionResetting before any item leaves, so handlers still
 * see the full list. All other changes go through the standard observable notifications.
 */
using System;
using System.Collections.ObjectModel;

namespace Synetors.Controls.Charts
{
    [global::System.Runtime.CompilerServices.WidgetAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class UserAnnotationCollection
        : ObservableCollection<UserBaseAnnotation>
    {
        /// <summary>
        /// The event is raised with null event args.
        /// </summary>
        public event EventHandler<EventArgs> CollectionResetting;

        protected override void ClearItems()
        {
            // Handlers run before base.ClearItems, while the items are still present.
            if (this.CollectionResetting != null)
            {
                this.CollectionResetting(this, null);
            }

            base.ClearItems();
        }

        public void RemoveAll(UserAnnotationTarget targetType)
        {
            // The loop walks backwards so that RemoveAt does not shift items not yet visited. For
            // example, [A, A, B] with target A removes index 1, then index 0, leaving [B].
            for (int iIndex = this.Count - 1; iIndex >= 0; iIndex--)
            {
                if (this[iIndex].DataTarget == targetType)
                {
                    this.RemoveAt(iIndex);
                }
            }
        }

        public void RemoveFirst(UserAnnotationTarget targetType)
        {
            // Only the first match is removed; when nothing matches, the list is unchanged.
            for (int iIndex = 0; iIndex < this.Count; iIndex++)
            {
                if (this[iIndex].DataTarget == targetType)
                {
                    this.RemoveAt(iIndex);
                    break;
                }
            }
        }

        public void RemoveLast(UserAnnotationTarget targetType)
        {
            for (int iIndex = this.Count - 1; iIndex >= 0; iIndex--)
            {
                if (this[iIndex].DataTarget == targetType)
                {
                    this.RemoveAt(iIndex);
                    break;
                }
            }
        }

        public void ReplaceFirst(UserAnnotationTarget targetType, UserBaseAnnotation annotation)
        {
            for (int iIndex = 0; iIndex < this.Count; iIndex++)
            {
                if (this[iIndex].DataTarget == targetType)
                {
                    // Indexer assignment raises a Replace notification. When nothing matches, the
                    // annotation is not added.
                    this[iIndex] = annotation;
                    break;
                }
            }
        }

        public void ReplaceLast(UserAnnotationTarget targetType, UserBaseAnnotation annotation)
        {
            // This mirrors ReplaceFirst but takes the match nearest the end.
            for (int iIndex = this.Count - 1; iIndex >= 0; iIndex--)
            {
                if (this[iIndex].DataTarget == targetType)
                {
                    this[iIndex] = annotation;
                    break;
                }
            }
        }
    }
}
