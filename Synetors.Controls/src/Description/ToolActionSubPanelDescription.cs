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
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionSubPanel**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionSubPanelDescription : ToolActionDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "ToolActionSubPanel";
            }
        }

        /// <summary>
        /// ItemSpacing defaults to 0 until set.
        /// </summary>
        double _itemSpacing;
        /// <summary>
        /// Gets or sets the value of the **ItemSpacing** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("itemSpacing")]
        public double ItemSpacing
        {
            get
            {
                return this._itemSpacing;
            }
            set
            {
                this._itemSpacing = value;
                MarkDirty("ItemSpacing");
            }
        }
    }
}
#pragma warning restore 1591
