/*
 * Registers the percentage volume oscillator indicator description with a context by handing the
 * context straight to its metadata class, with no other step.
 */
using Synetors;
using Synetors.Shared;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public  class PercentageVolumeOscillatorIndicatorDescriptionModule
	{

		public static  void Register(TypeDescriptionContext context)
		{
			PercentageVolumeOscillatorIndicatorDescriptionMetadata.Register(context);
		}
	}

}
