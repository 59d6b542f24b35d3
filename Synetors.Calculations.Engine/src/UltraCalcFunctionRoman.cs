/*
 * Converts a whole number from 0 to 3999 into Roman numerals in one of five forms, from 0
 * (classic) to 4 (simplified). Evaluate reads an optional form argument, checks both ranges and
 * hands the number to the nested RomanNumeral class. That class holds one lazily built static
 * table of value and symbol pairs per form and builds the numeral greedily from the chosen table.
 * Higher forms add more subtractive pairs, so the same number can come out shorter. Zero gives an
 * empty string.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionRoman : BuiltInFunctionBase
    {
		#region Evaluate

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			int valueForm;
			CalculationValue valueToConvert;
			int valueToConvertInteger;

			// With two arguments the form is on top of the stack, so it is popped before the
			// number.
			if (argumentCount == 2)
			{
				valueToConvert = numberStack.Pop();
				if (valueToConvert.IsError)
					return new CalculationValue(valueToConvert.ToErrorValue());

				object resolvedValue = valueToConvert.GetResolvedValue();
				// A boolean form maps true to 0 and false to 4, the same mapping as
				// ToString(bool); any other value goes through ToInt and is range-checked below.
				if (resolvedValue is bool)
					valueForm = (bool)resolvedValue ? 0 : 4;
				else
					valueForm = valueToConvert.ToInt();
			}
			else
			{
				// With one argument, the classic form is used.
				valueForm = 0;
			}
				
			valueToConvert = numberStack.Pop();
			if (valueToConvert.IsError)
				return new CalculationValue(valueToConvert.ToErrorValue());

			valueToConvertInteger = valueToConvert.ToInt();
			// This check returns a Value error for an out-of-range number or form, so the
			// ArgumentException thrown by the RomanNumeral constructor or GetRomanNumeral is never
			// reached from here.
			if (valueToConvertInteger < 0 || valueToConvertInteger > 3999 || valueForm < 0 || valueForm > 4)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			RomanNumeral r = new RomanNumeral(valueToConvertInteger);
			return new CalculationValue(r.ToString(valueForm));
		}
		#endregion //Evaluate

		#region Name

		public override string Name
		{
			get { return "roman"; }
		}
		#endregion //Name

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}
		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}
		#endregion //MaxArgs

		#region RomanNumeral class

		/// <summary>
		/// Holds one number and renders it with the static form tables, which are shared by all
		/// instances.
		/// </summary>
		internal class RomanNumeral
		{
			/// <summary>
			/// Always within 0 to 3999, as the constructor ensures.
			/// </summary>
			private int number;
			/// <summary>
			/// Each table is filled on first use by its property and is ordered from largest to
			/// smallest value, an order the greedy loop in GetRomanNumeral depends on.
			/// </summary>
			private static List<Tuple<int, string>> classicValues;
			private static List<Tuple<int, string>> conciseValues1;
			private static List<Tuple<int, string>> conciseValues2;
			private static List<Tuple<int, string>> conciseValues3;
			private static List<Tuple<int, string>> simplifiedValues;

			/// <summary>
			/// Accepts 0 through 3999; zero is allowed and renders as empty text.
			/// </summary>
			public RomanNumeral(int number)
			{
				if (number < 0 || number > 3999)
					throw new ArgumentException("Number must be between 1 and 3999", "number");
				this.number = number;
			}

			public int Number { get { return this.number; } }

			#region Romanization Sets

			#region ClassicValues

			/// <summary>
			/// Thirteen pairs, where subtraction uses only I, X or C before the next two larger
			/// symbols, for example 4 as IV and 900 as CM.
			/// </summary>
			private static List<Tuple<int, string>> ClassicValues
			{
				get
				{
					if (classicValues == null)
					{
						classicValues = new List<Tuple<int, string>>(13);
						classicValues.Add(Tuple.Create(1000, "M"));
						classicValues.Add(Tuple.Create(900, "CM"));
						classicValues.Add(Tuple.Create(500, "D"));
						classicValues.Add(Tuple.Create(400, "CD"));
						classicValues.Add(Tuple.Create(100, "C"));
						classicValues.Add(Tuple.Create(90, "XC"));
						classicValues.Add(Tuple.Create(50, "L"));
						classicValues.Add(Tuple.Create(40, "XL"));
						classicValues.Add(Tuple.Create(10, "X"));
						classicValues.Add(Tuple.Create(9, "IX"));
						classicValues.Add(Tuple.Create(5, "V"));
						classicValues.Add(Tuple.Create(4, "IV"));
						classicValues.Add(Tuple.Create(1, "I"));
					}

					return classicValues;
				}
			}
			#endregion //ClassicValues

			#region ConciseValues1

			/// <summary>
			/// Adds 950 LM, 450 LD, 95 VC and 45 VL to the classic set, so 45 becomes VL instead of
			/// XLV.
			/// </summary>
			private static List<Tuple<int, string>> ConciseValues1
			{
				get
				{
					if (conciseValues1 == null)
					{
						conciseValues1 = new List<Tuple<int, string>>(17);
						conciseValues1.Add(Tuple.Create(1000, "M"));
						conciseValues1.Add(Tuple.Create(950, "LM"));
						conciseValues1.Add(Tuple.Create(900, "CM"));
						conciseValues1.Add(Tuple.Create(500, "D"));
						conciseValues1.Add(Tuple.Create(450, "LD"));
						conciseValues1.Add(Tuple.Create(400, "CD"));
						conciseValues1.Add(Tuple.Create(100, "C"));
						conciseValues1.Add(Tuple.Create(95, "VC"));
						conciseValues1.Add(Tuple.Create(90, "XC"));
						conciseValues1.Add(Tuple.Create(50, "L"));
						conciseValues1.Add(Tuple.Create(45, "VL"));
						conciseValues1.Add(Tuple.Create(40, "XL"));
						conciseValues1.Add(Tuple.Create(10, "X"));
						conciseValues1.Add(Tuple.Create(9, "IX"));
						conciseValues1.Add(Tuple.Create(5, "V"));
						conciseValues1.Add(Tuple.Create(4, "IV"));
						conciseValues1.Add(Tuple.Create(1, "I"));
					}

					return conciseValues1;
				}
			}
			#endregion //ConciseValues1

			#region ConciseValues2

			/// <summary>
			/// Adds 990 XM, 490 XD, 99 IC and 49 IL, so 99 becomes IC instead of XCIX.
			/// </summary>
			private static List<Tuple<int, string>> ConciseValues2
			{
				get
				{
					if (conciseValues2 == null)
					{
						conciseValues2 = new List<Tuple<int, string>>(21);
						conciseValues2.Add(Tuple.Create(1000, "M"));
						conciseValues2.Add(Tuple.Create(990, "XM"));
						conciseValues2.Add(Tuple.Create(950, "LM"));
						conciseValues2.Add(Tuple.Create(900, "CM"));
						conciseValues2.Add(Tuple.Create(500, "D"));
						conciseValues2.Add(Tuple.Create(490, "XD"));
						conciseValues2.Add(Tuple.Create(450, "LD"));
						conciseValues2.Add(Tuple.Create(400, "CD"));
						conciseValues2.Add(Tuple.Create(100, "C"));
						conciseValues2.Add(Tuple.Create(99, "IC"));
						conciseValues2.Add(Tuple.Create(95, "VC"));
						conciseValues2.Add(Tuple.Create(90, "XC"));
						conciseValues2.Add(Tuple.Create(50, "L"));
						conciseValues2.Add(Tuple.Create(49, "IL"));
						conciseValues2.Add(Tuple.Create(45, "VL"));
						conciseValues2.Add(Tuple.Create(40, "XL"));
						conciseValues2.Add(Tuple.Create(10, "X"));
						conciseValues2.Add(Tuple.Create(9, "IX"));
						conciseValues2.Add(Tuple.Create(5, "V"));
						conciseValues2.Add(Tuple.Create(4, "IV"));
						conciseValues2.Add(Tuple.Create(1, "I"));
					}

					return conciseValues2;
				}
			}
			#endregion //ConciseValues2

			#region ConciseValues3

			/// <summary>
			/// Adds 995 VM and 495 VD on top of the form 2 pairs, so 995 becomes VM.
			/// </summary>
			private static List<Tuple<int, string>> ConciseValues3
			{
				get
				{
					if (conciseValues3 == null)
					{
						conciseValues3 = new List<Tuple<int, string>>(23);
						conciseValues3.Add(Tuple.Create(1000, "M"));
						conciseValues3.Add(Tuple.Create(995, "VM"));
						conciseValues3.Add(Tuple.Create(990, "XM"));
						conciseValues3.Add(Tuple.Create(950, "LM"));
						conciseValues3.Add(Tuple.Create(900, "CM"));
						conciseValues3.Add(Tuple.Create(500, "D"));
						conciseValues3.Add(Tuple.Create(495, "VD"));
						conciseValues3.Add(Tuple.Create(490, "XD"));
						conciseValues3.Add(Tuple.Create(450, "LD"));
						conciseValues3.Add(Tuple.Create(400, "CD"));
						conciseValues3.Add(Tuple.Create(100, "C"));
						conciseValues3.Add(Tuple.Create(99, "IC"));
						conciseValues3.Add(Tuple.Create(95, "VC"));
						conciseValues3.Add(Tuple.Create(90, "XC"));
						conciseValues3.Add(Tuple.Create(50, "L"));
						conciseValues3.Add(Tuple.Create(49, "IL"));
						conciseValues3.Add(Tuple.Create(45, "VL"));
						conciseValues3.Add(Tuple.Create(40, "XL"));
						conciseValues3.Add(Tuple.Create(10, "X"));
						conciseValues3.Add(Tuple.Create(9, "IX"));
						conciseValues3.Add(Tuple.Create(5, "V"));
						conciseValues3.Add(Tuple.Create(4, "IV"));
						conciseValues3.Add(Tuple.Create(1, "I"));
					}

					return conciseValues3;
				}
			}
			#endregion //ConciseValues3

			#region SimplifiedValues

			/// <summary>
			/// Adds 999 IM and 499 ID, the largest set, so 999 becomes IM instead of CMXCIX.
			/// </summary>
			private static List<Tuple<int, string>> SimplifiedValues
			{
				get
				{
					if (simplifiedValues == null)
					{
						simplifiedValues = new List<Tuple<int, string>>(25);
						simplifiedValues.Add(Tuple.Create(1000, "M"));
						simplifiedValues.Add(Tuple.Create(999, "IM"));
						simplifiedValues.Add(Tuple.Create(995, "VM"));
						simplifiedValues.Add(Tuple.Create(990, "XM"));
						simplifiedValues.Add(Tuple.Create(950, "LM"));
						simplifiedValues.Add(Tuple.Create(900, "CM"));
						simplifiedValues.Add(Tuple.Create(500, "D"));
						simplifiedValues.Add(Tuple.Create(499, "ID"));
						simplifiedValues.Add(Tuple.Create(495, "VD"));
						simplifiedValues.Add(Tuple.Create(490, "XD"));
						simplifiedValues.Add(Tuple.Create(450, "LD"));
						simplifiedValues.Add(Tuple.Create(400, "CD"));
						simplifiedValues.Add(Tuple.Create(100, "C"));
						simplifiedValues.Add(Tuple.Create(99, "IC"));
						simplifiedValues.Add(Tuple.Create(95, "VC"));
						simplifiedValues.Add(Tuple.Create(90, "XC"));
						simplifiedValues.Add(Tuple.Create(50, "L"));
						simplifiedValues.Add(Tuple.Create(49, "IL"));
						simplifiedValues.Add(Tuple.Create(45, "VL"));
						simplifiedValues.Add(Tuple.Create(40, "XL"));
						simplifiedValues.Add(Tuple.Create(10, "X"));
						simplifiedValues.Add(Tuple.Create(9, "IX"));
						simplifiedValues.Add(Tuple.Create(5, "V"));
						simplifiedValues.Add(Tuple.Create(4, "IV"));
						simplifiedValues.Add(Tuple.Create(1, "I"));
					}

					return simplifiedValues;
				}
			}
			#endregion //SimplifiedValues

			#endregion //Romanization Sets

			/// <summary>
			/// With no form given, the classic form is used.
			/// </summary>
			public override string ToString()
			{
				return this.ToString(0);
			}

			/// <summary>
			/// true selects form 0 and false selects form 4, the same mapping Evaluate applies to a
			/// boolean form argument.
			/// </summary>
			public string ToString(bool form)
			{
				if (form)
					return this.ToString(0);
				else
					return this.ToString(4);
			}

			public string ToString(int form)
			{
				// Zero returns before the form is looked at, so zero never throws, even for an
				// unknown form.
				if (this.number == 0)
					return string.Empty;

				return GetRomanNumeral(this.number, form);
			}

			/// <summary>
			/// Walks the chosen table from the largest value down, subtracting each value as often
			/// as it still fits and appending its symbol. For example, 1994 in form 0 gives M, CM,
			/// XC and IV, which is MCMXCIV, while in form 4 the 990 XM pair applies and it gives
			/// MXMIV.
			/// </summary>
			internal static string GetRomanNumeral(int number, int form)
			{
				List<Tuple<int, string>> rangePlacements;
				switch (form)
				{
					case 0: rangePlacements = ClassicValues; break;
					case 1: rangePlacements = ConciseValues1; break;
					case 2: rangePlacements = ConciseValues2; break;
					case 3: rangePlacements = ConciseValues3; break;
					case 4: rangePlacements = SimplifiedValues; break;
					// Only forms 0 to 4 exist; Evaluate's range check keeps other forms away from
					// this line.
					default: throw new ArgumentException("form");
				}

				System.Text.StringBuilder output = new System.Text.StringBuilder();

				foreach (Tuple<int, string> rangePlacement in rangePlacements)
				{
					// A while loop is used because a symbol may repeat, as in 3000 becoming MMM.
					while (number >= rangePlacement.Item1)
					{
						number -= rangePlacement.Item1;
						output.Append(rangePlacement.Item2);
					}
				}

				return output.ToString();
			}

		}
		#endregion //RomanNumeral class
	}
}
