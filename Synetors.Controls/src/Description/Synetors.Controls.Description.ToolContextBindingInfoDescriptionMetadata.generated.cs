/*
 * Registers the ToolContextBindingInfo descriptor and factory with a TypeDescriptionContext. It
 * depends on no other description type, so EnsureMetadata only builds the shared dictionary on
 * first use and marks it seen on each context that does not already report it.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Synetors.Controls;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	public class ToolContextBindingInfoDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;
		
		static void EnsureMetadata(TypeDescriptionContext context)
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
                        // The same BindingMode entries as the ToolContextBinding metadata, plus a
                        // Boolean __marshalByValue entry and no event reference.
                        metadata["__marshalByValue"] = "Boolean";
            metadata["ContextKey"] = "String";
            metadata["PropertyName"] = "String";
            metadata["BindingMode"] = "ExportedType:string:ToolContextBindingMode";
            metadata["BindingMode@names"] = "OneWay;TwoWay";

         }
		public static void Register(TypeDescriptionContext context)
        {
			// EnsureMetadata must come first so _metadata is not null when passed on.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ToolContextBindingInfo", () =>
			{
				return new ToolContextBindingInfoDescription();
			});
			context.Register("ToolContextBindingInfo", _metadata);
        }
		static ToolContextBindingInfoDescriptionMetadata()
		{
		}
    }
}
#pragma warning restore 1591
