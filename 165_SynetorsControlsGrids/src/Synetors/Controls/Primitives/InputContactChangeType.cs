namespace Synetors.Controls.Primitives
{
    /// <summary>
    /// None means no button changed; any button other than left, right or middle maps to
    /// MouseOtherButton.
    /// </summary>
    internal enum InputContactChangeType
    {
        None,
        MouseLeftButton,
        MouseRightButton,
        MouseMiddleButton,

        /// <summary>
        /// A button was pressed and released which is not a standard WPF mouse button.
        /// </summary>
        MouseOtherButton
    }
}
