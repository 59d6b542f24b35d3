using System;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Specifies the effect of a drag-and-drop operation. This enumeration has a <see cref="FlagsAttribute" /> attribute that allows a bitwise combination of its member values.
    /// </summary>
    [Flags]
    internal enum SelectionDragDropEffects
    {
        /// <summary>
        /// The drop target does not accept the data.
        /// </summary>
        None = 0x00000000,
        /// <summary>
        /// The data is copied to the drop target.
        /// </summary>
        Copy = 0x00000001,
        /// <summary>
        /// The data from the drag source is moved to the drop target.
        /// </summary>
        Move = 0x00000002
    }
}
