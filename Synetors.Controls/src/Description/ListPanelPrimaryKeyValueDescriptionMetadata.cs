/*
 * Registers the ListPanelPrimaryKeyValue property table and description constructor with a type
 * description context. The static table is filled once on first use. EnsureMetadata then marks it
 * seen in each context and registers no further types.
 */
using System;
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
 
    public class ListPanelPrimaryKeyValueDescriptionMetadata
    { 

        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if(_metadata == null)
            {
                 _metadata = new System.Collections.Generic.Dictionary<string, string>(); 
                 FillMetadata(_metadata);
            }

            if(context.HasMetadata(_metadata)) 
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
			// This key matches the static field on the description class, not an instance
			// property.
			metadata[@"__marshalByValue"] = "Boolean"; 
			// Key maps to an array of strings, matching the string[] field.
			metadata[@"Key"] = "Array:string"; 
			// The type string for Value is copied as written. It is longer than the Key entry
			// because it carries more than one prefixed part.
			metadata[@"Value"] = @"(w:Value/ObjectArrayTransform,xam:Value/ObjectArrayTransform,wf:Value/ObjectArrayTransform)Collection:object:Array:Object"; 
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ListPanelPrimaryKeyValue", delegate { return new ListPanelPrimaryKeyValueDescription(); });
			context.Register("ListPanelPrimaryKeyValue", _metadata);

		}

    }
}
