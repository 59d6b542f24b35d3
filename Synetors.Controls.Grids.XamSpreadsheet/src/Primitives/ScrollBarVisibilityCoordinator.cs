namespace Synetors.Controls.Primitives
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Internal class used to coordinate the visibility of a set of reusable scroll bars.
    /// </summary>
    internal class ScrollBarVisibilityCoordinator
    {
        private DeferredOperation _deferredOperation;
        private List<ScrollBarInfoMediator> _mediators;
        private ReadOnlyCollection<ScrollBarInfoMediator> _readOnlyMediators;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollBarVisibilityCoordinator"/> class.
        /// </summary>
        internal ScrollBarVisibilityCoordinator()
        {
            // Visibility is recomputed through this deferred operation, not inline where the
            // change was raised.
            this._deferredOperation = new DeferredOperation(this.ProcessPendingChanges);
            this._mediators = new List<ScrollBarInfoMediator>();
            this._readOnlyMediators = new ReadOnlyCollection<ScrollBarInfoMediator>(this._mediators);
        }

        /// <summary>
        /// Gets a read-only collection of <see cref="ScrollBarInfoMediator"/> managed by this instance of <see cref="ScrollBarVisibilityCoordinator"/>.
        /// </summary>
        public ReadOnlyCollection<ScrollBarInfoMediator> Mediators { get { return this._readOnlyMediators; } }

        /// <summary>
        /// Adds the specified <see cref="ScrollBarInfoMediator"/> to this <see cref="ScrollBarVisibilityCoordinator"/>.
        /// </summary>
        internal void Add(ScrollBarInfoMediator mediator)
        {
            this._mediators.Add(mediator);
            // Replaces the mediator's own visibility update, so the coordinator alone decides the
            // bar's visibility.
            mediator.ScrollBarVisibilityAction = this.RequestSyncScrollBarVisibility;
            this._deferredOperation.StartAsyncOperation();
        }

        /// <summary>
        /// Determines whether this instance of <see cref="ScrollBarVisibilityCoordinator"/> contains the specified <see cref="ScrollBarInfoMediator"/>.
        /// </summary>
        /// <param name="mediator">The <see cref="ScrollBarInfoMediator"/> being tested for containership.</param>
        /// <returns>A value indicating whether the specified <see cref="ScrollBarInfoMediator"/> is managed by this instance.</returns>
        internal bool Contains(ScrollBarInfoMediator mediator)
        {
            return this._mediators.Contains(mediator);
        }

        /// <summary>
        /// Removes the specified <see cref="ScrollBarInfoMediator"/> from this <see cref="ScrollBarVisibilityCoordinator"/>.
        /// </summary>
        internal void Remove(ScrollBarInfoMediator mediator)
        {
            if (this._mediators.Remove(mediator))
            {
                // The mediator goes back to setting its own bar's visibility. This only happens if
                // it was in the list.
                mediator.ScrollBarVisibilityAction = null;
            }

            // The removed bar may have been the only one needing display, so the remaining bars
            // are recomputed. With none left, there is nothing to update.
            if (this._mediators.Count > 0)
            {
                this._deferredOperation.StartAsyncOperation();
            }
        }

        internal void StartAsyncVerification()
        {
            this._deferredOperation.StartAsyncOperation();
        }

        internal static ScrollInfoBarVisibility ToScrollInfoBarVisibility(ScrollBarVisibility visibility)
        {
            switch (visibility)
            {
                case ScrollBarVisibility.Disabled:
                    return ScrollInfoBarVisibility.Disabled;

                case ScrollBarVisibility.Hidden:
                    return ScrollInfoBarVisibility.Hidden;

                case ScrollBarVisibility.Visible:
                    return ScrollInfoBarVisibility.Visible;

                // Unknown values fall back to Auto.
                default:
                case ScrollBarVisibility.Auto:
                    return ScrollInfoBarVisibility.Auto;
            }
        }

        private void RequestSyncScrollBarVisibility()
        {
            this._deferredOperation.StartAsyncOperation();
        }

        private void ProcessPendingChanges()
        {
            // One shared visibility is used. If any attached bar's scroll info wants it shown,
            // every bar is Visible; otherwise every bar is Collapsed. For example, three mediators
            // where one needs its bar show all three. Mediators without a bar are skipped in both
            // loops.
            bool allVisible = false;
            foreach (ScrollBarInfoMediator mediator in this._mediators)
            {
                if (mediator.ScrollBar != null && mediator.ScrollInfo.ComputedScrollBarVisibility)
                {
                    allVisible = true;
                    break;
                }
            }

            Visibility visibility = allVisible ? Visibility.Visible : Visibility.Collapsed;
            foreach (ScrollBarInfoMediator mediator in this._mediators)
            {
                ScrollBar scrollBar = mediator.ScrollBar;
                if (scrollBar != null)
                {
                    mediator.ScrollBar.Visibility = visibility;
                }
            }
        }
    }
}
