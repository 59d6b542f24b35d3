/*
 * Describes the payload of a pane flyout event: the content pane concerned and an IsOpen flag.
 * Each setter stores its value and calls MarkDirty with the C# property name, which is also the
 * key in the matching metadata dictionary. The constructor sets nothing, so Pane starts null and
 * IsOpen starts false.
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
        public class WebPaneFlyoutEventArgsDetailDescription : Description
        {
            #region JavaScript Properties


			public WebPaneFlyoutEventArgsDetailDescription()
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
	                // This is called even for null or an unchanged pane.
	                MarkDirty("Pane");
	            }
	        }
		    bool _isOpen;

	        /// <summary>
	        /// Gets or sets IsOpen.
	        /// </summary>
            [ClientName("isOpen")]
	        public bool IsOpen {
	            get {
	                return this._isOpen;
	            }
	            set {
	                this._isOpen = value;
	                // This runs on every assignment. Setting false on a fresh object still marks
	                // IsOpen dirty.
	                MarkDirty("IsOpen");
	            }
	        }
            #endregion



			public virtual string Type
			{
			   // This string is the name WebPaneFlyoutEventArgsDetailDescriptionMetadata registers
			   // under.
			   get { return "WebPaneFlyoutEventArgsDetail"; }
			}

            [DontObfuscate]
			private static bool __marshalByValue = true;

            [DontObfuscate]
            private static string __marshalByValueAlias = "PaneFlyoutEventArgsDetail";
        }
}
