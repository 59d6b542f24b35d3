/*
 * Describes icon-menu tool action info: icon-button info plus a ShowArrowIcon flag, registered
 * under the ToolActionIconMenuInfo name.
 */
namespace Synetors.Controls.Description
{
    using System;
	using System.Runtime.CompilerServices;


    [DontHideAttribute]
    [DontObfuscateAttribute]
	
    public class ToolActionIconMenuInfoDescription : ToolActionIconButtonInfoDescription
    {
        [DontObfuscateAttribute]
        private static Boolean __marshalByValue = true;
        [DontObfuscateAttribute]
        private static String __marshalByValueAlias = "ToolActionIconMenuInfo";
        /// <summary>
        /// False until set; the setter marks ShowArrowIcon dirty on every assignment, and that is
        /// how a change reaches the dirty set.
        /// </summary>
        private Boolean _showArrowIcon = false;
        public override String Type
        { 
            get
            {
                return "ToolActionIconMenuInfo";
            }
        }

        public ToolActionIconMenuInfoDescription() { }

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
