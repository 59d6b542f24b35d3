/*
 * Describes the payload of a pane-header connection event: the content pane and its header
 * element. Each setter stores its value and calls MarkDirty with the C# property name, which is
 * also the key in the matching metadata dictionary. The constructor sets nothing, so both
 * properties start null.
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
        public class WebPaneHeaderConnectionEventArgsDetailDescription : Description
        {
            #region JavaScript Properties


			public WebPaneHeaderConnectionEventArgsDetailDescription()
			{
				
			}
		    WebContentPaneDescription _pane;

	        /// <summary>
	        /// Gets or sets Pane.
	        /// </summary>
            [ClientName("pane")]
	        public WebContentPaneDescription Pane {
	            get {
	                return this._pane;
	            }
	            set {
	                this._pane = value;
	                // This is called even when the pane is null or unchanged.
	                MarkDirty("Pane");
	            }
	        }
		    WebPaneHeaderElementDescription _element;

	        /// <summary>
	        /// Gets or sets Element.
	        /// </summary>
            [ClientName("element")]
	        public WebPaneHeaderElementDescription Element {
	            get {
	                return this._element;
	            }
	            set {
	                this._element = value;
	                // The metadata types this as an ExportedType of WebPaneHeaderElement, which is
	                // the name WebPaneHeaderElementDescriptionMetadata registers.
	                MarkDirty("Element");
	            }
	        }
            #endregion



			public virtual string Type
			{
			   // This string is the name WebPaneHeaderConnectionEventArgsDetailDescriptionMetadata
			   // registers under.
			   get { return "WebPaneHeaderConnectionEventArgsDetail"; }
			}

            [DontObfuscate]
			private static bool __marshalByValue = true;

            [DontObfuscate]
            private static string __marshalByValueAlias = "PaneHeaderConnectionEventArgsDetail";
        }
}
