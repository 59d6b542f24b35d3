/*
 * Registers the ListPanelTemplateHeightRequestedEventArgs property table and description
 * constructor. The table is filled once into a static dictionary. EnsureMetadata marks it seen in
 * each context and registers no other types.
 */
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
    public class ListPanelTemplateHeightRequestedEventArgsDescriptionMetadata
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
			// DataRow and Height map to the numeric kinds that match their int and double fields.
			// DataItemRef uses a DataRef type string.
			metadata[@"DataRow"] = "Number:int"; 
			metadata[@"DataItemRef"] = @"(w:DataItem,p:DataItem)DataRef"; 
			metadata[@"Height"] = "Number:double"; 
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ListPanelTemplateHeightRequestedEventArgs", delegate { return new ListPanelTemplateHeightRequestedEventArgsDescription(); });
			context.Register("ListPanelTemplateHeightRequestedEventArgs", _metadata);

		}

    }
}
