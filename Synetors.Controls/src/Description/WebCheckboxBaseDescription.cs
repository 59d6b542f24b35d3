/*
 * Holds the settable state of a checkbox-style element as plain properties, each given a
 * client-side name by ClientName. Every setter stores the new value in its backing field and then
 * calls MarkDirty, inherited from Description, with the C# property name. Those names match the
 * keys of the dictionary that WebCheckboxBaseDescriptionMetadata fills. The Type property returns
 * the same name that the metadata class registers a factory and metadata under. ChangeRef,
 * FocusRef and BlurRef are string properties tagged NativeProperty, and the metadata describes
 * them as event references.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description type for WebCheckboxBase.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebCheckboxBaseDescription : Description
    {
            /// <summary>
            /// Each field backs one property and keeps its default, null or false, until that
            /// property is assigned; reading a property never calls MarkDirty.
            /// </summary>
            private string _value;
            private bool _checked;
            private string _labelPosition;
            private bool _disabled;
            private bool _required;
            private bool _defaultChecked;
            private bool _invalid;
            /// <summary>
            /// _change, _focus and _blur back ChangeRef, FocusRef and BlurRef; the field names drop
            /// the Ref suffix that the properties and their MarkDirty calls use.
            /// </summary>
            private string _change;
            private string _focus;
            private string _blur;
            
            /// <summary>
            /// Returns the type of the description object. This is used for serialization.
            /// </summary>
           public virtual System.String Type
           {
               // The returned name equals the key that WebCheckboxBaseDescriptionMetadata.Register
               // passes to both RegisterDescriptionConstructor and Register; changing one without
               // the other would make them stop matching.
               get
               {
                 return "WebCheckboxBase";
               }
           }
            
            /// <summary>
            /// Initializes a new instance of the <see cref="Synetors.Controls.Description.WebCheckboxBaseDescription" /> class.        /// </summary>
            public WebCheckboxBaseDescription()
            {
            }
            
            /// <summary>
            /// Gets or sets the Value.            /// </summary>
           [ClientName("value")]
           public System.String Value
           {
                get
                {
                    return _value;
                }
                set
                {
                    _value = value;
                    // MarkDirty runs on every assignment, even when the new value equals the old
                    // one, because the setter never compares them. The name passed is the C#
                    // property name, which is also the metadata key, not the client name "value".
                    MarkDirty("Value");
                }
            }
            
            /// <summary>
            /// Gets or sets the Checked.            /// </summary>
           [ClientName("checked")]
           public bool Checked
           {
                get
                {
                    return _checked;
                }
                set
                {
                    _checked = value;
                    // Checked and DefaultChecked are separate flags with separate dirty names, so
                    // setting one leaves the other unchanged.
                    MarkDirty("Checked");
                }
            }
            
            /// <summary>
            /// Gets or sets the LabelPosition.            /// </summary>
           [ClientName("labelPosition")]
           public System.String LabelPosition
           {
                get
                {
                    return _labelPosition;
                }
                set
                {
                    _labelPosition = value;
                    // LabelPosition is a plain string here, while the metadata gives it a
                    // string-union type with the names After and Before. This setter never checks
                    // the value against those names, so any string, including null, is stored and
                    // marked dirty.
                    MarkDirty("LabelPosition");
                }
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
                    MarkDirty("Disabled");
                }
            }
            
            /// <summary>
            /// Gets or sets the Required.            /// </summary>
           [ClientName("required")]
           public bool Required
           {
                get
                {
                    return _required;
                }
                set
                {
                    _required = value;
                    MarkDirty("Required");
                }
            }
            
            /// <summary>
            /// Gets or sets the DefaultChecked.            /// </summary>
           [ClientName("defaultChecked")]
           public bool DefaultChecked
           {
                get
                {
                    return _defaultChecked;
                }
                set
                {
                    _defaultChecked = value;
                    MarkDirty("DefaultChecked");
                }
            }
            
            /// <summary>
            /// Gets or sets the Invalid.            /// </summary>
           [ClientName("invalid")]
           public bool Invalid
           {
                get
                {
                    return _invalid;
                }
                set
                {
                    _invalid = value;
                    MarkDirty("Invalid");
                }
            }
            
            /// <summary>
            /// Gets or sets the ChangeRef.            /// </summary>
           [ClientName("changeRef")]
           [NativeProperty()]
           public System.String ChangeRef
           {
                get
                {
                    return _change;
                }
                set
                {
                    _change = value;
                    // The dirty name is ChangeRef, matching the metadata key, while the client
                    // name is changeRef; the stored string is neither checked nor resolved here.
                    MarkDirty("ChangeRef");
                }
            }

            /// <summary>
            /// Gets or sets the FocusRef.            /// </summary>
           [ClientName("focusRef")]
           [NativeProperty()]
           public System.String FocusRef
           {
                get
                {
                    return _focus;
                }
                set
                {
                    _focus = value;
                    MarkDirty("FocusRef");
                }
            }

            /// <summary>
            /// Gets or sets the BlurRef.            /// </summary>
           [ClientName("blurRef")]
           [NativeProperty()]
           public System.String BlurRef
           {
                get
                {
                    return _blur;
                }
                set
                {
                    _blur = value;
                    MarkDirty("BlurRef");
                }
            }
    }
}
