/*
 * Describes a pane drag-end event argument. Its one property, Detail, holds a
 * WebPaneDragEndEventArgsDetailDescription, and setting it reports the change through the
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
        public class WebPaneDragEndEventArgsDescription : Description
        {
            #region JavaScript Properties


			public WebPaneDragEndEventArgsDescription()
			{
				
			}
		    WebPaneDragEndEventArgsDetailDescription _detail;

	        /// <summary>
	        /// Gets or sets Detail.
	        /// </summary>
            [ClientName("detail")]
	        public WebPaneDragEndEventArgsDetailDescription Detail {
	            get {
	                return this._detail;
	            }
	            set {
	                this._detail = value;
	                // This runs on every set, even when the value is null or unchanged. It passes
	                // the C# property name, which is also the key "Detail" in the metadata
	                // dictionary.
	                MarkDirty("Detail");
	            }
	        }
            #endregion



			public virtual string Type
			{
			   // This string is the name WebPaneDragEndEventArgsDescriptionMetadata uses for the
			   // constructor and the metadata.
			   get { return "WebPaneDragEndEventArgs"; }
			}

            [DontObfuscate]
			private static bool __marshalByValue = true;

            /// <summary>
            /// Matches the qualified name in the metadata once its "String:" prefix is removed.
            /// </summary>
            [DontObfuscate]
            private static string __marshalByValueAlias = "PaneDragEndEventArgs";
        }
}
