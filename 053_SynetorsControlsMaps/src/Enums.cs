using System;
using System.Windows;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Describes the behaviors of a node when is is selected and re-selected again
    /// </summary>
    public enum NetworkNodeSelectionType
    {
        /// <summary>
        /// None of the NetworkNodes will be selectable
        /// </summary>
        None,
        /// <summary>
        /// Only 1 NetworkNode can be selected at a time. Selecting new node will unselect first one
        /// </summary>
        Single,
        /// <summary>
        /// Can select multiple NetworkNodes, without having to hold down an additional key like Control or Shift
        /// </summary>
        Multiple,
        /// <summary>
        /// Can select multiple NetworkNodes, but need to hold down additional key like Control or Shift
        /// </summary>
        Extended
    }

    /// <summary>
    /// Describes the set of actions that invoked a change in the selection or the expanded state of a NetworkNode
    /// </summary>
    public enum NetworkNodeInvokeAction
    {
        /// <summary>
        /// Keyboard key was used to invoke the action
        /// </summary>
        Keyboard,
        /// <summary>
        /// MouseMove event was used to invoke the action
        /// </summary>
        MouseMove,
        /// <summary>
        /// Clicking the + sign or Node was used to invoke the action
        /// </summary>
        Click,
        /// <summary>
        /// Code was used to invoke the action
        /// </summary>
        Code
    }
}
