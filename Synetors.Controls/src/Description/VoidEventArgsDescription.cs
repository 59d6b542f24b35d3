/*
 * Registers the VoidEventArgs type, which has no properties of its own, and defines a description
 * that only reports its type name.
 */
using System;

#region Module Metadata
namespace Synetors.Controls.Description {
	
	public class VoidEventArgsDescriptionMetadata	{
		static System.Collections.Generic.Dictionary<System.String, System.String> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<System.String, System.String>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<System.String, System.String> metadata)
		{
			// Only double-underscore keys are written, and no property here matches them; no base
			// FillMetadata is called, so the dictionary holds just these two entries.
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// No base registration precedes EnsureMetadata, since the description derives directly
			// from Description.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("VoidEventArgs", () => new VoidEventArgsDescription());
			context.Register("VoidEventArgs", _metadata);
		}
	}
}
#endregion
#region Module Description
namespace Synetors.Controls.Description {

	/// <summary>
	/// Defines the descriptive metadata associated with this class for use by the <see cref="TypeDescriptionContext"/> for serialization of markup with keys corresponding to those used in the markup serialization.
	/// </summary>
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class VoidEventArgsDescription : Description 
	{
		public virtual System.String Type
		{
			get
			{
return "VoidEventArgs";
			}
		}

		public VoidEventArgsDescription() : base()
		{
		}

	}
}
#endregion
