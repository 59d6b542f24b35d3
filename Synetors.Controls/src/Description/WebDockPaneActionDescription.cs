/*
 * Describes one dock pane action as a description object that extends the pane drag action
 * description with an action type, a docking indicator and a target pane. Setters store the value
 * and report the property name to MarkDirty. The metadata class first registers the base type,
 * then fills a shared dictionary from the base filler plus its own keys. After MarkSeen, it
 * registers the indicator and pane description types that two of its properties refer to.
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
	/// Description for Dock Pane Action in WebDockManager.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.DontHide]
	public partial  class WebDockPaneActionDescription : WebPaneDragActionDescription
	{
		[System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;

		[System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "DockPaneAction";
		#region Members

		
        private string _actionType;
		
        private WebDockingIndicatorDescription _dockingIndicator;
		
        private WebDockManagerPaneDescription _targetPane;
		#endregion // Members
		#region Public Properties
		
		/// <summary>
		/// Returns the type of the Description object.
		/// </summary>
		public override string Type
		{
			// Overrides the base Type, so a base reference to this object still yields this type's
			// registration key.
			get
			{
				return "WebDockPaneAction";
			}
		}

		#endregion // Public Properties

		#region Constructor
		
		/// <summary>
		/// DockPaneAction constructor.
		/// </summary>
		
		public WebDockPaneActionDescription()
		{
			
		}
		#endregion // Constructor

		#region Public Methods
		
		#endregion // Public Methods

		#region Properties
		
		/// <summary>
		/// Gets/sets the ActionType.
		/// </summary>
		[ClientName("actionType")]
		public string ActionType
		{
			get
			{
				return this._actionType;
			}
			set
			{
				// ActionType is stored as a plain string; the four allowed names live only in the
				// metadata, and this setter does not check against them.
				this._actionType = value;
				this.MarkDirty("ActionType");
			}
		}
		
		/// <summary>
		/// Gets/sets the DockingIndicator.
		/// </summary>
		[ClientName("dockingIndicator")]
		public WebDockingIndicatorDescription DockingIndicator
		{
			get
			{
				return this._dockingIndicator;
			}
			set
			{
				this._dockingIndicator = value;
				this.MarkDirty("DockingIndicator");
			}
		}
		
		/// <summary>
		/// Gets/sets the TargetPane.
		/// </summary>
		[ClientName("targetPane")]
		public WebDockManagerPaneDescription TargetPane
		{
			get
			{
				return this._targetPane;
			}
			set
			{
				this._targetPane = value;
				this.MarkDirty("TargetPane");
			}
		}

		#endregion // Properties

		
    }


	public class WebDockPaneActionDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// An early return here also skips the two dependent registrations below.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			// These two types are registered because DockingIndicator and TargetPane hold them,
			// and they run only after MarkSeen.
			WebDockingIndicatorDescriptionMetadata.Register(context);
			WebDockManagerPaneDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base filler runs first, and the indexer replaces existing entries, so any key
			// the base also sets takes the value written below.
			WebPaneDragActionDescriptionMetadata.FillMetadata(metadata);
			metadata["__qualifiedNameTS"] = "String:DockPaneAction";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__skipSuffix"] = "Boolean";
			metadata["ActionType"] = "(wc:Type)ExportedType:string:PaneDragActionType";
			// The allowed ActionType names are separated by semicolons: four values, from
			// FloatPane to MoveTab.
			metadata["ActionType@names"] = "FloatPane;MoveFloatingPane;DockPane;MoveTab";
			metadata["DockingIndicator"] = "ExportedType:WebDockingIndicator";
			metadata["TargetPane"] = "ExportedType:WebDockManagerPane";
		}

		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// The base type is registered before this type's own metadata and constructor.
			WebPaneDragActionDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDockPaneAction", delegate { return new WebDockPaneActionDescription(); });
			context.Register("WebDockPaneAction", _metadata);
		}
	}
}

#pragma warning restore
