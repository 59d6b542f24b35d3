using System;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// The action that occurs as the map layer loads
	/// </summary>
    public enum MapLayerImportAction
    {
        /// <summary>
        /// Start comes first and marks the beginning of the import before any Progress
        /// notification.
        /// </summary>
        Start,
		///<summary> Indicates that the action is in progress </summary>
        Progress,
		///<summary> Indicates that the action is complete </summary>
        End,
		///<summary> Indicates that the action has encountered an error </summary>
        Error
    }
}
