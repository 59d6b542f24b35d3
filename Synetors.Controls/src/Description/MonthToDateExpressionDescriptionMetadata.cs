/*
 * Registers MonthToDateExpression with a property table copied entirely from
 * WrapperExpressionDescriptionMetadata, since the description adds no properties. Register
 * registers the wrapper type first. It then fills this type's static table once and registers it
 * with a constructor.
 */
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
    public class MonthToDateExpressionDescriptionMetadata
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
			// This is the only source of entries, so the table always equals the wrapper's entries
			// as they stood when first filled.
			WrapperExpressionDescriptionMetadata.FillMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context)
        {
            // The wrapper type is registered before this type's own EnsureMetadata and Register
            // calls.
            WrapperExpressionDescriptionMetadata.Register(context);
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("MonthToDateExpression", delegate { return new MonthToDateExpressionDescription(); });
			context.Register("MonthToDateExpression", _metadata);

		}

    }
}
