/*
 * Registers the VerticalSeparatorCellInfo type with a TypeDescriptionContext, reusing the CellInfo
 * metadata unchanged, and defines a description object that adds no properties and only reports
 * its type name.
 */
using System;

#region Module Metadata
namespace Synetors.Controls.Description {
	
	public class VerticalSeparatorCellInfoDescriptionMetadata	{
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

			// No dependent types are registered after marking, so this only records the dictionary
			// for the context.
			context.MarkSeen(_metadata);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<System.String, System.String> metadata)
		{
			// No keys are added, so the dictionary holds exactly the entries
			// CellInfoDescriptionMetadata.FillMetadata writes.
			CellInfoDescriptionMetadata.FillMetadata(metadata);
		}

		public static void Register(TypeDescriptionContext context)
		{
			// Base registration comes first; EnsureMetadata must precede context.Register because
			// _metadata is null before its first call.
			CellInfoDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("VerticalSeparatorCellInfo", () => new VerticalSeparatorCellInfoDescription());
			context.Register("VerticalSeparatorCellInfo", _metadata);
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
	public class VerticalSeparatorCellInfoDescription : CellInfoDescription 
	{
		public override System.String Type
		{
			get
			{
return "VerticalSeparatorCellInfo";
			}
		}

		public VerticalSeparatorCellInfoDescription() : base()
		{
		}

		[System.Runtime.CompilerServices.DontObfuscate]
		private static System.Boolean __marshalByValue = true;

		[System.Runtime.CompilerServices.DontObfuscate]
		private static System.String __marshalByValueAlias = "VerticalSeparatorCellModel";

	}
}
#endregion
