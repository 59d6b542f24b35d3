/*
 * Builds and registers the metadata for the cancelable row data event arguments, filled once into
 * a static dictionary. Unlike the plain web component types, its entries place it in the grids
 * package with separate import paths for the override and for the types. The first registration
 * with a context also registers the detail type's metadata.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Markup;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;
    
    
    public class WebRowDataCancelableEventArgsDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebRowDataCancelableEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // Runs after marking, so the type named by the Detail entry is registered along with
            // these arguments, and any re-entry finds this dictionary already marked.
            WebRowDataCancelableEventArgsDetailDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:RowDataCancelableEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            // The override import path and the types import path differ; only the override ends in
            // combined.
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Detail"] = "ExportedType:WebRowDataCancelableEventArgsDetail";
        }

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Runs on each call, even if EnsureMetadata returned early.
			context.RegisterDescriptionConstructor("WebRowDataCancelableEventArgs", delegate() { return new WebRowDataCancelableEventArgsDescription(); });
			context.Register("WebRowDataCancelableEventArgs", _metadata);
		}
    }
}
