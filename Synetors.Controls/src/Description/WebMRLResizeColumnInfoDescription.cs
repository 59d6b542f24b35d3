/*
 * Description for "WebMRLResizeColumnInfo"; Type returns the exact key its metadata class
 * registers under.
 */
using System;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	[System.Runtime.CompilerServices.DontHide()]
	[System.Runtime.CompilerServices.DontObfuscate()]
	public class WebMRLResizeColumnInfoDescription : Description
	{
		public virtual string Type
		{
			get { return "WebMRLResizeColumnInfo"; }
		}
	}
}
