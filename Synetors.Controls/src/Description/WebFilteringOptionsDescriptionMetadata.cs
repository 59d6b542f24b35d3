/*
 * Registers metadata for the filtering options description. Nothing else is registered from here.
 * EnsureMetadata builds the shared dictionary once and marks it seen per context, and then
 * Register adds the constructor and dictionary under WebFilteringOptions.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFilteringOptionsDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFilteringOptionsDescriptionMetadata.FillMetadata(_metadata);
            }

            // A context that already holds this dictionary returns without marking it again.
            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);

        }

        /// <summary>
        /// Unlike the grid-related types nearby, this set has no __packageNameWC or
        /// __importOverrideWebComponents entries. The three property entries match the
        /// description's three properties.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata.Add("__qualifiedNameTS", "String:FilteringOptions");
            metadata.Add("__skipModuleRegisterWebComponents", "Boolean");
            metadata.Add("__importTypesWebComponents", "String:igniteui-webcomponents");
            metadata.Add("__isPlainObject", "Boolean");
            metadata.Add("FilterKey", "String");
            metadata.Add("CaseSensitive", "Boolean");
            metadata.Add("MatchDiacritics", "Boolean");
        }

        public static void Register(TypeDescriptionContext context)
        {

            // Runs first so _metadata is non-null for context.Register.
            WebFilteringOptionsDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringOptions", () => new WebFilteringOptionsDescription());

            context.Register("WebFilteringOptions", _metadata);

        }
        

    }





}
