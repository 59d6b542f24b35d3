using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Generates code describing properties and methods for InputGroupItemDescription
	/// </summary>
	public class InputGroupItemDescriptionMetadata 
	{
		/// <summary>
		/// Holds only the base item's properties and is shared by every context, in the same way as
		/// the input group metadata.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// Same rule as the input group: fill once, then mark as seen once per context.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
            {
				_metadata = new Dictionary<string, string>();
				InputGroupItemDescriptionMetadata.FillMetadata(_metadata);
			}
			
			if (context.HasMetadata(_metadata))
            {
				return;
			}
			
			context.MarkSeen(_metadata);
			
		}

		
		/// <summary>
		/// The base item exposes only Name; subclasses list their own properties in their own
		/// metadata.
		/// </summary>
		internal static void FillMetadata(Dictionary<string,string> metadata)
        {
			
			// type info
			
			metadata["__qualifiedNameTS"] = "String:XInputGroupItem";
			
			// properties
			
			metadata["Name"] = "String";

		}
		
		/// <summary>
		/// Registers created Description instances from this module with the context environment
		/// </summary>
		public static void Register(TypeDescriptionContext context)
        {
			InputGroupItemDescriptionMetadata.EnsureMetadata(context);
			
			// No factory is registered here because InputGroupItemDescription is abstract and
			// cannot be created; only its metadata is recorded.
			context.Register("InputGroupItem", _metadata);
		}
	}
}
