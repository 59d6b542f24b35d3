/*
 * Builds the property-type table for the heat tile generator and registers it with a
 * TypeDescriptionContext under the key "HeatTileGenerator", together with a factory for
 * HeatTileGeneratorDescription. The table lives in a static field that the first EnsureMetadata
 * call creates and fills, and later calls for any context reuse that same dictionary instance.
 * Register calls EnsureMetadata first because _metadata is null until then and is passed straight
 * to context.Register.
 */
namespace Synetors.Controls.Description
{
    using Synetors;
    using System.Collections.Generic;

    public class HeatTileGeneratorDescriptionMetadata
    {
        #region Metadata

        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Fills the shared dictionary only while the field is null. It then calls MarkSeen only if
        /// the context reports that it does not yet hold this dictionary, so a second call on the
        /// same context ends at the early return.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// One entry per HeatTileGeneratorDescription property, keyed by PascalCase name. Assigning
        /// through the indexer means a repeated key overwrites the earlier value instead of
        /// throwing.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["YValues"] = ("Array:double");
            metadata["XValues"] = ("Array:double");
            metadata["Values"] = ("Array:double");
            metadata["MinimumColor"] = ("Color");
            metadata["MaximumColor"] = ("Color");
            metadata["ScaleColors"] = ("Array:string:Color");
            metadata["ScaleColorOffsets"] = ("Array:double");
            metadata["BlurRadius"] = ("Number:double");
            metadata["MaxBlurRadius"] = ("Number:double");
            metadata["UseBlurRadiusAdjustedForZoom"] = ("Boolean");
            metadata["UseGlobalMinMax"] = ("Boolean");
            metadata["UseGlobalMinMaxAdjustedForZoom"] = ("Boolean");
            metadata["MinimumValue"] = ("Number:double");
            metadata["MaximumValue"] = ("Number:double");
            metadata["LogarithmBase"] = ("Number:double");
            metadata["UseLogarithmicScale"] = ("Boolean");
            metadata["UseWebWorkers"] = ("Boolean");
            metadata["WebWorkerScriptPath"] = ("String");
            metadata["WebWorkerInstanceRef"] = ("(w:WebWorkerInstance,p:WebWorkerInstance)DataRef");
        }

        #endregion

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "HeatTileGenerator",
                delegate
                {
                    return new HeatTileGeneratorDescription();
                });
        
            context.Register("HeatTileGenerator", _metadata);
        }
    }
}
