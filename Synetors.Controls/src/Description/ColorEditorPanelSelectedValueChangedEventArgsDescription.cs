/*
 * Describes the arguments of a selected-value change on the color editor panel: an old value and a
 * new value, each held as a string and reported through MarkDirty when set. Its Type string is the
 * name that the panel and editor metadata use in their "@args" entries.
 */
using Synetors.Controls.Description;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Dynamic;
using Synetors.Shared.Serialization;
namespace Synetors.Controls.Description 
{
    /// <summary>
    /// XamColorEditor_XamColorEditorPanel_Selected_ValueChangedEventArgs
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class ColorEditorPanelSelectedValueChangedEventArgsDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Type
        /// </summary>
        public virtual string Type 
        {
            get 
            {
                // This value equals the string in the "ValueChangedRef@args" and
                // "ValueChangingRef@args" entries.
                return "ColorEditorPanelSelectedValueChangedEventArgs";
            }
        }
        
        /// <summary>
        /// Both values are strings and stay null until a setter assigns them.
        /// </summary>
        private string _oldValue;
        private string _newValue;

        /// <summary>
        /// Constructor for creating a new ColorEditorPanelSelectedValueChangedEventArgsDescription without an associated Component.
        /// </summary>
        public ColorEditorPanelSelectedValueChangedEventArgsDescription() : base()
        {
            
        }
        
        #region Public properties
        /// <summary>
        /// OldValue
        /// </summary>
        [ClientName("oldValue")]
        public string OldValue 
        { 
            get
            {
                return _oldValue;
            }
            set
            {
                _oldValue = value;
                // MarkDirty receives the C# name "OldValue", and it is called even when the value
                // is unchanged.
                MarkDirty("OldValue");
            }
        }
        /// <summary>
        /// NewValue
        /// </summary>
        [ClientName("newValue")]
        public string NewValue 
        { 
            get
            {
                return _newValue;
            }
            set
            {
                _newValue = value;
                MarkDirty("NewValue");
            }
        }
        #endregion
        
    }
}
