/*
 * Builds and registers the metadata for the detail of a pivot values change. It has the same shape
 * as the WebValuesChange metadata, but it sets __marshalByValue where that one sets
 * __isPlainObject. The first time a context sees the dictionary, EnsureMetadata marks it and
 * registers WebPivotValueDescriptionMetadata. Register always finishes by adding the
 * "WebValuesChangeDetail" constructor and the dictionary.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for WebValuesChangeDetailDescription class.
    /// </summary>
    public class WebValuesChangeDetailDescriptionMetadata
    {
        #region Fields

        private static Dictionary<string, string> _metadata;

        #endregion

        #region Metadata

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

            // Pivot values are the only dependency, since Values is the sole property.
            context.MarkSeen(_metadata);

            // the types this type depends on, so that they are added to the Description JSON
            // with $dependencies as well.
            WebPivotValueDescriptionMetadata.Register(context);

        }

        /// <summary>
        /// The __qualifiedNameTS value matches the __marshalByValueAlias kept in
        /// WebValuesChangeDetailDescription.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ValuesChangeDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Paired with the private static __marshalByValue flag on the detail description.
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Values"] = "Array:WebPivotValueDescription:PivotValue";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Register creation method
            context.RegisterDescriptionConstructor("WebValuesChangeDetail",
                () => new WebValuesChangeDetailDescription());
            context.Register("WebValuesChangeDetail", _metadata);
        }


        #endregion
    }
}
