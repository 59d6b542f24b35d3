/*
 * Entry point that registers WebCarouselSlide with a type description context by handing the
 * context straight to the metadata class's Register.
 */
using Synetors.Controls.Interactions;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public 	class WebCarouselSlideDescriptionModule 
	{
		public static void Register(TypeDescriptionContext context)
		{
			WebCarouselSlideDescriptionMetadata.Register(context);
		}
	}
}
