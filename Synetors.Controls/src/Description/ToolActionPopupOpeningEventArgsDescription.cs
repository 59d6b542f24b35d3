#pragma warning disable
using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Xml.Serialization;
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionPopupOpeningEventArgs**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionPopupOpeningEventArgsDescription : Description
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "ToolActionPopupOpeningEventArgs";
            }
        }

        /// <summary>
        /// Holds another description rather than a view model, so setting it records a nested
        /// description.
        /// </summary>
        ToolActionDescription _sourceAction;
        /// <summary>
        /// Gets or sets the value of the **SourceAction** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("sourceAction")]
        public ToolActionDescription SourceAction
        {
            get
            {
                return this._sourceAction;
            }
            set
            {
                this._sourceAction = value;
                // Every setter calls MarkDirty with the property name, which is how set values are
                // told apart from untouched defaults. A new property that skips this call is never
                // recorded.
                MarkDirty("SourceAction");
            }
        }

        /// <summary>
        /// Defaults to false, so a popup opening is not cancelled unless this is set.
        /// </summary>
        bool _cancel;
        /// <summary>
        /// Gets or sets the value of the **Cancel** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("cancel")]
        public bool Cancel
        {
            get
            {
                return this._cancel;
            }
            set
            {
                this._cancel = value;
                MarkDirty("Cancel");
            }
        }
    }
}
#pragma warning restore 1591
