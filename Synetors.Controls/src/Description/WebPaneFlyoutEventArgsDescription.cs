/*
 * Describes a pane flyout event argument. Its one Detail property holds a
 * WebPaneFlyoutEventArgsDetailDescription and reports each assignment through the inherited
 * MarkDirty.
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
        public class WebPaneFlyoutEventArgsDescription : Description
        {
            #region JavaScript Properties


			public WebPaneFlyoutEventArgsDescription()
			{
				
			}
		    WebPaneFlyoutEventArgsDetailDescription _detail;

	        /// <summary>
	        /// Gets or sets Detail.
	        /// </summary>
            [ClientName("detail")]
	        public WebPaneFlyoutEventArgsDetailDescription Detail {
	            get {
	                return this._detail;
	            }
	            set {
	                this._detail = value;
	                // This runs on every set, null or unchanged included. "Detail" is also the key
	                // in the metadata dictionary.
	                MarkDirty("Detail");
	            }
	        }
            #endregion



			public virtual string Type
			{
			   // This string is the name WebPaneFlyoutEventArgsDescriptionMetadata registers
			   // under.
			   get { return "WebPaneFlyoutEventArgs"; }
			}

            [DontObfuscate]
			private static bool __marshalByValue = true;

            /// <summary>
            /// Matches the qualified name "String:PaneFlyoutEventArgs" once its prefix is removed.
            /// </summary>
            [DontObfuscate]
            private static string __marshalByValueAlias = "PaneFlyoutEventArgs";
        }
}
