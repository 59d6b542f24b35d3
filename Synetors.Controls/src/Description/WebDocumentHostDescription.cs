/*
 * Describes a document host pane as a description object that extends the dock manager pane
 * description with an id, a pane type, a root split pane and a size. Setters store the value and
 * report the property name to MarkDirty. The metadata class builds one shared dictionary from the
 * base pane filler, then adds this type's keys, and finally adds one extra flag through
 * RegisterOtherMetadata. Registration puts the base pane type first, then this type, and registers
 * the split pane type that RootPane refers to.
 */
using Synetors.Controls.Description;
using Synetors;
using System.Collections.Generic;
#region Synetors Source Cleanup Region

#pragma warning disable
#endregion

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description for a container which contains documents in WebDockManager.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.DontHide]
	public partial  class WebDocumentHostDescription : WebDockManagerPaneDescription
	{
		[System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;

		[System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "DocumentHost";
		#region Members

		
        private string _id;
		
        private string _paneType;
		
        private WebSplitPaneDescription _rootPane;
		
        /// <summary>
        /// A double, so Size reads 0 until it is set, unlike the reference fields above, which read
        /// null.
        /// </summary>
        private double _size;
		#endregion // Members
		#region Public Properties
		
		/// <summary>
		/// Returns the type of the Description object.
		/// </summary>
		public override string Type
		{
			get
			{
				return "WebDocumentHost";
			}
		}

		#endregion // Public Properties

		#region Constructor
		
		/// <summary>
		/// DocumentHost constructor.
		/// </summary>
		
		public WebDocumentHostDescription()
		{
			
		}
		#endregion // Constructor

		#region Public Methods
		
		#endregion // Public Methods

		#region Properties
		
		/// <summary>
		/// Gets/sets the Id.
		/// </summary>
		[ClientName("id")]
		public string Id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
				// Id is stored as given; the setter checks neither uniqueness nor emptiness.
				this.MarkDirty("Id");
			}
		}
		
		/// <summary>
		/// Gets/sets the PaneType.
		/// </summary>
		[ClientName("paneType")]
		public string PaneType
		{
			get
			{
				return this._paneType;
			}
			set
			{
				this._paneType = value;
				this.MarkDirty("PaneType");
			}
		}
		
		/// <summary>
		/// Gets/sets the RootPane.
		/// </summary>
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
				this.MarkDirty("RootPane");
			}
		}
		
		/// <summary>
		/// Gets/sets the Size.
		/// </summary>
		[ClientName("size")]
		public double Size
		{
			get
			{
				return this._size;
			}
			set
			{
				this._size = value;
				this.MarkDirty("Size");
			}
		}

		#endregion // Properties

		
    }


	public class WebDocumentHostDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// Called as the last step of FillMetadata, so this key is written after, and overrides,
		/// anything set earlier.
		/// </summary>
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			metadata["__preferUnsuffixed"] = "Boolean";
		}

		private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			// The split pane type is registered because RootPane holds one, and only after
			// MarkSeen has run for this dictionary.
			WebSplitPaneDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base pane keys are written first; the lines below replace any of them that share
			// a key.
			WebDockManagerPaneDescriptionMetadata.FillMetadata(metadata);
			metadata["__qualifiedNameTS"] = "String:DocumentHost";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			// Unlike the resource strings type, this type also records __marshalByValue in its
			// metadata, matching the static flag declared on the class.
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Id"] = "String";
			metadata["PaneType"] = "(wc:Type)ExportedType:string:DockManagerPaneType";
			// Four names separated by semicolons; DocumentHost is one of them, next to SplitPane,
			// ContentPane and TabGroupPane.
			metadata["PaneType@names"] = "SplitPane;ContentPane;TabGroupPane;DocumentHost";
			metadata["RootPane"] = "ExportedType:WebSplitPane";
			metadata["Size"] = "Number:double";
			RegisterOtherMetadata(metadata);
		}

		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// The base pane type is registered before EnsureMetadata builds this dictionary.
			WebDockManagerPaneDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDocumentHost", delegate { return new WebDocumentHostDescription(); });
			context.Register("WebDocumentHost", _metadata);
		}
	}
}

#pragma warning restore
