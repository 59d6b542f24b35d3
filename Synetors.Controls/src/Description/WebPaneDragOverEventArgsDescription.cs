/*
 * Describes a pane drag-over event argument. It has one property, Detail, which holds a
 * WebPaneDragOverEventArgsDetailDescription. Setting Detail calls the inherited MarkDirty.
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
        public class WebPaneDragOverEventArgsDescription : Description
        {
            #region JavaScript Properties


			public WebPaneDragOverEventArgsDescription()
			{
				
			}
		    WebPaneDragOverEventArgsDetailDescription _detail;

	        /// <summary>
	        /// Gets or sets Detail.
	        /// </summary>
            [ClientName("detail")]
	        public WebPaneDragOverEventArgsDetailDescription Detail {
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
			   // This string is the name WebPaneDragOverEventArgsDescriptionMetadata registers
			   // under.
			   get { return "WebPaneDragOverEventArgs"; }
			}

            [DontObfuscate]
			private static bool __marshalByValue = true;

            /// <summary>
            /// Matches the qualified name "String:PaneDragOverEventArgs" once its prefix is
            /// removed.
            /// </summary>
            [DontObfuscate]
            private static string __marshalByValueAlias = "PaneDragOverEventArgs";
        }
}
