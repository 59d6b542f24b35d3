/*
 * Describes a NextYearExpression as a WrapperExpressionDescription subtype whose Type is
 * "NextYearExpression", with a by-value flag and an alias of that same name.
 */
using System;
using System.Runtime.CompilerServices;

using Synetors.Framework.Serialization;

namespace Synetors.Controls.Description {
[DontObfuscate] [DontHide]
public class NextYearExpressionDescription : WrapperExpressionDescription {
	public override string Type {
		get {
			return "NextYearExpression";
		}
	}

	[DontObfuscate]
	private static bool __marshalByValue = true;
	[DontObfuscate]
	private static string __marshalByValueAlias = "NextYearExpression";
}
}
