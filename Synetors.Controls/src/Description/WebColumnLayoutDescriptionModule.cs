/*
 * Registers column layout support by running the column group module first, which itself runs the
 * column module, and then the layout metadata.
 */
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class WebColumnLayoutDescriptionModule 
	{
		public static void Register(TypeDescriptionContext context)
		{	
		  WebColumnGroupDescriptionModule.Register(context);
		  WebColumnLayoutDescriptionMetadata.Register(context);
		}
	}
}
