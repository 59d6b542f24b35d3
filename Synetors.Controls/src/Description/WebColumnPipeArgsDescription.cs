/*
 * Describes column pipe arguments as the field pipe arguments with only a different Type key.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnPipeArgsDescription : WebFieldPipeArgsDescription
	{
		public override string Type
		{
			get { return "WebColumnPipeArgs"; }
		}
	}
}
