/*
 * Describes label tool action info; it inherits every ToolActionInfo property and adds none,
 * differing only in its type name and alias.
 */
namespace Synetors.Controls.Description
{
    using System;
	using System.Runtime.CompilerServices;


    [DontHideAttribute]
    [DontObfuscateAttribute]
	
    public class ToolActionLabelInfoDescription : ToolActionInfoDescription
    {
        [DontObfuscateAttribute]
        private static Boolean __marshalByValue = true;
        /// <summary>
        /// Same text as Type and as the registered name.
        /// </summary>
        [DontObfuscateAttribute]
        private static String __marshalByValueAlias = "ToolActionLabelInfo";
        public override String Type
        { 
            get
            {
                return "ToolActionLabelInfo";
            }
        }

        public ToolActionLabelInfoDescription() { }
    }
}
