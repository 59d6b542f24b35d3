/*
 * Registers the ListPanelSelectedKeysChangedEventArgs property table and description constructor.
 * The static table is filled once, and EnsureMetadata marks it seen in each context. Every entry
 * names ListPanelPrimaryKeyValue, but this class does not register that type;
 * ListPanelPrimaryKeyValueDescriptionModule is one caller that does.
 */
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
    public class ListPanelSelectedKeysChangedEventArgsDescriptionMetadata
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
			// Each entry names ListPanelPrimaryKeyValue as its element type, matching the
			// ListPanelPrimaryKeyValueDescription[] properties.
			metadata[@"CurrentKeys"] = "Collection:ListPanelPrimaryKeyValue:ListPanelSelectedKeysCollection:ListPanelPrimaryKeyValue"; 
			metadata[@"AddedKeys"] = "Collection:ListPanelPrimaryKeyValue:ListPanelSelectedKeysCollection:ListPanelPrimaryKeyValue"; 
			metadata[@"RemovedKeys"] = "Collection:ListPanelPrimaryKeyValue:ListPanelSelectedKeysCollection:ListPanelPrimaryKeyValue"; 
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            // The constructor and table are registered on every call, including when
            // EnsureMetadata returned early.
            context.RegisterDescriptionConstructor("ListPanelSelectedKeysChangedEventArgs", delegate { return new ListPanelSelectedKeysChangedEventArgsDescription(); });
			context.Register("ListPanelSelectedKeysChangedEventArgs", _metadata);

		}

    }
}
