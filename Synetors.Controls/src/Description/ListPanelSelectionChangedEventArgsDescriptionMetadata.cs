/*
 * Registers ListPanelSelectionChangedEventArgs with an empty property table and a constructor for
 * its property-less description. The static dictionary is still created, marked seen and
 * registered, following the same steps as types that have properties.
 */
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
    public class ListPanelSelectionChangedEventArgsDescriptionMetadata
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

        /// <summary>
        /// Adds nothing, matching the description, which declares no properties. Register therefore
        /// passes an empty dictionary, never null.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ListPanelSelectionChangedEventArgs", delegate { return new ListPanelSelectionChangedEventArgsDescription(); });
			context.Register("ListPanelSelectionChangedEventArgs", _metadata);

		}

    }
}
