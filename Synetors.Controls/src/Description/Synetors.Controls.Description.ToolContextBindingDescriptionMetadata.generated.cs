/*
 * Registers the ToolContextBinding descriptor and factory, first registering the
 * PropertyUpdatedEventArgs type from EnsureMetadata. The dictionary is built once and shared; on a
 * context that already reports it, EnsureMetadata returns before MarkSeen and before the dependent
 * registration, but Register still goes on to register the constructor and descriptor.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Synetors.Controls;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	public class ToolContextBindingDescriptionMetadata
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
			PropertyUpdatedEventArgsDescriptionMetadata.Register(context);
        }
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
        {
                        metadata["BindingMode"] = "ExportedType:string:ToolContextBindingMode";
            // The @names entry pairs with the BindingMode key and lists the names OneWay and
            // TwoWay, separated by a semicolon.
            metadata["BindingMode@names"] = "OneWay;TwoWay";
            metadata["ContextKey"] = "String";
            metadata["PropertyName"] = "String";
            metadata["PropertyUpdatedRef"] = "EventRef:PropertyUpdatedEventHandler:propertyUpdated";
            // The @args entry names PropertyUpdatedEventArgs, the type registered in
            // EnsureMetadata.
            metadata["PropertyUpdatedRef@args"] = "PropertyUpdatedEventArgs";

         }
		public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ToolContextBinding", () =>
			{
				return new ToolContextBindingDescription();
			});
			context.Register("ToolContextBinding", _metadata);
        }
		static ToolContextBindingDescriptionMetadata()
		{
		}
    }
}
#pragma warning restore 1591
