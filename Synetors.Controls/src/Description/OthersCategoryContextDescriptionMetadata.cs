/*
 * Registers OthersCategoryContext with two entries, the __marshalByValue flag typed Boolean and
 * ItemsRef, and then records a constructor. No base type is registered first.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
	public class OthersCategoryContextDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			
			context.MarkSeen(_metadata);
		}
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__marshalByValue"] = "Boolean";
			// ItemsRef is described as a DataRef of object, with a parenthesized prefix naming
			// Items twice; the string is stored exactly as written.
			metadata["ItemsRef"] = "(w:Items,p:Items)DataRef:object";
		}

		public static void Register(TypeDescriptionContext context)
		{
			
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("OthersCategoryContext", () =>
            {
                return new OthersCategoryContextDescription();
            });
			context.Register("OthersCategoryContext", _metadata);
		}
	}
}
