/*
 * Describes a pane header element. Its only property, DragService, holds a
 * WebDragServiceDescription, and setting it reports the change through the inherited MarkDirty
 * under the key "DragService".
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
        public class WebPaneHeaderElementDescription : Description
        {
            #region JavaScript Properties


			public WebPaneHeaderElementDescription()
			{
				
			}
		    WebDragServiceDescription _dragService;

	        /// <summary>
	        /// Gets or sets DragService.
	        /// </summary>
            [ClientName("dragService")]
	        public WebDragServiceDescription DragService {
	            get {
	                return this._dragService;
	            }
	            set {
	                this._dragService = value;
	                // This runs on every set, including null or an unchanged value.
	                MarkDirty("DragService");
	            }
	        }
            #endregion



			public virtual string Type
			{
			   // This string is the name WebPaneHeaderElementDescriptionMetadata registers under.
			   get { return "WebPaneHeaderElement"; }
			}

            [DontObfuscate]
			private static bool __marshalByValue = true;

            /// <summary>
            /// Matches the qualified name "String:PaneHeaderElement" once its prefix is removed.
            /// </summary>
            [DontObfuscate]
            private static string __marshalByValueAlias = "PaneHeaderElement";
        }
}
