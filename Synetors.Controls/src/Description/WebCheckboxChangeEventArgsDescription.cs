using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description type for WebCheckboxChangeEventArgs.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebCheckboxChangeEventArgsDescription : Description
    {
            /// <summary>
            /// The detail is a nested description, so its own changes are tracked on that object,
            /// not on this one.
            /// </summary>
            private WebCheckboxChangeEventArgsDetailDescription _detail;
            
            /// <summary>
            /// Returns the type of the description object. This is used for serialization.
            /// </summary>
           public virtual System.String Type
           {
               get
               {
                 return "WebCheckboxChangeEventArgs";
               }
           }

            /// <summary>
            /// Initializes a new instance of the <see cref="Synetors.Controls.Description.WebCheckboxChangeEventArgsDescription" /> class.        /// </summary>
            public WebCheckboxChangeEventArgsDescription()
            {
            }
            
            /// <summary>
            /// Gets or sets the Detail.            /// </summary>
           [ClientName("detail")]
           public WebCheckboxChangeEventArgsDetailDescription Detail
           {
                get
                {
                    return _detail;
                }
                set
                {
                    _detail = value;
                    // Replacing the detail marks Detail dirty here; editing fields inside the
                    // existing detail does not.
                    MarkDirty("Detail");
                }
            }
            
            /// <summary>
            /// Marks the type as being marshal-by-value in a Managed/Native Common Language Runtime environment.            /// </summary>
            [System.Runtime.CompilerServices.DontObfuscateAttribute()]
            private static bool __marshalByValue = true;
            
           /// <summary>
           /// Defines the type name that is being set as marshal-by-value in a Managed/Native Common Language Runtime environment.            /// </summary>
           [System.Runtime.CompilerServices.DontObfuscateAttribute()]
           private static System.String __marshalByValueAlias = "CheckboxChangeEventArgs";
    }
}
