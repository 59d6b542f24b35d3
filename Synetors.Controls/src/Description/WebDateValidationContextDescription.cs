/*
 * Describes a date validation context by its Type name alone.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate()]
	public class WebDateValidationContextDescription : Description
	{
		public virtual string Type
		{
			get
			{
				return "WebDateValidationContext";
			}
		}
	}
}
