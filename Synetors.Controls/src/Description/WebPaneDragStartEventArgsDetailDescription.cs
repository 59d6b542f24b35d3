/*
 * Describes the payload of a pane drag-start event: the source pane and the content panes being
 * dragged. Each setter stores its value and then calls MarkDirty with the C# property name, which
 * is also the key in the matching metadata dictionary. The constructor sets nothing, so both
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
        public class WebPaneDragStartEventArgsDetailDescription : Description
        {
            #region JavaScript Properties


			public WebPaneDragStartEventArgsDetailDescription()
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
	                // This is called even when the value is null or unchanged.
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
                    // The setter stores the array reference, not a copy. Editing elements later
                    // calls no MarkDirty; only assigning the property does.
                    this._panes = value;
                    MarkDirty("Panes");
                }
            }
            #endregion



			public virtual string Type
			{
			   // This string is the name WebPaneDragStartEventArgsDetailDescriptionMetadata
			   // registers under.
			   get { return "WebPaneDragStartEventArgsDetail"; }
			}

            [DontObfuscate]
			private static bool __marshalByValue = true;

            [DontObfuscate]
            private static string __marshalByValueAlias = "PaneDragStartEventArgsDetail";
        }
}
