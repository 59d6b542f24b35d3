namespace Synetors.Controls.Primitives
{
    using System.Windows;

    /// <summary>
    /// Extends the <see cref="ScrollInfo"/> class to automatically invalidate the measure pass of an associated <see cref="UIElement"/>.
    /// </summary>
    internal class ElementScrollInfo : ScrollInfo
    {
        private UIElement _element;

        internal ElementScrollInfo(UIElement element)
        {
            this._element = element;
        }

        internal override bool IsInUse
        {
            // A collapsed element's scroll info counts as not in use, whatever the base reports.
            get { return base.IsInUse && this._element.Visibility != Visibility.Collapsed; }
        }

        /// <summary>
        /// Called when a property of <see cref="ScrollInfo"/> changes.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed. This value may be null or a zero length string indicating
        /// that more than one property may have changed.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // An offset change, or an unspecified change, invalidates the element's measure before
            // listeners are notified, so the element lays itself out again for the new offset.
            if (string.IsNullOrEmpty(propertyName) || propertyName == "Offset")
            {
                _element.InvalidateMeasure();
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
