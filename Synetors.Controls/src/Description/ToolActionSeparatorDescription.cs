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
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionSeparator**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionSeparatorDescription : ToolActionDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "ToolActionSeparator";
            }
        }

        /// <summary>
        /// Size defaults to 0 until set, and only an assigned value is marked dirty.
        /// </summary>
        double _size;
        /// <summary>
        /// Gets or sets the value of the **Size** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("size")]
        public double Size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
                MarkDirty("Size");
            }
        }

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        bool _isGroupHeaderSeparator;
        /// <summary>
        /// Gets or sets the value of the **IsGroupHeaderSeparator** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("isGroupHeaderSeparator")]
        public bool IsGroupHeaderSeparator
        {
            get
            {
                return this._isGroupHeaderSeparator;
            }
            set
            {
                this._isGroupHeaderSeparator = value;
                MarkDirty("IsGroupHeaderSeparator");
            }
        }
    }
}
#pragma warning restore 1591
