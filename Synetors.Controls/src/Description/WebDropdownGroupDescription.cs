/*
 * Registers a dropdown group type that has no properties of its own. The description only reports
 * its type key. The metadata class fills one shared dictionary with type-level keys, including a
 * web component tag name, and registers it with a constructor delegate under that key.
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
	/// Description for the Dropdown Group
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.DontHide]
	public partial  class WebDropdownGroupDescription : Synetors.Description
	{

		#region Public Properties
		
		/// <summary>
		/// Returns the type of the Description object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				// This value equals the key passed to both registration calls in Register.
				return "WebDropdownGroup";
			}
		}

		#endregion // Public Properties

		#region Constructor
		
		/// <summary>
		/// WebDropdownGroup constructor.
		/// </summary>
		
		public WebDropdownGroupDescription()
		{
			
		}
		#endregion // Constructor

		#region Public Methods
		
		#endregion // Public Methods

		#region Properties

		#endregion // Properties

		
    }


	public class WebDropdownGroupDescriptionMetadata
	{
		/// <summary>
		/// Created and filled on the first EnsureMetadata call, then reused for every context after
		/// that.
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

			// No dependent types follow MarkSeen, because the group declares no properties.
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:DropdownGroup";
			// Records the element tag name for the group; the value uses the "String:" form like
			// the other string entries.
			metadata["__tagNameWC"] = "String:igc-dropdown-group";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// EnsureMetadata runs first so the dictionary exists before it is registered.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDropdownGroup", delegate { return new WebDropdownGroupDescription(); });
			context.Register("WebDropdownGroup", _metadata);
		}
	}
}

#pragma warning restore
