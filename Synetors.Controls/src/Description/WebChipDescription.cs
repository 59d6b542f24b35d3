using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description type for WebChip.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebChipDescription : Description
    {
            /// <summary>
            /// Chip settings; Disabled, Removable, Selectable and Selected default to false and
            /// Variant to null until set.
            /// </summary>
            private bool _disabled;
            private bool _removable;
            private bool _selectable;
            private bool _selected;
            /// <summary>
            /// Variant is a plain string here; the allowed names are listed in the metadata as
            /// Primary, Info, Success, Warning and Danger.
            /// </summary>
            private System.String _variant;
            private System.String _remove;
            private System.String _select;
            
            /// <summary>
            /// Returns the type of the description object. This is used for serialization.
            /// </summary>
           public virtual System.String Type
           {
               get
               {
                 return "WebChip";
               }
           }
            
            /// <summary>
            /// Initializes a new instance of the <see cref="Synetors.Controls.Description.WebChipDescription" /> class.        /// </summary>
            public WebChipDescription()
            {
            }
            
            /// <summary>
            /// Gets or sets the Disabled.            /// </summary>
           [ClientName("disabled")]
           public bool Disabled
           {
                get
                {
                    return _disabled;
                }
                set
                {
                    _disabled = value;
                    // Any assignment marks the property dirty, even when the value is unchanged.
                    MarkDirty("Disabled");
                }
            }
            
            /// <summary>
            /// Gets or sets the Removable.            /// </summary>
           [ClientName("removable")]
           public bool Removable
           {
                get
                {
                    return _removable;
                }
                set
                {
                    _removable = value;
                    MarkDirty("Removable");
                }
            }
            
            /// <summary>
            /// Gets or sets the Selectable.            /// </summary>
           [ClientName("selectable")]
           public bool Selectable
           {
                get
                {
                    return _selectable;
                }
                set
                {
                    _selectable = value;
                    MarkDirty("Selectable");
                }
            }
            
            /// <summary>
            /// Gets or sets the Selected.            /// </summary>
           [ClientName("selected")]
           public bool Selected
           {
                get
                {
                    return _selected;
                }
                set
                {
                    _selected = value;
                    MarkDirty("Selected");
                }
            }
            
            /// <summary>
            /// Gets or sets the Variant.            /// </summary>
           [ClientName("variant")]
           public System.String Variant
           {
                get
                {
                    return _variant;
                }
                set
                {
                    _variant = value;
                    MarkDirty("Variant");
                }
            }
            
            /// <summary>
            /// Gets or sets the RemoveRef.            /// </summary>
           [ClientName("removeRef")]
           [NativeProperty()]
           public System.String RemoveRef
           {
                get
                {
                    return _remove;
                }
                set
                {
                    _remove = value;
                    MarkDirty("RemoveRef");
                }
            }

            /// <summary>
            /// Gets or sets the SelectRef.            /// </summary>
           [ClientName("selectRef")]
           [NativeProperty()]
           public System.String SelectRef
           {
                get
                {
                    return _select;
                }
                set
                {
                    _select = value;
                    MarkDirty("SelectRef");
                }
            }
    }
}
