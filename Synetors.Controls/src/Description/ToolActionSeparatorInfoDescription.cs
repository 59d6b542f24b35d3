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
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionSeparatorInfo**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionSeparatorInfoDescription : ToolActionInfoDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "ToolActionSeparatorInfo";
            }
        }

        /// <summary>
        /// Same property name and type as Size on ToolActionSeparatorDescription.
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
        /// <summary>
        /// Marks this type to be marshalled by value under the alias below.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        [DontObfuscate]
        static string __marshalByValueAlias = "ToolActionSeparatorInfo";
    }
}
#pragma warning restore 1591
