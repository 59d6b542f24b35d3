/*
 * Describes a dock manager content pane as a set of string, bool and double properties. Each
 * property setter stores its value and reports the change to MarkDirty, and each property carries
 * a ClientName. A static metadata dictionary is built by first copying the base pane's entries and
 * then adding or overwriting this type's own tags. Registration goes through the module class into
 * WebContentPaneDescriptionMetadata.Register. That method registers the base pane type, fills this
 * type's metadata, and then registers a factory and the dictionary under "WebContentPane".
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Generic;
namespace Synetors.Controls.Description
{
    using Description = Synetors.Controls.Description.Description;
    using TypeDescriptionContext = Synetors.Controls.Description.TypeDescriptionContext;
    using ApexDependencyProperty = Synetors.Controls.Description.ApexDependencyProperty;
    using ApexDependencyObject = Synetors.Controls.Description.ApexDependencyObject;
    using Utilities = Synetors.Controls.Description.Utilities;
    using WeakMap = Synetors.Controls.Description.WeakMap;
    using WatermarkTextBox = Synetors.Controls.Description.WatermarkTextBox;
    using DescriptionCollection = Synetors.Controls.Description.DescriptionCollection;
    using DescriptionModule = Synetors.Controls.Description.DescriptionModule;

    /// <summary>
    /// Describes a content pane within the dock manager.
    /// </summary>
    [SwiftExposedToObjCAttribute]  
    [DontObfuscateAttribute]
    public class WebContentPaneDescriptionModule {
    	/// <summary>
    	/// Delegates entirely to the metadata class, so calling either Register method gives the
    	/// same result.
    	/// </summary>
    	public static void Register(TypeDescriptionContext context) {
    		WebContentPaneDescriptionMetadata.Register(context);
    	}
    
    }
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebContentPaneDescription : WebDockManagerPaneDescription {
    
    
    	#region Properties 
    
    	/// <summary>
    	/// Every string field starts as null, each bool as false and each double as 0 until its
    	/// setter runs.
    	/// </summary>
    	string _id;
    	[ClientName("id")]
    	public string Id {
    		get { return _id; }
    		set { _id = value; MarkDirty("Id"); }
    	}
    
    	string _paneType;
    	[ClientName("paneType")]
    	public string PaneType {
    		// Holds plain text, but the metadata describes it as an exported string type whose
    		// allowed names are listed in PaneType@names.
    		get { return _paneType; }
    		set { _paneType = value; MarkDirty("PaneType"); }
    	}
    
    	string _contentId;
    	[ClientName("contentId")]
    	public string ContentId {
    		get { return _contentId; }
    		set { _contentId = value; MarkDirty("ContentId"); }
    	}
    
    	string _header;
    	[ClientName("header")]
    	public string Header {
    		get { return _header; }
    		set { _header = value; MarkDirty("Header"); }
    	}
    
    	string _headerId;
    	[ClientName("headerId")]
    	public string HeaderId {
    		get { return _headerId; }
    		set { _headerId = value; MarkDirty("HeaderId"); }
    	}
    
    	string _tabHeaderId;
    	[ClientName("tabHeaderId")]
    	public string TabHeaderId {
    		get { return _tabHeaderId; }
    		set { _tabHeaderId = value; MarkDirty("TabHeaderId"); }
    	}
    
    	string _unpinnedHeaderId;
    	[ClientName("unpinnedHeaderId")]
    	public string UnpinnedHeaderId {
    		get { return _unpinnedHeaderId; }
    		set { _unpinnedHeaderId = value; MarkDirty("UnpinnedHeaderId"); }
    	}
    
    	string _floatingHeaderId;
    	[ClientName("floatingHeaderId")]
    	public string FloatingHeaderId {
    		get { return _floatingHeaderId; }
    		set { _floatingHeaderId = value; MarkDirty("FloatingHeaderId"); }
    	}
    
    	double _size;
    	[ClientName("size")]
    	public double Size {
    		get { return _size; }
    		// Like every setter here, it assigns before calling MarkDirty, and the name passed
    		// matches the property's metadata key.
    		set { _size = value; MarkDirty("Size"); }
    	}
    
    	bool _allowClose;
    	[ClientName("allowClose")]
    	public bool AllowClose {
    		get { return _allowClose; }
    		set { _allowClose = value; MarkDirty("AllowClose"); }
    	}
    
    	bool _allowMaximize;
    	[ClientName("allowMaximize")]
    	public bool AllowMaximize {
    		get { return _allowMaximize; }
    		set { _allowMaximize = value; MarkDirty("AllowMaximize"); }
    	}
    
    	bool _allowPinning;
    	[ClientName("allowPinning")]
    	public bool AllowPinning {
    		get { return _allowPinning; }
    		set { _allowPinning = value; MarkDirty("AllowPinning"); }
    	}
    
    	bool _allowDocking;
    	[ClientName("allowDocking")]
    	public bool AllowDocking {
    		get { return _allowDocking; }
    		set { _allowDocking = value; MarkDirty("AllowDocking"); }
    	}
    
    	bool _acceptsInnerDock;
    	[ClientName("acceptsInnerDock")]
    	public bool AcceptsInnerDock {
    		get { return _acceptsInnerDock; }
    		set { _acceptsInnerDock = value; MarkDirty("AcceptsInnerDock"); }
    	}
    
    	bool _allowFloating;
    	[ClientName("allowFloating")]
    	public bool AllowFloating {
    		get { return _allowFloating; }
    		set { _allowFloating = value; MarkDirty("AllowFloating"); }
    	}
    
    	double _unpinnedSize;
    	[ClientName("unpinnedSize")]
    	public double UnpinnedSize {
    		get { return _unpinnedSize; }
    		set { _unpinnedSize = value; MarkDirty("UnpinnedSize"); }
    	}
    
    	bool _isPinned;
    	[ClientName("isPinned")]
    	public bool IsPinned {
    		get { return _isPinned; }
    		set { _isPinned = value; MarkDirty("IsPinned"); }
    	}
    
    	bool _isMaximized;
    	[ClientName("isMaximized")]
    	public bool IsMaximized {
    		get { return _isMaximized; }
    		set { _isMaximized = value; MarkDirty("IsMaximized"); }
    	}
    
    	string _unpinnedLocation;
    	[ClientName("unpinnedLocation")]
    	public string UnpinnedLocation {
    		// A string whose metadata lists four names and two @stringUnion targets.
    		get { return _unpinnedLocation; }
    		set { _unpinnedLocation = value; MarkDirty("UnpinnedLocation"); }
    	}
    
    	bool _hidden;
    	[ClientName("hidden")]
    	public bool Hidden {
    		get { return _hidden; }
    		set { _hidden = value; MarkDirty("Hidden"); }
    	}
    
    	bool _disabled;
    	[ClientName("disabled")]
    	public bool Disabled {
    		get { return _disabled; }
    		set { _disabled = value; MarkDirty("Disabled"); }
    	}
    
    	bool _documentOnly;
    	[ClientName("documentOnly")]
    	public bool DocumentOnly {
    		get { return _documentOnly; }
    		set { _documentOnly = value; MarkDirty("DocumentOnly"); }
    	}
    
    	double _minResizeWidth;
    	[ClientName("minResizeWidth")]
    	public double MinResizeWidth {
    		get { return _minResizeWidth; }
    		set { _minResizeWidth = value; MarkDirty("MinResizeWidth"); }
    	}
    
    	double _minResizeHeight;
    	[ClientName("minResizeHeight")]
    	public double MinResizeHeight {
    		get { return _minResizeHeight; }
    		set { _minResizeHeight = value; MarkDirty("MinResizeHeight"); }
    	}
    	#endregion
    	/// <summary>
    	/// Overrides the base pane's Type, and returns the same key that Register uses for the
    	/// factory and metadata.
    	/// </summary>
    	public override string Type { get { return "WebContentPane"; } }
        [DontObfuscateAttribute]  
    	static bool __marshalByValue = true;
        /// <summary>
        /// Equals the text after String: in the __qualifiedNameTS entry.
        /// </summary>
        [DontObfuscateAttribute]  
    	static string __marshalByValueAlias = "ContentPane";
    
    
    
    	public WebContentPaneDescription() {
    
    	}
    
    
    }
    
    public class WebContentPaneDescriptionMetadata {
    	static Dictionary<string, string> _metadata;
    	/// <summary>
    	/// Fills the dictionary on the first call only, so the base pane's entries are copied in
    	/// just once. MarkSeen runs only for a context where HasMetadata is false.
    	/// </summary>
    	static void EnsureMetadata(TypeDescriptionContext context) {
    	  if (_metadata == null) {
    	    _metadata = new Dictionary<string, string>();
    	    FillMetadata(_metadata);
    	  }
    	  if (context.HasMetadata(_metadata))
    		return;
    
    	  context.MarkSeen(_metadata);
    	}
    	#region Members 
    
    	/// <summary>
    	/// Called last in FillMetadata, so this entry is written after both the base pane's entries
    	/// and this type's own.
    	/// </summary>
    	private static void RegisterOtherMetadata(Dictionary<string, string> metadata) {
    		metadata["__preferUnsuffixed"] = "Boolean";
    	}
    
    	internal static void FillMetadata(Dictionary<string, string> metadata)
    	{
			// Must run before the lines below, because the Dictionary indexer overwrites existing
			// keys. Any key that also appears in the base, such as __qualifiedNameTS, therefore
			// ends up with this type's value.
			WebDockManagerPaneDescriptionMetadata.FillMetadata(metadata);
    		metadata["__qualifiedNameTS"] = "String:ContentPane";
    		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
    		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
    		metadata["__marshalByValue"] = "Boolean";
    		metadata["__skipSuffix"] = "Boolean";
    		metadata["Id"] = "String";
    		metadata["PaneType"] = "(wc:Type)ExportedType:string:DockManagerPaneType";
    		// Semicolon-separated list; it holds four names: SplitPane, ContentPane, TabGroupPane
    		// and DocumentHost.
    		metadata["PaneType@names"] = "SplitPane;ContentPane;TabGroupPane;DocumentHost";
    		metadata["ContentId"] = "String";
    		metadata["Header"] = "String";
    		metadata["HeaderId"] = "String";
    		metadata["TabHeaderId"] = "String";
    		metadata["UnpinnedHeaderId"] = "String";
    		metadata["FloatingHeaderId"] = "String";
    		metadata["Size"] = "Number:double";
    		metadata["AllowClose"] = "Boolean";
    		metadata["AllowMaximize"] = "Boolean";
    		metadata["AllowPinning"] = "Boolean";
    		metadata["AllowDocking"] = "Boolean";
    		metadata["AcceptsInnerDock"] = "Boolean";
    		metadata["AllowFloating"] = "Boolean";
    		metadata["UnpinnedSize"] = "Number:double";
    		metadata["IsPinned"] = "Boolean";
    		metadata["IsMaximized"] = "Boolean";
    		metadata["UnpinnedLocation"] = "ExportedType:string:UnpinnedLocation";
    		// Both entries are semicolon-separated: two union targets here, and four location
    		// names on the next line.
    		metadata["UnpinnedLocation@stringUnion"] = "WebComponents;React";
    		metadata["UnpinnedLocation@names"] = "Top;Bottom;Left;Right";
    		metadata["Hidden"] = "Boolean";
    		metadata["Disabled"] = "Boolean";
    		metadata["DocumentOnly"] = "Boolean";
    		metadata["MinResizeWidth"] = "Number:double";
    		metadata["MinResizeHeight"] = "Number:double";
    		RegisterOtherMetadata(metadata);
    	}
    	#endregion 
    
    	public static void Register(TypeDescriptionContext context) {
			// Registers the base pane type before this one, and that call runs each time, not only
			// the first.
			WebDockManagerPaneDescriptionMetadata.Register(context);
    		EnsureMetadata(context);
    		// The factory and the dictionary share the name "WebContentPane"; _metadata is
    		// non-null here because EnsureMetadata has just run.
    		context.RegisterDescriptionConstructor("WebContentPane", () => { return new WebContentPaneDescription(); });
    		context.Register("WebContentPane", _metadata);
    	}
    
    }
    
}
