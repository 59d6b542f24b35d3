/*
 * Describes a dock manager's options, pane references and event hooks as a property bag, and
 * registers that shape with a TypeDescriptionContext. WebDockManagerDescription keeps one backing
 * field per property. Each setter stores the value and calls MarkDirty with the property's C#
 * name, which is also that property's key in the metadata table. WebDockManagerDescriptionMetadata
 * builds the table once per process. Its Register method then registers the description types the
 * table refers to, a constructor, and the table itself under "WebDockManager". EnsureMetadata must
 * run before the table is handed to the context, because _metadata is null until then.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// The class only stores values and marks them dirty; there is no validation, so any value is
    /// kept as given, including null for the object-typed properties.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebDockManagerDescription : Description
    {
        #region Constructor
        /// <summary>
        /// The constructor does no setup of its own. Every property keeps its default (false or
        /// null) until a setter runs, and those defaults are never marked dirty.
        /// </summary>
        public WebDockManagerDescription() : base() { }
        #endregion

        #region Properties

        #region Type
        /// <summary>
        /// Returns the same "WebDockManager" string that the metadata class uses as its
        /// registration key; derived types can override it.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "WebDockManager";
            }
        }
        #endregion

        #region EnableDragCursor
        /// <summary>
        /// Boolean options start as false, and reading a property never calls MarkDirty, so only
        /// assignments are recorded.
        /// </summary>
        bool _enableDragCursor;
        [ClientName("enableDragCursor")]
        public bool EnableDragCursor
        {
            get
            {
                return this._enableDragCursor;
            }
            set
            {
                this._enableDragCursor = value;
                // MarkDirty receives the C# property name, not the camelCase ClientName. That name
                // equals the property's key in FillMetadata, so a rename should change the
                // property, this string and that key together.
                base.MarkDirty("EnableDragCursor");
            }
        }
        #endregion


        #region AllowInnerDock
        bool _allowInnerDock;
        [ClientName("allowInnerDock")]
        public bool AllowInnerDock
        {
            get
            {
                return this._allowInnerDock;
            }
            set
            {
                this._allowInnerDock = value;
                base.MarkDirty("AllowInnerDock");
            }
        }
        #endregion


        #region AllowMaximize
        bool _allowMaximize;
        [ClientName("allowMaximize")]
        public bool AllowMaximize
        {
            get
            {
                return this._allowMaximize;
            }
            set
            {
                this._allowMaximize = value;
                base.MarkDirty("AllowMaximize");
            }
        }
        #endregion


        #region DraggedPane
        /// <summary>
        /// The declared type is the abstract pane description, so any assigned value is an instance
        /// of a derived class or null.
        /// </summary>
        WebDockManagerPaneDescription _draggedPane;
        [ClientName("draggedPane")]
        public WebDockManagerPaneDescription DraggedPane
        {
            get
            {
                return this._draggedPane;
            }
            set
            {
                this._draggedPane = value;
                base.MarkDirty("DraggedPane");
            }
        }
        #endregion


        #region MaximizedPane
        WebDockManagerPaneDescription _maximizedPane;
        [ClientName("maximizedPane")]
        public WebDockManagerPaneDescription MaximizedPane
        {
            get
            {
                return this._maximizedPane;
            }
            set
            {
                this._maximizedPane = value;
                base.MarkDirty("MaximizedPane");
            }
        }
        #endregion


        #region Layout
        /// <summary>
        /// Assigning a new layout marks only "Layout" dirty here. Edits made inside the layout
        /// object call MarkDirty on that object, not on this one.
        /// </summary>
        WebDockManagerLayoutDescription _layout;
        [ClientName("layout")]
        public WebDockManagerLayoutDescription Layout
        {
            get
            {
                return this._layout;
            }
            set
            {
                this._layout = value;
                base.MarkDirty("Layout");
            }
        }
        #endregion


        #region ActivePane
        /// <summary>
        /// ActivePane uses the concrete content-pane description, unlike DraggedPane and
        /// MaximizedPane, which use the abstract pane base; the metadata maps it to
        /// ExportedType:WebContentPane to match.
        /// </summary>
        WebContentPaneDescription _activePane;
        [ClientName("activePane")]
        public WebContentPaneDescription ActivePane
        {
            get
            {
                return this._activePane;
            }
            set
            {
                this._activePane = value;
                base.MarkDirty("ActivePane");
            }
        }
        #endregion


        #region AutoScrollConfig
        /// <summary>
        /// This is a nested configuration object; its metadata type, WebScrollConfig, is among the
        /// dependencies registered in EnsureMetadata.
        /// </summary>
        WebScrollConfigDescription _autoScrollConfig;
        [ClientName("autoScrollConfig")]
        public WebScrollConfigDescription AutoScrollConfig
        {
            get
            {
                return this._autoScrollConfig;
            }
            set
            {
                this._autoScrollConfig = value;
                base.MarkDirty("AutoScrollConfig");
            }
        }
        #endregion


        #region ProximityDock
        bool _proximityDock;
        [ClientName("proximityDock")]
        public bool ProximityDock
        {
            get
            {
                return this._proximityDock;
            }
            set
            {
                this._proximityDock = value;
                base.MarkDirty("ProximityDock");
            }
        }
        #endregion


        #region ResourceStrings
        /// <summary>
        /// Holds a single resource-strings description rather than individual strings; that type is
        /// registered as a dependency in EnsureMetadata.
        /// </summary>
        WebDockManagerResourceStringsDescription _resourceStrings;
        [ClientName("resourceStrings")]
        public WebDockManagerResourceStringsDescription ResourceStrings
        {
            get
            {
                return this._resourceStrings;
            }
            set
            {
                this._resourceStrings = value;
                base.MarkDirty("ResourceStrings");
            }
        }
        #endregion


        #region ShowPaneHeaders
        string _showPaneHeaders;
        [ClientName("showPaneHeaders")]
        public string ShowPaneHeaders
        {
            get
            {
                return this._showPaneHeaders;
            }
            set
            {
                this._showPaneHeaders = value;
                base.MarkDirty("ShowPaneHeaders");
            }
        }
        #endregion


        #region UnpinBehavior
        /// <summary>
        /// UnpinBehavior and CloseBehavior share the PaneActionBehavior union in metadata, so both
        /// list AllPanes and SelectedPane as their names.
        /// </summary>
        string _unpinBehavior;
        [ClientName("unpinBehavior")]
        public string UnpinBehavior
        {
            get
            {
                return this._unpinBehavior;
            }
            set
            {
                this._unpinBehavior = value;
                base.MarkDirty("UnpinBehavior");
            }
        }
        #endregion


        #region AllowSplitterDock
        bool _allowSplitterDock;
        [ClientName("allowSplitterDock")]
        public bool AllowSplitterDock
        {
            get
            {
                return this._allowSplitterDock;
            }
            set
            {
                this._allowSplitterDock = value;
                base.MarkDirty("AllowSplitterDock");
            }
        }
        #endregion


        #region AllowRootDock
        bool _allowRootDock;
        [ClientName("allowRootDock")]
        public bool AllowRootDock
        {
            get
            {
                return this._allowRootDock;
            }
            set
            {
                this._allowRootDock = value;
                base.MarkDirty("AllowRootDock");
            }
        }
        #endregion


        #region UseFixedSizeOnDock
        /// <summary>
        /// According to its metadata, this takes one of None, Vertical, Horizontal or Both.
        /// </summary>
        string _useFixedSizeOnDock;
        [ClientName("useFixedSizeOnDock")]
        public string UseFixedSizeOnDock
        {
            get
            {
                return this._useFixedSizeOnDock;
            }
            set
            {
                this._useFixedSizeOnDock = value;
                base.MarkDirty("UseFixedSizeOnDock");
            }
        }
        #endregion


        #region ShowHeaderIconOnHover
        /// <summary>
        /// According to its metadata, this takes one of None, CloseOnly, MoreOptionsOnly or All.
        /// </summary>
        string _showHeaderIconOnHover;
        [ClientName("showHeaderIconOnHover")]
        public string ShowHeaderIconOnHover
        {
            get
            {
                return this._showHeaderIconOnHover;
            }
            set
            {
                this._showHeaderIconOnHover = value;
                base.MarkDirty("ShowHeaderIconOnHover");
            }
        }
        #endregion


        #region NavigationPaneMeta
        WebPaneNavigatorMetadataDescription _navigationPaneMeta;
        [ClientName("navigationPaneMeta")]
        public WebPaneNavigatorMetadataDescription NavigationPaneMeta
        {
            get
            {
                return this._navigationPaneMeta;
            }
            set
            {
                this._navigationPaneMeta = value;
                base.MarkDirty("NavigationPaneMeta");
            }
        }
        #endregion


        #region AllowFloatingPanesResize
        bool _allowFloatingPanesResize;
        [ClientName("allowFloatingPanesResize")]
        public bool AllowFloatingPanesResize
        {
            get
            {
                return this._allowFloatingPanesResize;
            }
            set
            {
                this._allowFloatingPanesResize = value;
                base.MarkDirty("AllowFloatingPanesResize");
            }
        }
        #endregion


        #region ContainedInBoundaries
        bool _containedInBoundaries;
        [ClientName("containedInBoundaries")]
        public bool ContainedInBoundaries
        {
            get
            {
                return this._containedInBoundaries;
            }
            set
            {
                this._containedInBoundaries = value;
                base.MarkDirty("ContainedInBoundaries");
            }
        }
        #endregion


        #region DropPosition
        /// <summary>
        /// Holds a point description with double X and Y; replacing the point marks "DropPosition"
        /// dirty, but changing its coordinates marks only the point.
        /// </summary>
        WebDockManagerPointDescription _dropPosition;
        [ClientName("dropPosition")]
        public WebDockManagerPointDescription DropPosition
        {
            get
            {
                return this._dropPosition;
            }
            set
            {
                this._dropPosition = value;
                base.MarkDirty("DropPosition");
            }
        }
        #endregion


        #region DisableKeyboardNavigation
        bool _disableKeyboardNavigation;
        [ClientName("disableKeyboardNavigation")]
        public bool DisableKeyboardNavigation
        {
            get
            {
                return this._disableKeyboardNavigation;
            }
            set
            {
                this._disableKeyboardNavigation = value;
                base.MarkDirty("DisableKeyboardNavigation");
            }
        }
        #endregion


        #region ContextMenuPosition
        /// <summary>
        /// According to its metadata, this takes one of Start, Center, End or Stretch.
        /// </summary>
        string _contextMenuPosition;
        [ClientName("contextMenuPosition")]
        public string ContextMenuPosition
        {
            get
            {
                return this._contextMenuPosition;
            }
            set
            {
                this._contextMenuPosition = value;
                base.MarkDirty("ContextMenuPosition");
            }
        }
        #endregion


        #region CloseBehavior
        string _closeBehavior;
        [ClientName("closeBehavior")]
        public string CloseBehavior
        {
            get
            {
                return this._closeBehavior;
            }
            set
            {
                this._closeBehavior = value;
                base.MarkDirty("CloseBehavior");
            }
        }
        #endregion


        #region IsValidDrop
        /// <summary>
        /// This is stored like any other Boolean option; nothing in this class derives it from
        /// DropPosition or DraggedPane.
        /// </summary>
        bool _isValidDrop;
        [ClientName("isValidDrop")]
        public bool IsValidDrop
        {
            get
            {
                return this._isValidDrop;
            }
            set
            {
                this._isValidDrop = value;
                base.MarkDirty("IsValidDrop");
            }
        }
        #endregion

        #region Events (string descriptions)
        #region activePaneChanged
        /// <summary>
        /// Each event hook is a string tagged NativeProperty and sent under a client name ending in
        /// Ref. Its metadata entry has the form EventRef::eventName:customEvent. The backing field
        /// drops the Ref suffix, but both MarkDirty and the metadata key use the full property
        /// name.
        /// </summary>
        string _activePaneChanged;
        [NativeProperty]
        [ClientName("activePaneChangedRef")]
        public string ActivePaneChangedRef
        {
            get
            {
                return this._activePaneChanged;
            }
            set
            {
                this._activePaneChanged = value;
                base.MarkDirty("ActivePaneChangedRef");
            }
        }
        #endregion

        #region floatingPaneResizeEnd
        string _floatingPaneResizeEnd;
        [NativeProperty]
        [ClientName("floatingPaneResizeEndRef")]
        public string FloatingPaneResizeEndRef
        {
            get
            {
                return this._floatingPaneResizeEnd;
            }
            set
            {
                this._floatingPaneResizeEnd = value;
                base.MarkDirty("FloatingPaneResizeEndRef");
            }
        }
        #endregion

        #region floatingPaneResizeMove
        string _floatingPaneResizeMove;
        [NativeProperty]
        [ClientName("floatingPaneResizeMoveRef")]
        public string FloatingPaneResizeMoveRef
        {
            get
            {
                return this._floatingPaneResizeMove;
            }
            set
            {
                this._floatingPaneResizeMove = value;
                base.MarkDirty("FloatingPaneResizeMoveRef");
            }
        }
        #endregion

        #region floatingPaneResizeStart
        /// <summary>
        /// The floating-pane resize hooks come in three parts (start, move and end), each with its
        /// own Ref property and metadata entry.
        /// </summary>
        string _floatingPaneResizeStart;
        [NativeProperty]
        [ClientName("floatingPaneResizeStartRef")]
        public string FloatingPaneResizeStartRef
        {
            get
            {
                return this._floatingPaneResizeStart;
            }
            set
            {
                this._floatingPaneResizeStart = value;
                base.MarkDirty("FloatingPaneResizeStartRef");
            }
        }
        #endregion

        #region layoutChange
        string _layoutChange;
        [NativeProperty]
        [ClientName("layoutChangeRef")]
        public string LayoutChangeRef
        {
            get
            {
                return this._layoutChange;
            }
            set
            {
                this._layoutChange = value;
                base.MarkDirty("LayoutChangeRef");
            }
        }
        #endregion

        #region paneDragEnd
        string _paneDragEnd;
        [NativeProperty]
        [ClientName("paneDragEndRef")]
        public string PaneDragEndRef
        {
            get
            {
                return this._paneDragEnd;
            }
            set
            {
                this._paneDragEnd = value;
                base.MarkDirty("PaneDragEndRef");
            }
        }
        #endregion

        #region paneDragOver
        string _paneDragOver;
        [NativeProperty]
        [ClientName("paneDragOverRef")]
        public string PaneDragOverRef
        {
            get
            {
                return this._paneDragOver;
            }
            set
            {
                this._paneDragOver = value;
                base.MarkDirty("PaneDragOverRef");
            }
        }
        #endregion

        #region paneDragStart
        string _paneDragStart;
        [NativeProperty]
        [ClientName("paneDragStartRef")]
        public string PaneDragStartRef
        {
            get
            {
                return this._paneDragStart;
            }
            set
            {
                this._paneDragStart = value;
                base.MarkDirty("PaneDragStartRef");
            }
        }
        #endregion

        #region paneHeaderConnected
        string _paneHeaderConnected;
        [NativeProperty]
        [ClientName("paneHeaderConnectedRef")]
        public string PaneHeaderConnectedRef
        {
            get
            {
                return this._paneHeaderConnected;
            }
            set
            {
                this._paneHeaderConnected = value;
                base.MarkDirty("PaneHeaderConnectedRef");
            }
        }
        #endregion

        #region paneHeaderDisconnected
        string _paneHeaderDisconnected;
        [NativeProperty]
        [ClientName("paneHeaderDisconnectedRef")]
        public string PaneHeaderDisconnectedRef
        {
            get
            {
                return this._paneHeaderDisconnected;
            }
            set
            {
                this._paneHeaderDisconnected = value;
                base.MarkDirty("PaneHeaderDisconnectedRef");
            }
        }
        #endregion

        #region paneClose
        string _paneClose;
        [NativeProperty]
        [ClientName("paneCloseRef")]
        public string PaneCloseRef
        {
            get
            {
                return this._paneClose;
            }
            set
            {
                this._paneClose = value;
                base.MarkDirty("PaneCloseRef");
            }
        }
        #endregion

        #region panePinnedToggle
        string _panePinnedToggle;
        [NativeProperty]
        [ClientName("panePinnedToggleRef")]
        public string PanePinnedToggleRef
        {
            get
            {
                return this._panePinnedToggle;
            }
            set
            {
                this._panePinnedToggle = value;
                base.MarkDirty("PanePinnedToggleRef");
            }
        }
        #endregion

        #region paneFlyoutToggle
        string _paneFlyoutToggle;
        [NativeProperty]
        [ClientName("paneFlyoutToggleRef")]
        public string PaneFlyoutToggleRef
        {
            get
            {
                return this._paneFlyoutToggle;
            }
            set
            {
                this._paneFlyoutToggle = value;
                base.MarkDirty("PaneFlyoutToggleRef");
            }
        }
        #endregion

        #region paneScroll
        string _paneScroll;
        [NativeProperty]
        [ClientName("paneScrollRef")]
        public string PaneScrollRef
        {
            get
            {
                return this._paneScroll;
            }
            set
            {
                this._paneScroll = value;
                base.MarkDirty("PaneScrollRef");
            }
        }
        #endregion

        #region tabHeaderConnected
        string _tabHeaderConnected;
        [NativeProperty]
        [ClientName("tabHeaderConnectedRef")]
        public string TabHeaderConnectedRef
        {
            get
            {
                return this._tabHeaderConnected;
            }
            set
            {
                this._tabHeaderConnected = value;
                base.MarkDirty("TabHeaderConnectedRef");
            }
        }
        #endregion

        #region tabHeaderDisconnected
        string _tabHeaderDisconnected;
        [NativeProperty]
        [ClientName("tabHeaderDisconnectedRef")]
        public string TabHeaderDisconnectedRef
        {
            get
            {
                return this._tabHeaderDisconnected;
            }
            set
            {
                this._tabHeaderDisconnected = value;
                base.MarkDirty("TabHeaderDisconnectedRef");
            }
        }
        #endregion
        #endregion
        #endregion
    }

    /// <summary>
    /// Keeps one shared table that maps each property name to a type string, and registers that
    /// table, along with every description type it refers to, with a context.
    /// </summary>
    public class WebDockManagerDescriptionMetadata
	{
		#region Private Members
		/// <summary>
		/// The table is static and created lazily, so every context receives this same dictionary
		/// instance through HasMetadata, MarkSeen and Register.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// Setup happens in two stages: the table is created once per process, then dependencies
		/// are registered once per context.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// The first call anywhere creates and fills the table; later calls reuse the filled
			// instance.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// This is a per-context guard: if the context already reports this table, the
			// dependency registrations below are skipped.
			if (context.HasMetadata(_metadata))
				return;

			// The table is marked before the nested Register calls. If one of those calls leads
			// back here on the same context, the check above stops the repeat instead of
			// recursing.
			context.MarkSeen(_metadata);

			// Registers the description types named by ExportedType entries (pane, layout, content
			// pane, scroll config, resource strings, navigator metadata and point), then the
			// event-args description types.
			WebDockManagerPaneDescriptionMetadata.Register(context);
			WebDockManagerLayoutDescriptionMetadata.Register(context);
			WebContentPaneDescriptionMetadata.Register(context);
			WebScrollConfigDescriptionMetadata.Register(context);
			WebDockManagerResourceStringsDescriptionMetadata.Register(context);
			WebPaneNavigatorMetadataDescriptionMetadata.Register(context);
			WebDockManagerPointDescriptionMetadata.Register(context);
			WebActivePaneEventArgsDescriptionMetadata.Register(context);
			WebFloatingPaneResizeEventArgsDescriptionMetadata.Register(context);
			WebFloatingPaneResizeMoveEventArgsDescriptionMetadata.Register(context);
			WebLayoutChangeEventArgsDescriptionMetadata.Register(context);
			WebPaneDragEndEventArgsDescriptionMetadata.Register(context);
			WebPaneDragOverEventArgsDescriptionMetadata.Register(context);
			WebPaneDragStartEventArgsDescriptionMetadata.Register(context);
			WebPaneHeaderConnectionEventArgsDescriptionMetadata.Register(context);
			WebPaneCloseEventArgsDescriptionMetadata.Register(context);
			WebPanePinnedEventArgsDescriptionMetadata.Register(context);
			WebPaneFlyoutEventArgsDescriptionMetadata.Register(context);
			WebPaneScrollEventArgsDescriptionMetadata.Register(context);
			WebTabHeaderConnectionEventArgsDescriptionMetadata.Register(context);

		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // Keys starting with a double underscore describe the type itself; none of them
            // matches a property of the description class.
            metadata["__qualifiedNameTS"] = "String:DockManager";
            metadata["__tagNameWC"] = "String:igc-dockmanager";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["EnableDragCursor"] = "Boolean";
            metadata["AllowInnerDock"] = "Boolean";
            metadata["AllowMaximize"] = "Boolean";
            metadata["DraggedPane"] = "ExportedType:WebDockManagerPane";
            metadata["MaximizedPane"] = "ExportedType:WebDockManagerPane";
            metadata["Layout"] = "ExportedType:WebDockManagerLayout";
            metadata["ActivePane"] = "ExportedType:WebContentPane";
            metadata["AutoScrollConfig"] = "ExportedType:WebScrollConfig";
            metadata["ProximityDock"] = "Boolean";
            metadata["ResourceStrings"] = "ExportedType:WebDockManagerResourceStrings";
            // A string-union option uses three entries: its exported union type, the
            // semicolon-separated @stringUnion list (here WebComponents and React), and the
            // semicolon-separated allowed values in @names.
            metadata["ShowPaneHeaders"] = "ExportedType:string:DockManagerShowPaneHeaders";
            metadata["ShowPaneHeaders@stringUnion"] = "WebComponents;React";
            metadata["ShowPaneHeaders@names"] = "Always;OnHoverOnly";
            metadata["UnpinBehavior"] = "ExportedType:string:PaneActionBehavior";
            metadata["UnpinBehavior@stringUnion"] = "WebComponents;React";
            metadata["UnpinBehavior@names"] = "AllPanes;SelectedPane";
            metadata["AllowSplitterDock"] = "Boolean";
            metadata["AllowRootDock"] = "Boolean";
            metadata["UseFixedSizeOnDock"] = "ExportedType:string:DockManagerUseFixedSizeOnDock";
            metadata["UseFixedSizeOnDock@stringUnion"] = "WebComponents;React";
            metadata["UseFixedSizeOnDock@names"] = "None;Vertical;Horizontal;Both";
            metadata["ShowHeaderIconOnHover"] = "ExportedType:string:DockManagerShowHeaderIconOnHover";
            metadata["ShowHeaderIconOnHover@stringUnion"] = "WebComponents;React";
            metadata["ShowHeaderIconOnHover@names"] = "None;CloseOnly;MoreOptionsOnly;All";
            metadata["NavigationPaneMeta"] = "ExportedType:WebPaneNavigatorMetadata";
            metadata["AllowFloatingPanesResize"] = "Boolean";
            metadata["ContainedInBoundaries"] = "Boolean";
            metadata["DropPosition"] = "ExportedType:WebDockManagerPoint";
            metadata["DisableKeyboardNavigation"] = "Boolean";
            metadata["ContextMenuPosition"] = "ExportedType:string:ContextMenuPosition";
            metadata["ContextMenuPosition@stringUnion"] = "WebComponents;React";
            metadata["ContextMenuPosition@names"] = "Start;Center;End;Stretch";
            // CloseBehavior reuses the PaneActionBehavior union already declared for
            // UnpinBehavior, and its @names list is the same.
            metadata["CloseBehavior"] = "ExportedType:string:PaneActionBehavior";
            metadata["CloseBehavior@stringUnion"] = "WebComponents;React";
            metadata["CloseBehavior@names"] = "AllPanes;SelectedPane";
            metadata["IsValidDrop"] = "Boolean";
            // Event entries are keyed by the Ref property names, and the middle segment is the
            // client event name; for example, PaneCloseRef maps to paneClose.
            metadata["ActivePaneChangedRef"] = "EventRef::activePaneChanged:customEvent";
            metadata["FloatingPaneResizeEndRef"] = "EventRef::floatingPaneResizeEnd:customEvent";
            metadata["FloatingPaneResizeMoveRef"] = "EventRef::floatingPaneResizeMove:customEvent";
            metadata["FloatingPaneResizeStartRef"] = "EventRef::floatingPaneResizeStart:customEvent";
            metadata["LayoutChangeRef"] = "EventRef::layoutChange:customEvent";
            metadata["PaneDragEndRef"] = "EventRef::paneDragEnd:customEvent";
            metadata["PaneDragOverRef"] = "EventRef::paneDragOver:customEvent";
            metadata["PaneDragStartRef"] = "EventRef::paneDragStart:customEvent";
            metadata["PaneHeaderConnectedRef"] = "EventRef::paneHeaderConnected:customEvent";
            metadata["PaneHeaderDisconnectedRef"] = "EventRef::paneHeaderDisconnected:customEvent";
            metadata["PaneCloseRef"] = "EventRef::paneClose:customEvent";
            metadata["PanePinnedToggleRef"] = "EventRef::panePinnedToggle:customEvent";
            metadata["PaneFlyoutToggleRef"] = "EventRef::paneFlyoutToggle:customEvent";
            metadata["PaneScrollRef"] = "EventRef::paneScroll:customEvent";
            metadata["TabHeaderConnectedRef"] = "EventRef::tabHeaderConnected:customEvent";
            metadata["TabHeaderDisconnectedRef"] = "EventRef::tabHeaderDisconnected:customEvent";
		}
		#endregion

		#region Public API

		/// <summary>
		/// This method uses the TypeDescriptionContext to register the metadata as well as the description types included in the metadata for this description
		/// </summary>
		/// <param name="context">The context to use for registration.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// This call must come first: it creates _metadata, which is null before the first
			// call, and registers the dependent types for this context.
			EnsureMetadata(context);

			// Registers a factory lambda for the name "WebDockManager"; each time the lambda runs,
			// it returns a new, empty description.
			context.RegisterDescriptionConstructor("WebDockManager", () => new WebDockManagerDescription());

			// Unlike the work inside EnsureMetadata, this call and the constructor registration
			// are not guarded, so calling Register twice on one context runs both again.
			context.Register("WebDockManager", _metadata);
		}
        #endregion
    }
}
