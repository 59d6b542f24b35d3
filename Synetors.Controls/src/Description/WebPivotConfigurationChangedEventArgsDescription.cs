/*
 * Wraps one Detail description for a pivot configuration change event; setting Detail stores the
 * value and calls MarkDirty("Detail"). Type returns the name that
 * WebPivotConfigurationChangedEventArgsDescriptionMetadata uses when registering the constructor
 * and the metadata.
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
    public class WebPivotConfigurationChangedEventArgsDescription : Description
    {
        /// <summary>
        /// Detail starts as null and nothing here creates a default, so a new instance has no
        /// detail until one is assigned.
        /// </summary>
        private WebPivotConfigurationChangedEventArgsDetailDescription _detail;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotConfigurationChangedEventArgs";

        public virtual string Type
        {
            get
            {
                return "WebPivotConfigurationChangedEventArgs";
            }
        }

        public WebPivotConfigurationChangedEventArgsDescription()
        {
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("detail")]
        public WebPivotConfigurationChangedEventArgsDetailDescription Detail
        {
            get
            {
                return this._detail;
            }
            set
            {
                this._detail = value;
                MarkDirty("Detail");
            }
        }
    }
}
