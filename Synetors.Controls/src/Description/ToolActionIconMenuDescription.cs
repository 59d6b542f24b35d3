/*
 * Describes an icon-menu tool action: an icon button with an arrow that can be shown, a requested
 * arrow stroke and an ActualArrowStroke companion. Each setter stores the value and marks the
 * property dirty by its C# name on every assignment. This includes an assignment that repeats the
 * current value.
 */
namespace Synetors.Controls.Description
{
    using System;
	using System.Runtime.CompilerServices;


    [DontHideAttribute]
    [DontObfuscateAttribute]
	
    public class ToolActionIconMenuDescription : ToolActionIconButtonDescription
    {
        /// <summary>
        /// Held as a string here, while the metadata table types both stroke keys as Brush; null
        /// until set.
        /// </summary>
        private String _arrowStroke= null;
        private String _actualArrowStroke= null;
        private Boolean _showArrowIcon = false;
        public override String Type
        { 
            get
            {
                return "ToolActionIconMenu";
            }
        }

        public ToolActionIconMenuDescription() { }

        [ClientNameAttribute("arrowStroke")]
        public String ArrowStroke
        {
            get
            {
                return _arrowStroke;
            }
            set
            {
                _arrowStroke = value;
                MarkDirty("ArrowStroke");
            }
        }
        [ClientNameAttribute("actualArrowStroke")]
        public String ActualArrowStroke
        {
            get
            {
                return _actualArrowStroke;
            }
            set
            {
                _actualArrowStroke = value;
                MarkDirty("ActualArrowStroke");
            }
        }
        [ClientNameAttribute("showArrowIcon")]
        public Boolean ShowArrowIcon
        {
            get
            {
                return _showArrowIcon;
            }
            set
            {
                _showArrowIcon = value;
                MarkDirty("ShowArrowIcon");
            }
        }
    }
}
