/*
 * Defines a description type with no properties of its own, whose Type always reports
 * "ChartResizeIdleEventArgs".
 */
namespace Synetors.Controls.Description
{
	using System;

	using System.Runtime.CompilerServices;

	[DontHide]
	[DontObfuscate]
	public class ChartResizeIdleEventArgsDescription : Description
	{
		public virtual string Type
		{
			get
			{
				return "ChartResizeIdleEventArgs";
			}
		}
	}
}
