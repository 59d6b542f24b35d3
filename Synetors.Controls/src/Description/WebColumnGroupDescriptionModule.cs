/*
 * Registers column group support by running the column module before the column group metadata, so
 * base registrations come first.
 */
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class WebColumnGroupDescriptionModule 
	{
		public static void Register(TypeDescriptionContext context)
		{	
		  WebColumnDescriptionModule.Register(context);
		  WebColumnGroupDescriptionMetadata.Register(context);
		}
	}
}
