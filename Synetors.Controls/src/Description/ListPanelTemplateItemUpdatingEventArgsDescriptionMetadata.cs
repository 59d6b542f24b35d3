/*
 * Registers the ListPanelTemplateItemUpdatingEventArgs property table and description constructor.
 * The static table is filled once. The first time a context sees it, EnsureMetadata marks it seen
 * and then registers ListPanelItemModel, the type named by the Model entry.
 */
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
    public class ListPanelTemplateItemUpdatingEventArgsDescriptionMetadata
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
// This comes after MarkSeen, so any registration chain leading back to this type stops at the seen
// check above.
ListPanelItemModelDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
			// The ExportedType value names the type registered in EnsureMetadata, matching the
			// ListPanelItemModelDescription field.
			metadata[@"Model"] = "ExportedType:ListPanelItemModel"; 
			metadata[@"ContentRef"] = @"(w:Content,p:Content)DataRef"; 
			metadata[@"AvailableWidth"] = "Number:double"; 
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ListPanelTemplateItemUpdatingEventArgs", delegate { return new ListPanelTemplateItemUpdatingEventArgsDescription(); });
			context.Register("ListPanelTemplateItemUpdatingEventArgs", _metadata);

		}

    }
}
