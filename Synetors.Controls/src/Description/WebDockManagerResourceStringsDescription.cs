/*
 * Describes a dock manager's nine label strings as a description object and registers that type
 * with a type description context. Each property setter stores its value and passes the property's
 * own name to MarkDirty. The same nine names appear as keys in the metadata dictionary, each typed
 * "String". The metadata class fills one shared static dictionary on first use. It then hands that
 * dictionary, with a constructor delegate, to the context under the same key that Type returns.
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
	/// Resource Strings class for WebDockManager.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.DontHide]
	public partial  class WebDockManagerResourceStringsDescription : Synetors.Description
	{

		#region Members

		
        /// <summary>
        /// Backing field for Close; it and the eight fields below stay null until their setters
        /// run, because the constructor assigns nothing.
        /// </summary>
        private string _close;
		
        private string _pin;
		
        private string _unpin;
		
        private string _maximize;
		
        private string _minimize;
		
        private string _moreOptions;
		
        private string _moreTabs;
		
        private string _panes;
		
        private string _documents;
		#endregion // Members
		#region Public Properties
		
		/// <summary>
		/// Returns the type of the Description object.
		/// </summary>
		public virtual string Type
		{
			// This fixed string equals the key that Register passes to
			// RegisterDescriptionConstructor and Register, so the two have to be changed together.
			get
			{
				return "WebDockManagerResourceStrings";
			}
		}

		#endregion // Public Properties

		#region Constructor
		
		/// <summary>
		/// DockManagerResourceStrings constructor.
		/// </summary>
		
		public WebDockManagerResourceStringsDescription()
		{
			
		}
		#endregion // Constructor

		#region Public Methods
		
		#endregion // Public Methods

		#region Properties
		
		/// <summary>
		/// Gets/sets the Close.
		/// </summary>
		[ClientName("close")]
		public string Close
		{
			get
			{
				return this._close;
			}
			set
			{
				this._close = value;
				// MarkDirty receives the property name as written, which matches the key
				// FillMetadata uses, not the lower-case client name given in the attribute.
				this.MarkDirty("Close");
			}
		}
		
		/// <summary>
		/// Gets/sets the Pin.
		/// </summary>
		[ClientName("pin")]
		public string Pin
		{
			get
			{
				return this._pin;
			}
			set
			{
				this._pin = value;
				this.MarkDirty("Pin");
			}
		}
		
		/// <summary>
		/// Gets/sets the Unpin.
		/// </summary>
		[ClientName("unpin")]
		public string Unpin
		{
			get
			{
				return this._unpin;
			}
			set
			{
				this._unpin = value;
				this.MarkDirty("Unpin");
			}
		}
		
		/// <summary>
		/// Gets/sets the Maximize.
		/// </summary>
		[ClientName("maximize")]
		public string Maximize
		{
			get
			{
				return this._maximize;
			}
			set
			{
				this._maximize = value;
				this.MarkDirty("Maximize");
			}
		}
		
		/// <summary>
		/// Gets/sets the Minimize.
		/// </summary>
		[ClientName("minimize")]
		public string Minimize
		{
			get
			{
				return this._minimize;
			}
			set
			{
				this._minimize = value;
				this.MarkDirty("Minimize");
			}
		}
		
		/// <summary>
		/// Gets/sets the MoreOptions.
		/// </summary>
		[ClientName("moreOptions")]
		public string MoreOptions
		{
			get
			{
				return this._moreOptions;
			}
			set
			{
				this._moreOptions = value;
				this.MarkDirty("MoreOptions");
			}
		}
		
		/// <summary>
		/// Gets/sets the MoreTabs.
		/// </summary>
		[ClientName("moreTabs")]
		public string MoreTabs
		{
			get
			{
				return this._moreTabs;
			}
			set
			{
				this._moreTabs = value;
				this.MarkDirty("MoreTabs");
			}
		}
		
		/// <summary>
		/// Gets/sets the Panes.
		/// </summary>
		[ClientName("panes")]
		public string Panes
		{
			get
			{
				return this._panes;
			}
			set
			{
				this._panes = value;
				this.MarkDirty("Panes");
			}
		}
		
		/// <summary>
		/// Gets/sets the Documents.
		/// </summary>
		[ClientName("documents")]
		public string Documents
		{
			get
			{
				return this._documents;
			}
			set
			{
				this._documents = value;
				this.MarkDirty("Documents");
			}
		}

		#endregion // Properties

		
    }


	public class WebDockManagerResourceStringsDescriptionMetadata
	{
		/// <summary>
		/// Built once and shared by every later call and every context; FillMetadata runs only
		/// while this field is null.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// When the context already reports this dictionary, the method returns here and
			// MarkSeen is skipped.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Keys that start with two underscores describe the type itself; the remaining keys
			// are property names whose values give the property's type, here "String" for all
			// nine.
			metadata["__qualifiedNameTS"] = "String:DockManagerResourceStrings";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Close"] = "String";
			metadata["Pin"] = "String";
			metadata["Unpin"] = "String";
			metadata["Maximize"] = "String";
			metadata["Minimize"] = "String";
			metadata["MoreOptions"] = "String";
			metadata["MoreTabs"] = "String";
			metadata["Panes"] = "String";
			metadata["Documents"] = "String";
		}

		public static void Register(Synetors.TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Each invocation of the delegate returns a new, empty description with every string
			// null.
			context.RegisterDescriptionConstructor("WebDockManagerResourceStrings", delegate { return new WebDockManagerResourceStringsDescription(); });
			// EnsureMetadata ran first, so _metadata is already filled when it is handed to the
			// context.
			context.Register("WebDockManagerResourceStrings", _metadata);
		}
	}
}

#pragma warning restore
