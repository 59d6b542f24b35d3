/*
 * Describes a date summary operand; it adds nothing to its summary-operand base except the
 * WebDateSummaryOperand Type.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate()]
	public class WebDateSummaryOperandDescription : WebSummaryOperandDescription
	{
		public override string Type
		{
			get
			{
				return "WebDateSummaryOperand";
			}
		}
	}
}
