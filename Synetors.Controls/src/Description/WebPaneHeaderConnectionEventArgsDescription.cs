/*
 * Describes a pane-header connection event argument. Its single Detail property holds a
 * WebPaneHeaderConnectionEventArgsDetailDescription, and every assignment is reported through the
 * inherited MarkDirty.
 */
namespace Synetors.Controls.Description
{
    using System;
    using Synetors; 
    using Synetors.Controls.Description; 
	using System.Runtime.CompilerServices;
    #pragma warning disable 1591

        [DontHide]
        [DontObfuscate]
        public class WebPaneHeaderConnectionEventArgsDescription : Description
        {
            #region JavaScript Properties


			public WebPaneHeaderConnectionEventArgsDescription()
			{
				
			}
		    WebPaneHeaderConnectionEventArgsDetailDescription _detail;

	        /// <summary>
	        /// Gets or sets Detail.
	        /// </summary>
            [ClientName("detail")]
	        public WebPaneHeaderConnectionEventArgsDetailDescription Detail {
	            get {
	                return this._detail;
	            }
	            set {
	                this._detail = value;
	                // This runs on every set, including null or an unchanged value. "Detail" is
	                // also the key in the metadata dictionary.
	                MarkDirty("Detail");
	            }
	        }
            #endregion



			public virtual string Type
			{
			   // This string is the name WebPaneHeaderConnectionEventArgsDescriptionMetadata
			   // registers under.
			   get { return "WebPaneHeaderConnectionEventArgs"; }
			}

            [DontObfuscate]
			private static bool __marshalByValue = true;

            /// <summary>
            /// Matches the qualified name "String:PaneHeaderConnectionEventArgs" once its prefix is
            /// removed.
            /// </summary>
            [DontObfuscate]
            private static string __marshalByValueAlias = "PaneHeaderConnectionEventArgs";
        }
}
