using System.Collections.Generic;
using System.Linq;
using api = System.Windows;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Abstract base class providing the minimum definition of a Margin in a document view.
    /// </summary>
    public abstract class MarginBase: ISupportPositioning
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MarginBase"/> class.
        /// </summary>
        public MarginBase()
        {
        }

        /// <summary>
        /// Gets a value that indicates where this margin will be located in relation to the other margins.
        /// </summary>
        public abstract EditorDocumentViewMarginLocation Location { get; }

        /// <summary>
        /// Factory method used to create <see cref="System.Windows.FrameworkElement"/> based presenters for use
        /// by the <see cref="XamSyntaxEditor"/> control's views.
        /// </summary>
        /// <param name="documentView">The <see cref="DocumentViewBase"/> instance for which this presenter will be hosted by.</param>
        /// <returns>The presenter element for the margin.</returns>
        public abstract api::FrameworkElement CreatePresenter(DocumentViewBase documentView);

        #region ISupportPositioning

        /// <summary>
        /// Returns the keys for the objects which must come after this one.
        /// </summary>
        public abstract IEnumerable<string> After { get; }

        /// <summary>
        /// Returns the keys for the objects which must come before this one.
        /// </summary>
        public abstract IEnumerable<string> Before { get; }

        #endregion //ISupportPositioning

        #region Key

        /// <summary>
        /// Gets the key for this object used when resolving positioning dependencies.
        /// </summary>
        public abstract string Key { get; }

        #endregion //Key

        /// <summary>
        /// Allows a <see cref="MarginBase"/> derived class to clean up anything it has left running when the presenter has been discarded.
        /// </summary>
        /// <param name="discardedPresenter">The <see cref="System.Windows.FrameworkElement"/> instance that has been discarded.</param>
        public virtual void OnPresenterDiscarded(api.FrameworkElement discardedPresenter)
        {
            // no-op in base class
        }

        /// <summary>
        /// Indicates whether the type of margin that has been derived from this ase class is a <see cref="BuiltInMargin"/> instance.
        /// </summary>
        internal virtual bool IsBuiltInMargin
        {
            // Only built-in margins override this to return true.
            get { return false; }
        }
    }
}
