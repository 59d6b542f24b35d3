using System;

namespace Synetors
{
    /// <summary>
    /// Manages the buttons in a native button group. An index points to a button's place within the
    /// group.
    /// </summary>
    internal interface INativeUIButtonGroupBridge : INativeUIElementBridge
    {
        /// <summary>
        /// Adds a button to this button group.
        /// </summary>
        /// <param name="target">The method target for the element.</param>
        /// <param name="button">The button to add.</param>
        void AddButton(Object target, NativeUIButton button);

        /// <summary>
        /// Updates a button to this button group.
        /// </summary>
        /// <param name="target">The method target for the element.</param>
        /// <param name="index">The index of the button to update.</param>
        /// <param name="button">The button to update.</param>
        void UpdateButton(Object target, int index, NativeUIButton button);

        /// <summary>
        /// Inserts a button to this button group.
        /// </summary>
        /// <param name="target">The method target for the element.</param>
        /// <param name="index">The index into which to insert the button.</param>
        /// <param name="button">The button to insert.</param>
        void InsertButton(Object target, int index, NativeUIButton button);

        /// <summary>
        /// Removes a button to this button group.
        /// </summary>
        /// <param name="target">The method target for the element.</param>
        /// <param name="index">The index of the button to remove.</param>
        void RemoveButton(Object target, int index);

        /// <summary>
        /// Gets the button on this group at the provided index.
        /// </summary>
        /// <param name="target">The method target for the element.</param>
        /// <param name="index">The index of the button.</param>
        NativeUIButton GetButtonAt(Object target, int index);

        /// <summary>
        /// Clears the current selected state.
        /// </summary>
        /// <param name="target">The method target for the element.</param>
        void ClearSelection(Object target);
    }
}
