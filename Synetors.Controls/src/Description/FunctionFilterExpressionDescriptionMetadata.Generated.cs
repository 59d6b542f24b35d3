/*
 * Describes FunctionFilterExpression to a TypeDescriptionContext, on top of the base
 * filter-expression description. The shared map takes the base entries first and then adds the
 * function type, its allowed names, the argument collection and a boolean flag. Register chains to
 * the base, ensures the map, and then registers a factory for an empty
 * FunctionFilterExpressionDescription and the map.
 */
using System;
using System.Collections.Generic;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    public class FunctionFilterExpressionDescriptionMetadata
    {
        static FunctionFilterExpressionDescriptionMetadata()
        {
        }
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {return;}
            context.MarkSeen(_metadata);

        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            FilterExpressionDescriptionMetadata.FillMetadata(metadata);
            metadata["FunctionType"] = "ExportedType:string:FilterExpressionFunctionType";
            // The allowed function-type names are held as one semicolon-separated string. For
            // example, "Contains" is the first name and "Env" is the last.
            metadata["FunctionType@names"] = "Contains;EndsWith;StartsWith;Length;IndexOf;Replace;Substring;ToLower;ToUpper;Trim;Concat;Day;Hour;Minute;Month;Second;Year;Round;Floor;Ceiling;Date;Time;Now;IsOf;Cast;Env";
            // The arguments entry describes a collection of FilterExpression items, matching the
            // FilterExpressionDescription array on the description class.
            metadata["FunctionArguments"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
            metadata["HasFunctionArguments"] = "Boolean";
        }
        public static void Register(TypeDescriptionContext context)
        {
            FilterExpressionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FunctionFilterExpression",() => { return new FunctionFilterExpressionDescription(); });
            context.Register("FunctionFilterExpression",_metadata);
        }
    }
}
