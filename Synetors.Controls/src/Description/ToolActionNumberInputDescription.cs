/*
 * Describes a number-input tool action, adding a double Value to the ToolAction properties; the
 * setter stores the value and marks Value dirty.
 */
namespace Synetors.Controls.Description
{
    using System;
	using System.Runtime.CompilerServices;


    [DontHideAttribute]
    [DontObfuscateAttribute]
	
    public class ToolActionNumberInputDescription : ToolActionDescription
    {
        /// <summary>
        /// Starts at 0.0; any double, including NaN or infinity, is stored as given.
        /// </summary>
        private Double _value = 0.0;
        public override String Type
        { 
            get
            {
                return "ToolActionNumberInput";
            }
        }

        public ToolActionNumberInputDescription() { }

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
