/*
 * Describes WebGridToolbarAdvancedFiltering, a toolbar action that carries optional overlay
 * settings.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public class WebGridToolbarAdvancedFilteringDescription : Synetors.Controls.Description.WebGridToolbarBaseActionDescription
    {
        /// <summary>
        /// Overrides WebGridToolbarBaseAction's name so that the registered key
        /// WebGridToolbarAdvancedFiltering is reported.
        /// </summary>
        public override string Type
        {
            get
            {
                return "WebGridToolbarAdvancedFiltering";
            }
        }

        public WebGridToolbarAdvancedFilteringDescription()
        {
        }

        /// <summary>
        /// Stored by reference, null allowed; the setter always marks OverlaySettings dirty.
        /// </summary>
        WebOverlaySettingsDescription _overlaySettings;

        [ClientName("overlaySettings")]
        public WebOverlaySettingsDescription OverlaySettings
        {
            get
            {
                return _overlaySettings;
            }
            set
            {
                this._overlaySettings = value;
                this.MarkDirty("OverlaySettings");
            }
        }
    }
}
