using System;
using Runtime = System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Concrete button action; it adds only a display type and a corner radius to the base
    /// properties.
    /// </summary>
    [Runtime::DontHide]
    [Runtime::DontObfuscate]
    public class ToolActionButtonDescription : ToolActionDescription
    {
        /// <summary>
        /// The metadata lists Raised, Flat and Outlined as the allowed names.
        /// </summary>
        private string _displayType;

        // DisplayType : ExportedType:string:ToolActionButtonDisplayType
        // Gets or sets the display type for the button. The following values are possible: - style0 Raised - style1 Flat - style2 Outlined.
        [Runtime::ClientName("displayType")]
        public string DisplayType
        {
            get
            {
                return this._displayType;
            }

            set
            {
                this._displayType = value;
                MarkDirty("DisplayType");
            }
        }

        private double _cornerRadius;

        // CornerRadius : double
        // Gets or sets the corner radius of the button.
        [Runtime::ClientName("cornerRadius")]
        public double CornerRadius
        {
            get
            {
                return this._cornerRadius;
            }

            set
            {
                this._cornerRadius = value;
                MarkDirty("CornerRadius");
            }
        }

        /// <summary>
        /// Registration key that matches the constructor and metadata registered for buttons.
        /// </summary>
        public override string Type
        {
            get
            {
                return "ToolActionButton";
            }
        }
    }
}
