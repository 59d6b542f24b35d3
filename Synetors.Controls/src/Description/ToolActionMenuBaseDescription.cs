using System;
using System.Windows;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module class for registering the TypeDescription for ToolActions
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate()]
	public class ToolActionDescriptionModule
	{
		/// <summary>
		/// Registers the module with the given TypeDescriptionContext
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// The tool action metadata registers its event argument types; the menu base metadata
			// copies the base tool action entries into its own dictionary.
			ToolActionDescriptionMetadata.Register(context);
			ToolActionMenuBaseDescriptionMetadata.Register(context);
		}
	}

	/// <summary>
	/// A base class for generating descriptions of ToolActionMenuBase.
	/// </summary>
	[System.Runtime.CompilerServices.DontHide()]
	[System.Runtime.CompilerServices.DontObfuscate()]
	public abstract class ToolActionMenuBaseDescription : ToolActionDescription
	{
		#region Fields

		/// <summary>
		/// Holds the nested descriptions in the order assigned; null is stored as given.
		/// </summary>
		private ToolActionDescription[] _actions;

		#endregion //Fields	

		#region Constructor

		/// <summary>
		/// Creates a new ToolActionMenuBaseDescription.
		/// </summary>
		public ToolActionMenuBaseDescription()
		{
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the type for the current ToolActionMenuBase
		/// </summary>
		public override string Type
		{
			// This must match the name passed to context.Register in
			// ToolActionMenuBaseDescriptionMetadata, or the metadata will not be found for this
			// type.
			get { return "ToolActionMenuBase"; }
		}

		#region Actions

		/// <summary>
		/// Gets/sets an array of ToolActionDescriptions that the tool action menu contains.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("actions")]
		public ToolActionDescription[] Actions
		{
			get
			{
				return _actions;
			}
			set
			{
				_actions = value;
				// Passes the property name, not the client name "actions", so it must match the
				// metadata key "Actions".
				this.MarkDirty("Actions");
			}
		}
		#endregion // Actions

		#endregion //Properties
	}
}
