/*
 * Describes number-input tool action info: all ToolActionInfo properties plus a double Value,
 * registered as ToolActionNumberInputInfo.
 */
namespace Synetors.Controls.Description
{
    using System;
	using System.Runtime.CompilerServices;


    [DontHideAttribute]
    [DontObfuscateAttribute]
	
    public class ToolActionNumberInputInfoDescription : ToolActionInfoDescription
    {
        [DontObfuscateAttribute]
        private static Boolean __marshalByValue = true;
        [DontObfuscateAttribute]
        private static String __marshalByValueAlias = "ToolActionNumberInputInfo";
        /// <summary>
        /// Defaults to 0.0; the setter stores any double and marks Value dirty, with no range check
        /// against other properties.
        /// </summary>
        private Double _value = 0.0;
        public override String Type
        { 
            get
            {
                return "ToolActionNumberInputInfo";
            }
        }

        public ToolActionNumberInputInfoDescription() { }

        [ClientNameAttribute("value")]
        public Double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                MarkDirty("Value");
            }
        }
    }
}
