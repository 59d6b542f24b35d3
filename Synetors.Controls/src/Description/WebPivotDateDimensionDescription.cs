/*
 * Describes a date-based pivot dimension. It extends WebPivotDimensionDescription with a resource
 * strings reference, a base dimension and date options. Each new setter stores the value and calls
 * MarkDirty with the property name. Type overrides the inherited name with WebPivotDateDimension,
 * the key under which its metadata class registers it.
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
    public class WebPivotDateDimensionDescription : WebPivotDimensionDescription
    {
        /// <summary>
        /// ResourceStringsRef is a string reference, marked in the metadata as a data reference to
        /// an object.
        /// </summary>
        private string _resourceStringsRef;
        /// <summary>
        /// BaseDimension is typed as the base dimension class, so it can hold either a plain
        /// dimension or another date dimension.
        /// </summary>
        private WebPivotDimensionDescription _baseDimension;
        private WebPivotDateDimensionOptionsDescription _options;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotDateDimension";

        /// <summary>
        /// The override means that code reading Type through a WebPivotDimensionDescription
        /// variable gets WebPivotDateDimension for this subclass, while the inherited properties
        /// are kept.
        /// </summary>
        public override string Type
        {
            get
            {
                return "WebPivotDateDimension";
            }
        }

        public WebPivotDateDimensionDescription()
        {
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("resourceStringsRef")]
        public string ResourceStringsRef
        {
            get
            {
                return this._resourceStringsRef;
            }
            set
            {
                this._resourceStringsRef = value;
                MarkDirty("ResourceStringsRef");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("baseDimension")]
        public WebPivotDimensionDescription BaseDimension
        {
            get
            {
                return this._baseDimension;
            }
            set
            {
                this._baseDimension = value;
                MarkDirty("BaseDimension");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("options")]
        public WebPivotDateDimensionOptionsDescription Options
        {
            get
            {
                return this._options;
            }
            set
            {
                this._options = value;
                MarkDirty("Options");
            }
        }
    }
}
