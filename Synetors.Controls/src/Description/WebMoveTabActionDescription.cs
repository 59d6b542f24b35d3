/*
 * Describes a drag action that moves a tab, with Type "WebMoveTabAction". It carries an
 * action-type string and the old and new tab positions. Each setter stores the value and then
 * calls MarkDirty with the property name, which is also the property's metadata key.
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
    public partial class WebMoveTabActionDescription : WebPaneDragActionDescription
    {
        private string _actionType;
        /// <summary>
        /// The indices are doubles, matching the metadata type Number:double; a fractional value is
        /// stored as given, with no rounding or range check.
        /// </summary>
        private double _oldIndex;
        private double _newIndex;
        [DontObfuscate]
        public override string Type { get { return "WebMoveTabAction"; } }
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
        [ClientName("oldIndex")]
        public double OldIndex 
        {
            get 
            { 
                return _oldIndex;
            }
            set
            {
                _oldIndex = value;
                MarkDirty("OldIndex");
            }
        }
        [ClientName("newIndex")]
        public double NewIndex 
        {
            get 
            { 
                return _newIndex;
            }
            set
            {
                _newIndex = value;
                MarkDirty("NewIndex");
            }
        }
        /// <summary>
        /// Static, so this flag and alias are shared by all instances; the alias equals the
        /// metadata's __qualifiedNameTS value, MoveTabAction.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "MoveTabAction";
    }
}
