/*
 * Declares the slice kind of shape annotation: the constructor fixes DataTarget to Slice, and
 * CreateInstanceCore keeps this type when a Freezable is cloned.
 */
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors.Controls;
using Synetors.Controls.Description;

	

namespace Synetors.Controls.Charts
{
	[Widget]
	[DontObfuscate]
	
	public class UserSliceAnnotation: UserShapeAnnotation
	{	public UserSliceAnnotation():base()
		{
			this.DataTarget = UserAnnotationTarget.Slice;
		}
		protected override System.Windows.Freezable CreateInstanceCore()
		{
			return new UserSliceAnnotation();
		}







	}

	
}
