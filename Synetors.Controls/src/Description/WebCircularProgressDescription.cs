using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description type for WebCircularProgress.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebCircularProgressDescription : WebProgressBaseDescription
    {
            /// <summary>
            /// Returns the type of the description object. This is used for serialization.
            /// </summary>
           public override System.String Type
           {
               get
               {
                 return "WebCircularProgress";
               }
           }

            /// <summary>
            /// Initializes a new instance of the <see cref="Synetors.Controls.Description.WebCircularProgressDescription" /> class.        /// </summary>
            public WebCircularProgressDescription()
            {
            }
    }
}
