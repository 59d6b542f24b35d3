/*
 * Describes map imagery settings on top of the geographic map imagery base: a culture name, an API
 * key and version, an imagery style, a localized view and a timestamp. Each setter stores the
 * value and calls MarkDirty with its property name. Type overrides the base name with
 * AzureMapsImagery.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class AzureMapsImageryDescription : GeographicMapImageryDescription
        {
        /// <summary>
        /// CultureName is a free string. No culture lookup happens here, so an unknown name is
        /// stored unchanged.
        /// </summary>
        private string _cultureName;
        [ClientName("cultureName")]
        public string CultureName
        {
            get
            {
            return this._cultureName;
            }
            set
            {
                this._cultureName = value;
                this.MarkDirty("CultureName");
            }
        }
        /// <summary>
        /// ApiKey, ApiVersion and the other strings are stored exactly as given, with no trimming
        /// or format check; null and empty both pass.
        /// </summary>
        private string _apiKey;
        [ClientName("apiKey")]
        public string ApiKey
        {
            get
            {
            return this._apiKey;
            }
            set
            {
                this._apiKey = value;
                this.MarkDirty("ApiKey");
            }
        }
        private string _apiVersion;
        [ClientName("apiVersion")]
        public string ApiVersion
        {
            get
            {
            return this._apiVersion;
            }
            set
            {
                this._apiVersion = value;
                this.MarkDirty("ApiVersion");
            }
        }
        /// <summary>
        /// ImageryStyle and LocalizedView are strings, not enums, so any text is accepted and
        /// marked.
        /// </summary>
        private string _imageryStyle;
        [ClientName("imageryStyle")]
        public string ImageryStyle
        {
            get
            {
            return this._imageryStyle;
            }
            set
            {
                this._imageryStyle = value;
                this.MarkDirty("ImageryStyle");
            }
        }
        private string _localizedView;
        [ClientName("localizedView")]
        public string LocalizedView
        {
            get
            {
            return this._localizedView;
            }
            set
            {
                this._localizedView = value;
                this.MarkDirty("LocalizedView");
            }
        }
        /// <summary>
        /// Timestamp starts at DateTime.MinValue and keeps the Kind of whatever DateTime is
        /// assigned.
        /// </summary>
        private DateTime _timestamp;
        [ClientName("timestamp")]
        public DateTime Timestamp
        {
            get
            {
            return this._timestamp;
            }
            set
            {
                this._timestamp = value;
                this.MarkDirty("Timestamp");
            }
        }
        public override string Type
            {
            get { return "AzureMapsImagery"; }
            }
        }
}
