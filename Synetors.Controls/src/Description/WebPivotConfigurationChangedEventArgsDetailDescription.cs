/*
 * Carries the pivot configuration of a configuration change event in the single PivotConfiguration
 * property, whose setter stores the value and calls MarkDirty("PivotConfiguration"). Type returns
 * the name that WebPivotConfigurationChangedEventArgsDetailDescriptionMetadata registers.
 */
namespace Synetors.Controls.Description
{
    using Synetors.Controls;
    using System;
    using System.ComponentModel;
    using System.Dynamic;
    using System.Runtime.Versioning;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebPivotConfigurationChangedEventArgsDetailDescription : Description
    {
        /// <summary>
        /// Holds the configuration object as assigned; changes made later inside that object do not
        /// pass through this setter, so this setter's MarkDirty does not see them.
        /// </summary>
        private WebPivotConfigurationDescription _pivotConfiguration;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotConfigurationChangedEventArgsDetail";

        public virtual string Type
        {
            get
            {
                return "WebPivotConfigurationChangedEventArgsDetail";
            }
        }

        public WebPivotConfigurationChangedEventArgsDetailDescription()
        {
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("pivotConfiguration")]
        public WebPivotConfigurationDescription PivotConfiguration
        {
            get
            {
                return this._pivotConfiguration;
            }
            set
            {
                this._pivotConfiguration = value;
                MarkDirty("PivotConfiguration");
            }
        }
    }
}
