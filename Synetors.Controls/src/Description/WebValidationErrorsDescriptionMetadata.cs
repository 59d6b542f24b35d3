/*
 * Builds and registers the metadata for the validation errors description. FillMetadata writes
 * only keys beginning with "__" and no property keys. EnsureMetadata marks the dictionary in the
 * context but registers no dependencies. Register always adds the "WebValidationErrors"
 * constructor and the dictionary.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for WebValidationErrorsDescription class.
    /// </summary>
    public class WebValidationErrorsDescriptionMetadata
    {
        #region Fields

        private static Dictionary<string, string> _metadata;

        #endregion

        #region Metadata

        /// <summary>
        /// The dictionary is created on the first call only, and the HasMetadata check is made per
        /// context.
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

            // Marking is the only first-time step here; nothing depends on whether it ran, since
            // Register continues either way.
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Every key starts with "__", so the registered type carries no property entries at all.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ValidationErrors";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__skipSuffix"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Register creation method
            context.RegisterDescriptionConstructor("WebValidationErrors",
                () => new WebValidationErrorsDescription());
            context.Register("WebValidationErrors", _metadata);
        }


        #endregion
    }
}
