/*
 * Describes a pivot aggregator as four string properties: a key, a display label, an aggregator
 * name and a reference string. Each setter stores the value and calls MarkDirty with the
 * property's name. Type returns the name under which WebPivotAggregatorDescriptionMetadata
 * registers the constructor.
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
    public class WebPivotAggregatorDescription : Description
    {
        private string _key;
        private string _label;
        /// <summary>
        /// AggregatorName is a free string here; the metadata lists seven semicolon-separated names
        /// for it, but this class does not check the value, so any string, including null, is
        /// stored.
        /// </summary>
        private string _aggregatorName;
        /// <summary>
        /// AggregatorRef holds a string reference rather than a delegate, and the metadata tags it
        /// as a method reference.
        /// </summary>
        private string _aggregatorRef;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotAggregator";

        /// <summary>
        /// The returned name must match the WebPivotAggregator string used in the metadata class's
        /// Register.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "WebPivotAggregator";
            }
        }

        public WebPivotAggregatorDescription()
        {
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("key")]
        public string Key
        {
            get
            {
                return this._key;
            }
            // Assigning and then calling MarkDirty("Key") records the change under the C# property
            // name; each property below follows the same pattern.
            set
            {
                this._key = value;
                MarkDirty("Key");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("label")]
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                this._label = value;
                MarkDirty("Label");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("aggregatorName")]
        public string AggregatorName
        {
            get
            {
                return this._aggregatorName;
            }
            set
            {
                this._aggregatorName = value;
                MarkDirty("AggregatorName");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("aggregatorRef")]
        public string AggregatorRef
        {
            get
            {
                return this._aggregatorRef;
            }
            set
            {
                this._aggregatorRef = value;
                MarkDirty("AggregatorRef");
            }
        }
    }
}
