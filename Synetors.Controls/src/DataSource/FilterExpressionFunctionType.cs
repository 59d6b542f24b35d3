/*
 * Explicit values fix each function's number from 0 to 25 regardless of member order; the names
 * group into string, date part, rounding and other operations.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[JsonAPIWidget]
	[DontHide]
	[DontObfuscate]
	public enum FilterExpressionFunctionType
	{
		Contains = 0,
		EndsWith = 1,
		StartsWith = 2,

		[TSClientName("Length")]
		Length = 3,

		IndexOf = 4,
		Replace = 5,
		Substring = 6,
		ToLower = 7,
		ToUpper = 8,
		Trim = 9,
		Concat = 10,
		Day = 11,
		Hour = 12,
		Minute = 13,
		Month = 14,
		Second = 15,
		Year = 16,
		Round = 17,
		Floor = 18,
		Ceiling = 19,
		Date = 20,
		Time = 21,
		Now = 22,
		IsOf = 23,
		Cast = 24,
		Env = 25
	}
}
