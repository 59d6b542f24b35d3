/*
 * Event-argument description with no properties; Type returns the name its metadata registers
 * under.
 */
using System;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class OnPopupEventArgsDescription : Description
	{
		public virtual string Type { get { return "OnPopupEventArgs"; } }
	}
}
