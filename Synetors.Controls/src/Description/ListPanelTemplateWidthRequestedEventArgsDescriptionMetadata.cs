/*
 * Registers the ListPanelTemplateWidthRequestedEventArgs property table and description
 * constructor. The static table is filled once. EnsureMetadata marks it seen in each context and
 * registers no other types.
 */
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
    public class ListPanelTemplateWidthRequestedEventArgsDescriptionMetadata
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
			// The entries mirror the height-request table, with Width taking Height's
			// Number:double type. DataItemRef carries the same DataRef type string.
			metadata[@"DataRow"] = "Number:int"; 
			metadata[@"DataItemRef"] = @"(w:DataItem,p:DataItem)DataRef"; 
			metadata[@"Width"] = "Number:double"; 
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ListPanelTemplateWidthRequestedEventArgs", delegate { return new ListPanelTemplateWidthRequestedEventArgsDescription(); });
			context.Register("ListPanelTemplateWidthRequestedEventArgs", _metadata);

		}

    }
}
