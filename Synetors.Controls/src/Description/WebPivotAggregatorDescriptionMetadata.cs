/*
 * Holds the lazily built metadata dictionary for WebPivotAggregatorDescription and registers it,
 * together with a factory for new instances, with a TypeDescriptionContext. EnsureMetadata
 * registers no dependent types, since every property of the aggregator is a string.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using Synetors.Controls;

    public class WebPivotAggregatorDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The dictionary is static, so it is filled on the first call from any context, and
            // the same instance is then passed to every later context.
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:PivotAggregator";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // The __isPlainObject key is set here and for WebPivotConfiguration, but not for the
            // event-argument types in these files.
            metadata["__isPlainObject"] = @"Boolean";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["Key"] = @"String";
            metadata["Label"] = @"String";
            metadata["AggregatorName"] = @"ExportedType:string:PivotAggregationType";
            // AggregatorName has two extra keys formed from the property name, an @ and a suffix:
            // one lists two targets separated by a semicolon, and the other lists the seven
            // allowed aggregation names.
            metadata["AggregatorName@stringUnion"] = @"WebComponents;React";
            metadata["AggregatorName@names"] = "SUM;AVG;MIN;MAX;COUNT;LATEST;EARLIEST";
            metadata["AggregatorRef"] = @"(w:Aggregator,p:Aggregator)MethodRef";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotAggregator", () => new WebPivotAggregatorDescription());
            context.Register("WebPivotAggregator", _metadata);
        }
    }
}
