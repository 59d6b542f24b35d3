using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description type for WebCheckboxChangeEventArgsDetail.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebCheckboxChangeEventArgsDetailDescription : Description
    {
            /// <summary>
            /// Checked and Value mirror the state reported with a checkbox change event.
            /// </summary>
            private bool _checked;
            private System.String _value;
            
            /// <summary>
            /// Returns the type of the description object. This is used for serialization.
            /// </summary>
           public virtual System.String Type
           {
               get
               {
                 return "WebCheckboxChangeEventArgsDetail";
               }
           }

            /// <summary>
            /// Initializes a new instance of the <see cref="Synetors.Controls.Description.WebCheckboxChangeEventArgsDetailDescription" /> class.        /// </summary>
            public WebCheckboxChangeEventArgsDetailDescription()
            {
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
                    // Every assignment marks the property dirty, whether or not the value differs.
                    MarkDirty("Checked");
                }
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
                    MarkDirty("Value");
                }
            }
            
            /// <summary>
            /// Marks the type as being marshal-by-value in a Managed/Native Common Language Runtime environment.            /// </summary>
            [System.Runtime.CompilerServices.DontObfuscateAttribute()]
            private static bool __marshalByValue = true;
            
           /// <summary>
           /// Defines the type name that is being set as marshal-by-value in a Managed/Native Common Language Runtime environment.            /// </summary>
           [System.Runtime.CompilerServices.DontObfuscateAttribute()]
           private static System.String __marshalByValueAlias = "CheckboxChangeEventArgsDetail";
    }
}
