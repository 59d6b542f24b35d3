/*
 * Registers a dropdown header type that has no properties of its own. The description only
 * supplies its type key. The metadata class builds a shared dictionary of four type-level keys,
 * including the element tag name. It registers that dictionary and a constructor delegate under
 * the type key.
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
	/// Description for the Dropdown Header
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.DontHide]
	public partial  class WebDropdownHeaderDescription : Synetors.Description
	{

		#region Public Properties
		
		/// <summary>
		/// Returns the type of the Description object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				// Must match the key used in Register, which links this description to its
				// metadata.
				return "WebDropdownHeader";
			}
		}

		#endregion // Public Properties

		#region Constructor
		
		/// <summary>
		/// WebDropdownHeader constructor.
		/// </summary>
		
		public WebDropdownHeaderDescription()
		{
			
		}
		#endregion // Constructor

		#region Public Methods
		
		#endregion // Public Methods

		#region Properties

		#endregion // Properties

		
    }


	public class WebDropdownHeaderDescriptionMetadata
	{
		/// <summary>
		/// A single dictionary per process; FillMetadata writes its four entries the first time it
		/// is needed.
		/// </summary>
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

			// Marking is the last step, because the header has no properties that would pull in
			// other types.
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:DropdownHeader";
			// The element tag name for the header, in the same "String:" form as the qualified
			// name above.
			metadata["__tagNameWC"] = "String:igc-dropdown-header";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(Synetors.TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Each time the delegate runs, it creates a header description with no state beyond
			// its type.
			context.RegisterDescriptionConstructor("WebDropdownHeader", delegate { return new WebDropdownHeaderDescription(); });
			context.Register("WebDropdownHeader", _metadata);
		}
	}
}

#pragma warning restore
