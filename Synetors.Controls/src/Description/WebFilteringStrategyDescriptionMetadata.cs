/*
 * Registers metadata for the filtering strategy description. The dictionary holds only marker
 * entries and no property descriptors, matching a description that has no properties. It is built
 * once and shared across contexts.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFilteringStrategyDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFilteringStrategyDescriptionMetadata.FillMetadata(_metadata);
            }

            // Already seen in this context: return without marking; the constructor and dictionary
            // are still registered by Register.
            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);

        }

        /// <summary>
        /// Every entry goes in with Add, so this must run on an empty dictionary. EnsureMetadata
        /// calls it only right after creating one.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata.Add("__qualifiedNameTS", "String:FilteringStrategy");
            metadata.Add("__packageNameWC", "String:grids");
            metadata.Add("__skipModuleRegisterWebComponents", "Boolean");
            metadata.Add("__importOverrideWebComponents", "String:igniteui-webcomponents-grids/grids/combined");
            metadata.Add("__importTypesWebComponents", "String:igniteui-webcomponents-grids/grids");
            metadata.Add("__isPlainObject", "Boolean");
            metadata.Add("__skipSuffix", "Boolean");
        }

        /// <summary>
        /// EnsureMetadata runs before the two registrations, so _metadata is never null when passed
        /// to context.Register.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {

            WebFilteringStrategyDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringStrategy", () => new WebFilteringStrategyDescription());

            context.Register("WebFilteringStrategy", _metadata);

        }
        

    }





}
