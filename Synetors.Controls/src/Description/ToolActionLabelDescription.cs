/*
 * Describes a label tool action; it adds no properties of its own and only reports ToolActionLabel
 * as its type name.
 */
namespace Synetors.Controls.Description
{
    using System;
	using System.Runtime.CompilerServices;


    [DontHideAttribute]
    [DontObfuscateAttribute]
	
    public class ToolActionLabelDescription : ToolActionDescription
    {
        public override String Type
        { 
            get
            {
                return "ToolActionLabel";
            }
        }

        public ToolActionLabelDescription() { }
    }
}
