/*
 * Builds the metadata for WrapperExpression by copying every FilterExpression entry and adding the
 * three wrapper properties. Register makes sure FilterExpression is registered first, then builds
 * and registers this map. No constructor is registered, because WrapperExpressionDescription is
 * abstract and cannot be instantiated.
 */
using Synetors.HummingbirdWrapper;
using Synetors.Controls.Grids;
using Synetors.WebHummingbird.Controls.Grids;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class WrapperExpressionDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata;
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // Runs only the first time this context sees the map, after MarkSeen, so repeated
            // Register calls do not repeat it.
            Synetors.Controls.Description.FilterExpressionDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Copies the base entries first, so the three assignments below win for any key they
            // share with FilterExpression.
            Synetors.Controls.Description.FilterExpressionDescriptionMetadata.FillMetadata(metadata);
            metadata["InnerExpression"] = "ExportedType:IFilterExpression";
            metadata["Expression"] = "ExportedType:FilterExpression";
            metadata["PropertyName"] = "String";
        }
        public static void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.FilterExpressionDescriptionMetadata.Register(context);
            WrapperExpressionDescriptionMetadata.EnsureMetadata(context);
            context.Register("WrapperExpression", _metadata);
        }
    }
}
