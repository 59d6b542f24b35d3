/*
 * Describes a NextWeekExpression as an OffsettableWeekExpressionDescription subtype whose Type is
 * "NextWeekExpression", with a by-value flag and an alias of that same name.
 */
using System;
using System.Runtime.CompilerServices;

using Synetors.Framework.Serialization;

namespace Synetors.Controls.Description {
[DontObfuscate] [DontHide]
public class NextWeekExpressionDescription : OffsettableWeekExpressionDescription {
	public override string Type {
		get {
			return "NextWeekExpression";
		}
	}

	[DontObfuscate]
	private static bool __marshalByValue = true;
	[DontObfuscate]
	private static string __marshalByValueAlias = "NextWeekExpression";
}
}
