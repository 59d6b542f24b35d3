/*
 * Registers YearToDateExpression with the same property entries as WrapperExpression, because
 * FillMetadata copies that map and adds nothing. Register first registers WrapperExpression and
 * then builds this class's own dictionary. It then registers a factory returning a new
 * YearToDateExpressionDescription, together with the map, both under "YearToDateExpression".
 */
using Synetors.HummingbirdWrapper;
using Synetors.Controls.Grids;
using Synetors.WebHummingbird.Controls.Grids;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class YearToDateExpressionDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata;
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Unlike the wrapper's EnsureMetadata, nothing further is registered after MarkSeen,
            // since Register has already registered the wrapper before calling here.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.Register(context);
            YearToDateExpressionDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor("YearToDateExpression", () => { return new YearToDateExpressionDescription(); });
            context.Register("YearToDateExpression", _metadata);
        }
    }
}
