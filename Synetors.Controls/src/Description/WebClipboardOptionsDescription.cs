using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description type for WebClipboardOptions.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebClipboardOptionsDescription : Description
    {
            /// <summary>
            /// All flags default to false and Separator to null until set.
            /// </summary>
            private bool _enabled;
            private bool _copyHeaders;
            private bool _copyFormatters;
            /// <summary>
            /// The separator is stored as given; empty or multi-character values are not checked
            /// here.
            /// </summary>
            private System.String _separator;
            
            /// <summary>
            /// Returns the type of the description object. This is used for serialization.
            /// </summary>
           public virtual System.String Type
           {
               get
               {
                 return "WebClipboardOptions";
               }
           }

            /// <summary>
            /// Initializes a new instance of the <see cref="Synetors.Controls.Description.WebClipboardOptionsDescription" /> class.        /// </summary>
            public WebClipboardOptionsDescription()
            {
            }
            
            /// <summary>
            /// Gets or sets the Enabled.            /// </summary>
           [ClientName("enabled")]
           public bool Enabled
           {
                get
                {
                    return _enabled;
                }
                set
                {
                    _enabled = value;
                    MarkDirty("Enabled");
                }
            }
            
            /// <summary>
            /// Gets or sets the CopyHeaders.            /// </summary>
           [ClientName("copyHeaders")]
           public bool CopyHeaders
           {
                get
                {
                    return _copyHeaders;
                }
                set
                {
                    _copyHeaders = value;
                    MarkDirty("CopyHeaders");
                }
            }
            
            /// <summary>
            /// Gets or sets the CopyFormatters.            /// </summary>
           [ClientName("copyFormatters")]
           public bool CopyFormatters
           {
                get
                {
                    return _copyFormatters;
                }
                set
                {
                    _copyFormatters = value;
                    MarkDirty("CopyFormatters");
                }
            }
            
            /// <summary>
            /// Gets or sets the Separator.            /// </summary>
           [ClientName("separator")]
           public System.String Separator
           {
                get
                {
                    return _separator;
                }
                set
                {
                    _separator = value;
                    // Every assignment marks the separator dirty, even with the same value.
                    MarkDirty("Separator");
                }
            }
    }
}
