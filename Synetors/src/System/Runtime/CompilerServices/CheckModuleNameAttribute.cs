/*
 * Declares one attribute, hidden from IntelliSense, whose only constructor forwards its required
 * name string to WidgetAttribute.
 */
namespace System.Runtime.CompilerServices
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class CheckModuleNameAttribute : WidgetAttribute
	{
		public CheckModuleNameAttribute(string name)
            : base(name)
		{

		}
	}
}
