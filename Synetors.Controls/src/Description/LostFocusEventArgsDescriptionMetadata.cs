/*
 * Registers LostFocusEventArgs with an empty property table and a constructor for its
 * property-less description. It still creates the static dictionary and marks it seen in each
 * context.
 */
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
    public class LostFocusEventArgsDescriptionMetadata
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
        /// Adds nothing, matching the description's lack of properties. Register therefore passes
        /// an empty dictionary, never null.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("LostFocusEventArgs", delegate { return new LostFocusEventArgsDescription(); });
			context.Register("LostFocusEventArgs", _metadata);

		}

    }
}
