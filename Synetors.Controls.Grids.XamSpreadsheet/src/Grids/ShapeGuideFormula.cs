/*
 * Maps DrawingML guide operator names to functions on doubles, with angles in 60000ths of a
 * degree. GetFormula1, GetFormula2 and GetFormula3 select by operator name for one, two or three
 * operands. An unknown one-operand name falls back to Val, and unknown two- or three-operand names
 * return null.
 */
using System;

namespace Synetors.Controls.Grids
{
	internal class ShapeGuideFormula
	{
		internal const double UnitsPerDegree = 60000d;

		internal static readonly Func<double, double> Abs = x => Math.Abs(x);
		internal static readonly Func<double, double> Sqrt = x => Math.Sqrt(x);
		internal static readonly Func<double, double> Val = x => x;

		/// <summary>
		/// At2 returns the angle of (x, y) in 60000ths of a degree: At2(1, 1) gives 2700000, which
		/// is 45°.
		/// </summary>
		internal static readonly Func<double, double, double> At2 = (x, y) => FromRads(Math.Atan2(y, x));
		/// <summary>
		/// Cos, Sin and Tan scale x by the trigonometric function of angle y, given in 60000ths of
		/// a degree. For example, Cos(100, 5400000) is about 0.
		/// </summary>
		internal static readonly Func<double, double, double> Cos = (x, y) => x * Math.Cos(ToRads(y));
		internal static readonly Func<double, double, double> Max = (x, y) => x > y ? x : y;
		internal static readonly Func<double, double, double> Min = (x, y) => x < y ? x : y;
		internal static readonly Func<double, double, double> Sin = (x, y) => x * Math.Sin(ToRads(y));
		internal static readonly Func<double, double, double> Tan = (x, y) => x * Math.Tan(ToRads(y));

		internal static readonly Func<double, double, double, double> MultiplyDivide = (x, y, z) => x * y / z;
		internal static readonly Func<double, double, double, double> AddSubtract = (x, y, z) => x + y - z;
		internal static readonly Func<double, double, double, double> AddDivide = (x, y, z) => (x + y) / z;
		/// <summary>
		/// The condition is strictly greater than zero, so x equal to 0 selects z.
		/// </summary>
		internal static readonly Func<double, double, double, double> IfElse = (x, y, z) => x > 0 ? y : z;
		internal static readonly Func<double, double, double, double> Cat2 = (x, y, z) => x * Math.Cos(Math.Atan2(z, y));
		internal static readonly Func<double, double, double, double> Mod = (x, y, z) => Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// Clamps y into [x, z]: Pin(0, 150, 100) gives 100, and Pin(0, -5, 100) gives 0.
		/// </summary>
		internal static readonly Func<double, double, double, double> Pin = (x, y, z) => y < x ? x : y > z ? z : y;
		internal static readonly Func<double, double, double, double> Sat2 = (x, y, z) => x * Math.Sin(Math.Atan2(z, y));

		private static double ToRads(double sixyThousandsOfDegrees)
		{
			return sixyThousandsOfDegrees / UnitsPerDegree / 180 * Math.PI;
		}
		private static double FromRads(double radians)
		{
			return radians * 180 / Math.PI * UnitsPerDegree;
		}

		internal static Func<double, double> GetFormula1(string name)
		{
			switch (name)
			{
				case "val":
					return Val;
				case "abs":
					return Abs;
				case "sqrt":
					return Sqrt;
			}
			// Any other one-operand name returns its operand unchanged.
			return Val;
		}

		internal static Func<double, double, double> GetFormula2(string name)
		{
			switch (name)
			{
				case "at2":
					return At2;
				case "cos":
					return Cos;
				case "max":
					return Max;
				case "min":
					return Min;
				case "sin":
					return Sin;
				case "tan":
					return Tan;
				default:
					return null;
			}
		}

		internal static Func<double, double, double, double> GetFormula3(string name)
		{
			switch (name)
			{
				case "*/":
					return MultiplyDivide;
				case "+-":
					return AddSubtract;
				case "+/":
					return AddDivide;
				case "?:":
					return IfElse;
				case "cat2":
					return Cat2;
				case "mod":
					return Mod;
				case "pin":
					return Pin;
				case "sat2":
					return Sat2;
			}

			return null;
		}
	}
}
