/*
 * Describes a CellActionManager through two Boolean properties, IsControlPressed and
 * IsShiftPressed. Each setter stores the value and then passes the property's name to MarkDirty.
 * That name is the same key the matching metadata class writes.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract partial class CellActionManagerDescription : Description
    {
        public virtual string Type { get { return "CellActionManager"; } }

        #region Regular Properties

        

        
        private bool _isControlPressed;
        /// <summary>
        /// Gets whether the CTRL key is pressed
        /// </summary>
        [ClientName("isControlPressed")]
        public bool IsControlPressed
        {
            get { return _isControlPressed; }
            set
            {
                // There is no comparison with the old value, so MarkDirty runs even when the same
                // value is assigned again.
                _isControlPressed = value;
                MarkDirty("IsControlPressed");
            }
        }


        
        private bool _isShiftPressed;
        /// <summary>
        /// Gets whether the SHIFT key is pressed
        /// </summary>
        [ClientName("isShiftPressed")]
        public bool IsShiftPressed
        {
            get { return _isShiftPressed; }
            set
            {
                _isShiftPressed = value;
                MarkDirty("IsShiftPressed");
            }
        }


        #endregion
    }
}
