/*
 * Builds the ListPanelSelectedItemsChangedEventArgs property table once into a static dictionary.
 * It registers that table along with a constructor for the description class. EnsureMetadata only
 * marks the table seen in each context and, unlike the item event arguments, registers no
 * dependent types.
 */
using System;
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
 
    public class ListPanelSelectedItemsChangedEventArgsDescriptionMetadata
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
			// All three entries share one collection type string, matching the three object[]
			// properties of the description.
			metadata[@"CurrentItems"] = "Collection:object:ListPanelSelectedItemsCollection:Object"; 
			metadata[@"AddedItems"] = "Collection:object:ListPanelSelectedItemsCollection:Object"; 
			metadata[@"RemovedItems"] = "Collection:object:ListPanelSelectedItemsCollection:Object"; 
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ListPanelSelectedItemsChangedEventArgs", delegate { return new ListPanelSelectedItemsChangedEventArgsDescription(); });
			context.Register("ListPanelSelectedItemsChangedEventArgs", _metadata);

		}

    }
}
