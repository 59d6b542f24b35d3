/*
 * Describes the payload of a pane drag-over event. It carries the pane being dragged from, the
 * content panes involved, a WebPaneDragActionDescription, and an IsValid flag. Each setter stores
 * its value and then calls MarkDirty with the C# property name, which is also the key in the
 * matching metadata dictionary. The constructor sets nothing, so the object properties start null
 * and IsValid starts false. Nothing is marked dirty until a setter runs.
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
        public class WebPaneDragOverEventArgsDetailDescription : Description
        {
            #region JavaScript Properties


			public WebPaneDragOverEventArgsDetailDescription()
			{
				
			}
		    WebDockManagerPaneDescription _sourcePane;

	        /// <summary>
	        /// Gets or sets SourcePane.
	        /// </summary>
            [ClientName("sourcePane")]
	        public WebDockManagerPaneDescription SourcePane {
	            get {
	                return this._sourcePane;
	            }
	            set {
	                this._sourcePane = value;
	                // This is called on every set, even with null or an unchanged value.
	                MarkDirty("SourcePane");
	            }
	        }
            WebContentPaneDescription[] _panes;

            /// <summary>
            /// Gets or sets Panes.
            /// </summary>
            [ClientName("panes")]
            public WebContentPaneDescription[] Panes
            {
                get
                {
                    return this._panes;
                }
                set
                {
                    // The array reference is stored, not a copy. Later changes to its elements do
                    // not call MarkDirty.
                    this._panes = value;
                    MarkDirty("Panes");
                }
            }
		    WebPaneDragActionDescription _action;

	        /// <summary>
	        /// Gets or sets Action.
	        /// </summary>
            [ClientName("action")]
	        public WebPaneDragActionDescription Action {
	            get {
	                return this._action;
	            }
	            set {
	                this._action = value;
	                // The metadata describes this as an ExportedType of WebPaneDragAction, which
	                // is the name WebPaneDragActionDescriptionMetadata registers.
	                MarkDirty("Action");
	            }
	        }
		    /// <summary>
		    /// Starts false. Assigning false explicitly still goes through the setter and calls
		    /// MarkDirty.
		    /// </summary>
		    bool _isValid;

	        /// <summary>
	        /// Gets or sets IsValid.
	        /// </summary>
            [ClientName("isValid")]
	        public bool IsValid {
	            get {
	                return this._isValid;
	            }
	            set {
	                this._isValid = value;
	                MarkDirty("IsValid");
	            }
	        }
            #endregion



			public virtual string Type
			{
			   // This string is the name WebPaneDragOverEventArgsDetailDescriptionMetadata
			   // registers under.
			   get { return "WebPaneDragOverEventArgsDetail"; }
			}

            [DontObfuscate]
			private static bool __marshalByValue = true;

            [DontObfuscate]
            private static string __marshalByValueAlias = "PaneDragOverEventArgsDetail";
        }
}
