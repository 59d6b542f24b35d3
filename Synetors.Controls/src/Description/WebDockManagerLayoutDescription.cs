/*
 * Describes a dock manager layout as one root split pane plus an array of floating split panes,
 * and registers that shape with a TypeDescriptionContext. WebDockManagerLayoutDescriptionMetadata
 * uses the same pattern as the other metadata classes: a lazily built static table and a
 * per-context seen check. Its only dependency is WebSplitPane. Two module classes sit on top. The
 * layout module registers just the layout metadata, while the dock manager module chains related
 * pane modules and event-args metadata before registering the dock manager itself.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class WebDockManagerLayoutDescription : Description
    {
        #region Constructor
        public WebDockManagerLayoutDescription() : base() { }
        #endregion

        #region Properties

        #region Type
        public virtual string Type
        {
            get
            {
                return "WebDockManagerLayout";
            }
        }
        #endregion

        #region RootPane
        WebSplitPaneDescription _rootPane;
        [ClientName("rootPane")]
        public WebSplitPaneDescription RootPane
        {
            get
            {
                return this._rootPane;
            }
            set
            {
                this._rootPane = value;
                base.MarkDirty("RootPane");
            }
        }
        #endregion


        #region FloatingPanes
        /// <summary>
        /// The array is stored by reference. Changing an element afterward does not call MarkDirty;
        /// only assigning a new array marks "FloatingPanes" dirty.
        /// </summary>
        WebSplitPaneDescription[] _floatingPanes;
        [ClientName("floatingPanes")]
        public WebSplitPaneDescription[] FloatingPanes
        {
            get
            {
                return this._floatingPanes;
            }
            set
            {
                this._floatingPanes = value;
                base.MarkDirty("FloatingPanes");
            }
        }
        #endregion

        #region __marshalByValue

        /// <summary>
        /// This static flag pairs with the "__marshalByValue" metadata entry, and the alias below
        /// repeats the "DockManagerLayout" name given in __qualifiedNameTS.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        #endregion

        #region __marshalByValueAlias

        [DontObfuscate]
        static string __marshalByValueAlias = "DockManagerLayout";
        #endregion
        #endregion
    }

    public class WebDockManagerLayoutDescriptionMetadata
	{
		#region Private Members
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

			// The split pane is the layout's only nested description type; both RootPane and
			// FloatingPanes use it.
			WebSplitPaneDescriptionMetadata.Register(context);

		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            metadata["__qualifiedNameTS"] = "String:DockManagerLayout";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Name"] = "String";
            metadata["RootPane"] = "ExportedType:WebSplitPane";
            // Unlike the ExportedType entry for RootPane, the array property gets a Collection
            // entry, which names WebSplitPane and SplitPaneCollection.
            metadata["FloatingPanes"] = "Collection:WebSplitPane:SplitPaneCollection:WebSplitPane";
		}
		#endregion

		#region Public API

		/// <summary>
		/// This method uses the TypeDescriptionContext to register the metadata as well as the description types included in the metadata for this description
		/// </summary>
		/// <param name="context">The context to use for registration.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDockManagerLayout", () => new WebDockManagerLayoutDescription());

			context.Register("WebDockManagerLayout", _metadata);
		}
        #endregion
    }

    [DontObfuscate()]
	[SwiftExposedToObjC()]
	public class WebDockManagerLayoutDescriptionModule
    {
        #region Public API

        /// <summary>
        ///	This methods registers with the TypeDescriptionContext provided the types and all their metadata for this module
        /// </summary>
        /// <param name="context">The context to use for registration.</param>
        public static void Register(TypeDescriptionContext context)
        {
            WebDockManagerLayoutDescriptionMetadata.Register(context);

        
        }
        #endregion
    }

    [DontObfuscate()]
	[SwiftExposedToObjC()]
	public class WebDockManagerDescriptionModule
    {
        #region Public API

        /// <summary>
        ///	This methods registers with the TypeDescriptionContext provided the types and all their metadata for this module
        /// </summary>
        /// <param name="context">The context to use for registration.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Related modules are registered first, then event-args metadata, and the dock
            // manager's own metadata last. The layout-change and flyout event args are not listed
            // here; they are reached through the dependency list in
            // WebDockManagerDescriptionMetadata's EnsureMetadata.
            WebDockManagerLayoutDescriptionModule.Register(context);

            WebContentPaneDescriptionModule.Register(context);

            WebSplitPaneDescriptionModule.Register(context);

            WebDocumentHostDescriptionModule.Register(context);

            WebTabGroupPaneDescriptionModule.Register(context);

            WebTabHeaderElementDescriptionModule.Register(context);

            WebActivePaneEventArgsDescriptionMetadata.Register(context);

            WebFloatingPaneResizeEventArgsDescriptionMetadata.Register(context);

            WebFloatingPaneResizeMoveEventArgsDescriptionMetadata.Register(context);

            WebPaneDragEndEventArgsDescriptionMetadata.Register(context);

            WebPaneDragOverEventArgsDescriptionMetadata.Register(context);

            WebPaneDragStartEventArgsDescriptionMetadata.Register(context);

            WebPaneHeaderConnectionEventArgsDescriptionMetadata.Register(context);

            WebPaneCloseEventArgsDescriptionMetadata.Register(context);

            WebPanePinnedEventArgsDescriptionMetadata.Register(context);

            WebPaneScrollEventArgsDescriptionMetadata.Register(context);

            WebTabHeaderConnectionEventArgsDescriptionMetadata.Register(context);

            WebDockManagerDescriptionMetadata.Register(context);
        
        }
        #endregion
    }
}
