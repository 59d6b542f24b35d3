using System;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="igc-theme-provider")]
    /// Theme provider for Ignite UI for Web Components, React, Angular.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebThemeProviderDescription : Description
    {

        /// <summary>
        /// Must equal the key that the metadata class uses for RegisterDescriptionConstructor and
        /// context.Register, or a host cannot match this description to its factory.
        /// </summary>
        public virtual string Type
        {
            get
            {
               return "WebThemeProvider";
            }
        }
        /// <summary>
        /// Theme provider for Ignite UI for Web Components, React, Angular.
        /// </summary>
        public WebThemeProviderDescription() { }
        /// <summary>
        /// Specifies the theme you want to use for your project, eg. `Material` or `Bootstrap`.
        /// Default value is `Material`.
        /// </summary>
        [ClientName("theme")]
        public string Theme
        {
            get
            {
               return this._theme;
            }
            
            // Any string is stored without checks, and MarkDirty runs even when the value is
            // unchanged. The accepted names (Material, Bootstrap, Indigo, Fluent) appear only in
            // the metadata.
            set
            {
                this._theme = value;
                this.MarkDirty("Theme");
            }
        }

        private string _theme;
        /// <summary>
        /// Specifies the theme variant you want to use in your project - eg. `Dark` or `Light`.
        /// Default value is `Light`.
        /// </summary>
        [ClientName("variant")]
        public string Variant
        {
            get
            {
               return this._variant;
            }
            
            // The listed variants are Light and Dark. The string passed to MarkDirty must stay
            // equal to the property name, which is also the metadata key.
            set
            {
                this._variant = value;
                this.MarkDirty("Variant");
            }
        }

        private string _variant;
    }
}
