/*
 * Declares two attributes, hidden from IntelliSense, whose constructors each require one string
 * and forward it unchanged to the WidgetAttribute constructor; neither holds a value of its own.
 */
using System.Runtime.CompilerServices;


namespace System.Runtime.CompilerServices 
{    
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class AutoModuleNameAttribute : WidgetAttribute
    {
        public AutoModuleNameAttribute(string name)
            : base(name)
        {

        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class BlazorUseDirectRenderAttribute : WidgetAttribute
    {
        public BlazorUseDirectRenderAttribute(string elementName)
            : base(elementName)
        {

        }
    }
}
