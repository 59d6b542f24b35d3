/*
 * Registration entry point for the combo-box group; it takes a context and makes no calls on it.
 */
namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion


	[System.Runtime.CompilerServices.SwiftExposedToObjC]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebBaseComboBoxDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
        {

		}
	}
}
