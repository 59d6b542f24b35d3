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
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionSubPanelInfo**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionSubPanelInfoDescription : ToolActionInfoDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "ToolActionSubPanelInfo";
            }
        }

        /// <summary>
        /// ItemSpacing defaults to 0; only an assigned value is marked dirty.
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
        /// <summary>
        /// Marks this type to be marshalled by value under the alias below, which matches Type.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        [DontObfuscate]
        static string __marshalByValueAlias = "ToolActionSubPanelInfo";
    }
}
#pragma warning restore 1591
