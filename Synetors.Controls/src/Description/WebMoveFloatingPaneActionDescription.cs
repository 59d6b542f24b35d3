/*
 * Describes a drag action that moves a floating pane, with Type "WebMoveFloatingPaneAction". It
 * carries an action-type string and the old and new locations as WebDockManagerPointDescription
 * objects. Each setter stores the value and calls MarkDirty with the property name.
 */
using Synetors.Controls.Layouts.Serialization;
using Synetors.Clients.Framework.Serialization;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public partial class WebMoveFloatingPaneActionDescription : WebPaneDragActionDescription
    {
        private string _actionType;
        /// <summary>
        /// Holds a reference to a point description. Only assigning a new instance through the
        /// setter calls MarkDirty; changes made later inside that instance do not.
        /// </summary>
        private WebDockManagerPointDescription _oldLocation;
        private WebDockManagerPointDescription _newLocation;
        [DontObfuscate]
        public override string Type { get { return "WebMoveFloatingPaneAction"; } }
        [ClientName("actionType")]
        public string ActionType 
        {
            get 
            { 
                return _actionType;
            }
            set
            {
                _actionType = value;
                MarkDirty("ActionType");
            }
        }
        [ClientName("oldLocation")]
        public WebDockManagerPointDescription OldLocation 
        {
            get 
            { 
                return _oldLocation;
            }
            set
            {
                _oldLocation = value;
                MarkDirty("OldLocation");
            }
        }
        [ClientName("newLocation")]
        public WebDockManagerPointDescription NewLocation 
        {
            get 
            { 
                return _newLocation;
            }
            set
            {
                _newLocation = value;
                MarkDirty("NewLocation");
            }
        }
        /// <summary>
        /// Static, so one flag and one alias are shared by all instances; the alias matches the
        /// metadata's __qualifiedNameTS value, MoveFloatingPaneAction.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "MoveFloatingPaneAction";
    }
}
