using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description type for WebCircularGradient.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebCircularGradientDescription : Description
    {
            /// <summary>
            /// Offset and Color are kept as strings and handed on unparsed.
            /// </summary>
            private System.String _offset;
            private System.String _color;
            /// <summary>
            /// Opacity defaults to 0 until set; no range is enforced here.
            /// </summary>
            private double _opacity;
            
            /// <summary>
            /// Returns the type of the description object. This is used for serialization.
            /// </summary>
           public virtual System.String Type
           {
               get
               {
                 return "WebCircularGradient";
               }
           }
            
            /// <summary>
            /// Initializes a new instance of the <see cref="Synetors.Controls.Description.WebCircularGradientDescription" /> class.        /// </summary>
            public WebCircularGradientDescription()
            {
            }
            
            /// <summary>
            /// Gets or sets the Offset.            /// </summary>
           [ClientName("offset")]
           public System.String Offset
           {
                get
                {
                    return _offset;
                }
                set
                {
                    _offset = value;
                    MarkDirty("Offset");
                }
            }
            
            /// <summary>
            /// Gets or sets the Color.            /// </summary>
           [ClientName("color")]
           public System.String Color
           {
                get
                {
                    return _color;
                }
                set
                {
                    _color = value;
                    MarkDirty("Color");
                }
            }
            
            /// <summary>
            /// Gets or sets the Opacity.            /// </summary>
           [ClientName("opacity")]
           public double Opacity
           {
                get
                {
                    return _opacity;
                }
                set
                {
                    _opacity = value;
                    // Assigning the same opacity again still marks it dirty.
                    MarkDirty("Opacity");
                }
            }
    }
}
