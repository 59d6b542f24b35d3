/*
 * Holds the settable state of an icon-button tool action info: a tooltip delay and a
 * menu-open-on-start flag, added to everything ToolActionInfoDescription carries. Each setter
 * stores the value and passes the property's C# name to MarkDirty; that name is also its metadata
 * key. The ClientName attribute gives the camel-case name.
 */
namespace Synetors.Controls.Description
{
    using System;
	using System.Runtime.CompilerServices;


    [DontHideAttribute]
    [DontObfuscateAttribute]
	
    public class ToolActionIconButtonInfoDescription : ToolActionInfoDescription
    {
        [DontObfuscateAttribute]
        private static Boolean __marshalByValue = true;
        [DontObfuscateAttribute]
        private static String __marshalByValueAlias = "ToolActionIconButtonInfo";
        private Int32 _tooltipDelay = 0;
        private Boolean _isMenuOpenOnStart = false;
        public override String Type
        { 
            get
            {
                return "ToolActionIconButtonInfo";
            }
        }

        public ToolActionIconButtonInfoDescription() { }

        [ClientNameAttribute("tooltipDelay")]
        public Int32 TooltipDelay
        {
            get
            {
                return _tooltipDelay;
            }
            set
            {
                _tooltipDelay = value;
                MarkDirty("TooltipDelay");
            }
        }
        [ClientNameAttribute("isMenuOpenOnStart")]
        public Boolean IsMenuOpenOnStart
        {
            get
            {
                return _isMenuOpenOnStart;
            }
            set
            {
                _isMenuOpenOnStart = value;
                MarkDirty("IsMenuOpenOnStart");
            }
        }
    }
}
