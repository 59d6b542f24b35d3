/*
 * Builds and registers the property-to-type table for ListPanelItemEventArgs. Register first calls
 * EnsureMetadata, which fills a static dictionary once and shares it across every context. Only
 * the first time a context sees that dictionary does EnsureMetadata mark it seen and register the
 * two types its entries name. Register then always adds the description constructor and the table
 * under the same type name.
 */
using System;
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
 
    public class ListPanelItemEventArgsDescriptionMetadata
    { 

        /// <summary>
        /// Built once and reused, so every context receives the same dictionary instance.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if(_metadata == null)
            {
                 _metadata = new System.Collections.Generic.Dictionary<string, string>(); 
                 FillMetadata(_metadata);
            }

            // When the context already holds this table, the early return also skips the dependent
            // registrations below.
            if(context.HasMetadata(_metadata)) 
            {
                return;
            }

            // Marking the table seen before the nested Register calls means any chain of
            // registrations that leads back here stops at the check above.
            context.MarkSeen(_metadata);
ListPanelItemModelDescriptionMetadata.Register(context);
ListPanelDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
			// Keys match the description's C# property names, and the ExportedType values name the
			// types registered in EnsureMetadata.
			metadata[@"ItemInfo"] = "ExportedType:ListPanelItemModel"; 
			metadata[@"ListPanel"] = "ExportedType:ListPanel"; 
			metadata[@"IsLeftButton"] = "Boolean"; 
			metadata[@"IsDoubleClick"] = "Boolean"; 
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ListPanelItemEventArgs", delegate { return new ListPanelItemEventArgsDescription(); });
			context.Register("ListPanelItemEventArgs", _metadata);

		}

    }
}
