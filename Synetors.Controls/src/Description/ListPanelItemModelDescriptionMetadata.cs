/*
 * Maps each ListPanelItemModel property name to a type string and registers that table together
 * with a constructor for ListPanelItemModelDescription. The table is built once into a static
 * field and reused for every context. EnsureMetadata only marks it seen, because no entry names
 * another exported type that would need registering.
 */
using System;
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
 
    public class ListPanelItemModelDescriptionMetadata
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
			// Keys must equal the C# property names that the description passes to MarkDirty.
			// Number:int and Number:double follow the int and double fields.
			metadata[@"DataRow"] = "Number:int"; 
			metadata[@"RowHeight"] = "Number:double"; 
			metadata[@"RowObjectRef"] = @"(w:RowObject,p:RowObject)DataRef"; 
			metadata[@"IsModelDirty"] = "Boolean"; 
			metadata[@"Left"] = "Number:double"; 
			metadata[@"Top"] = "Number:double"; 
			metadata[@"IsActivated"] = "Boolean"; 
			metadata[@"IsActivationSupported"] = "Boolean"; 
			metadata[@"IsSelected"] = "Boolean"; 
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            // Register reaches this call even when the context had already seen the table, so a
            // repeat call registers the constructor and table again.
            context.RegisterDescriptionConstructor("ListPanelItemModel", delegate { return new ListPanelItemModelDescription(); });
			context.Register("ListPanelItemModel", _metadata);

		}

    }
}
