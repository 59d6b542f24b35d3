using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class LabelClickEventArgsDescription : Description
    {
        /// <summary>
        /// Holds a single flag that controls whether the click bubbles on to the slices.
        /// </summary>
        public virtual string Type { get { return "LabelClickEventArgs"; } }

        #region Regular Properties

        

        /// <summary>
        /// Gets or sets whether the click event should continue bubbling to the slices.
        /// </summary>
        
        private bool _allowSliceClick;
        /// <summary>
        /// The value defaults to false until it is set, and setting it marks the property dirty.
        /// </summary>
        [ClientName("allowSliceClick")]
        public bool AllowSliceClick
        {
            get { return _allowSliceClick; }
            set
            {
                _allowSliceClick = value;
                MarkDirty("AllowSliceClick");
            }
        }


        #endregion
    }
}
