/*
 * Describes a dropdown item as a description that extends the base option-like description and
 * adds no properties of its own, only overriding the type key. The metadata class merges the base
 * option filler with its own type-level keys and tag name. Registration puts the base option type
 * first, then this type's dictionary and constructor.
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
	/// A configuration object that's used to describe an IgcDropdownItem
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.DontHide]
	public partial  class WebDropdownItemDescription : WebBaseOptionLikeDescription
	{

		#region Public Properties
		
		/// <summary>
		/// Returns the type of the Description object.
		/// </summary>
		public override string Type
		{
			get
			{
				// Overrides the base Type, so this item registers and reports under its own key
				// and not under the base key.
				return "WebDropdownItem";
			}
		}

		#endregion // Public Properties

		#region Constructor
		
		/// <summary>
		/// WebDropdownItem constructor.
		/// </summary>
		
		public WebDropdownItemDescription()
		{
			
		}
		#endregion // Constructor

		#region Public Methods
		
		#endregion // Public Methods

		#region Properties

		#endregion // Properties

		
    }


	public class WebDropdownItemDescriptionMetadata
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

			// No dependent types are registered here; the item's properties, if any, come from the
			// base type, which Register handles.
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base option keys are merged first; the four entries below override any of them
			// that share a name.
			WebBaseOptionLikeDescriptionMetadata.FillMetadata(metadata);
			metadata["__qualifiedNameTS"] = "String:DropdownItem";
			metadata["__tagNameWC"] = "String:igc-dropdown-item";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// Registering the base type first means it is already registered by the time this
			// type's metadata is added.
			WebBaseOptionLikeDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDropdownItem", delegate { return new WebDropdownItemDescription(); });
			context.Register("WebDropdownItem", _metadata);
		}
	}
}

#pragma warning restore
