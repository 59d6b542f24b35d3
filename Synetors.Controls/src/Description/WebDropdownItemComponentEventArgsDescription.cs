/*
 * Describes the arguments of a dropdown item event, which carry one Detail property holding a
 * dropdown item description. The setter stores the item and reports "Detail" to MarkDirty. The
 * metadata class fills a shared dictionary with type keys and the Detail entry. After MarkSeen, it
 * registers the dropdown item type so that the type Detail refers to is known to the context.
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
	/// The description of DropdownItemComponentEventArgs.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.DontHide]
	public partial  class WebDropdownItemComponentEventArgsDescription : Synetors.Description
	{
		[System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;

		[System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "DropdownItemComponentEventArgs";
		#region Members

		
        /// <summary>
        /// Null until Detail is set, because the constructor assigns nothing.
        /// </summary>
        private WebDropdownItemDescription _detail;
		#endregion // Members
		#region Public Properties
		
		/// <summary>
		/// Returns the type of the Description object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "WebDropdownItemComponentEventArgs";
			}
		}

		#endregion // Public Properties

		#region Constructor
		
		/// <summary>
		/// WebDropdownItemComponentEventArgs constructor.
		/// </summary>
		
		public WebDropdownItemComponentEventArgsDescription()
		{
			
		}
		#endregion // Constructor

		#region Public Methods
		
		#endregion // Public Methods

		#region Properties
		
		/// <summary>
		/// Gets/sets the Detail.
		/// </summary>
		[ClientName("detail")]
		public WebDropdownItemDescription Detail
		{
			get
			{
				return this._detail;
			}
			set
			{
				this._detail = value;
				// Only reassigning Detail reports a change; changing the item object that Detail
				// already holds does not pass through this setter.
				this.MarkDirty("Detail");
			}
		}

		#endregion // Properties

		
    }


	public class WebDropdownItemComponentEventArgsDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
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
			// The item type is registered because Detail holds one, and this runs only on a pass
			// that did not return early.
			WebDropdownItemDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:DropdownItemComponentEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			// The "ExportedType:" value names the description type of the Detail property.
			metadata["Detail"] = "ExportedType:WebDropdownItem";
		}

		/// <summary>
		/// No base type is registered, because this type derives directly from
		/// Synetors.Description.
		/// </summary>
		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// With no base to register first, EnsureMetadata is the first step.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDropdownItemComponentEventArgs", delegate { return new WebDropdownItemComponentEventArgsDescription(); });
			context.Register("WebDropdownItemComponentEventArgs", _metadata);
		}
	}
}

#pragma warning restore
