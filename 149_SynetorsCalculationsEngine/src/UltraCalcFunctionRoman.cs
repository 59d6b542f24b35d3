using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Spreadsheet ROMAN function: turns an integer from 0 to 3999 into Roman numeral text in one
	/// of five forms, 0 classic through 4 simplified.
	/// </summary>
	internal class UltraCalcFunctionRoman : Synetors.Calculations.Engine.BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, Int32 argumentCount)
		{
			Int32 form;

			// Arguments pop in reverse order, so with two arguments the form comes off the stack
			// first and the number second.
			if (2 == argumentCount)
			{
				var t = numberStack.Pop();

				if (t.IsError)
					return new CalculationValue(t.ToErrorValue());

				var form1 = t.GetResolvedValue();

				if (form1 is Boolean)
				{
					// A boolean form maps TRUE to the classic form 0 and FALSE to the simplified
					// form 4, matching ToString(bool).
					form = (Boolean)form1 ? 0 : 4;
				}
				else
					form = t.ToInt();
			}
			else form = 0;

			// With one argument the form stays 0 and only the number is on the stack.
			var expr = numberStack.Pop();

			if (expr.IsError)
				return new CalculationValue(expr.ToErrorValue());

			var n = expr.ToInt();

			// Out-of-range numbers become a #VALUE! error here so that the RomanNumeral
			// constructor, which throws on the same range, is never reached with them.
			if (n < 0 || 3999 < n)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			// A form outside 0 to 4 would make GetRomanNumeral throw an ArgumentException, so it
			// becomes a #VALUE! error here instead.
			if (form < 0 || 4 < form)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			var num = new RomanNumeral(n);
			return new CalculationValue(num.ToString(form));
		}

		#region Base Class Overrides

		public override String Name
		{
			get
			{
                return "roman";
			}
		}

		public override Int32 MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override Int32 MaxArgs
		{
			get
			{
				return 2;
			}
		}

		#endregion //Base Class Overrides

		#region RomanNumeral

		/// <summary>
		/// Holds one value from 0 to 3999 and builds its numeral greedily from lookup tables sorted
		/// from highest value to lowest.
		/// </summary>
		internal class RomanNumeral
		{
			#region Member Variables

			private Int32 number;
			private static List<Tuple<Int32, String>> classicValues;
			private static List<Tuple<Int32, String>> conciseValues1;
			private static List<Tuple<Int32, String>> conciseValues2;
			private static List<Tuple<Int32, String>> conciseValues3;
			private static List<Tuple<Int32, String>> simplifiedValues;


			#endregion //Member Variables

			#region Constructor

			public RomanNumeral(Int32 number)
			{
				// Zero passes this check even though the message says 1; ToString turns zero into
				// an empty string.
				if (number < 0 || 3999 < number)
					throw new ArgumentException("Number must be between 1 and 3999", "number");

				this.number = number;
			}

			#endregion //Constructor

			#region Properties

			/// <summary>
			/// Gets the numeric value of the roman numeral
			/// </summary>
			/// <value>The number.</value>
			public Int32 Number { get { return this.number; } }


			#region ClassicValues

			// return a cached instance of the classic value lookup Tuples sorted from
			// highest value to lowest so that we can easily put them together in order
			//
			private static List<Tuple<Int32, String>> ClassicValues
			{
				get
				{
					if (null == classicValues)
					{
						// Each table is built lazily on first use and then shared by every
						// instance; the build is not guarded by a lock.
						classicValues = new List<Tuple<Int32, String>>(13);
						classicValues.Add(new Tuple<Int32, String>(1000, "M"));
						classicValues.Add(new Tuple<Int32, String>(900, "CM"));
						classicValues.Add(new Tuple<Int32, String>(500, "D"));
						classicValues.Add(new Tuple<Int32, String>(400, "CD"));
						classicValues.Add(new Tuple<Int32, String>(100, "C"));
						classicValues.Add(new Tuple<Int32, String>(90, "XC"));
						classicValues.Add(new Tuple<Int32, String>(50, "L"));
						classicValues.Add(new Tuple<Int32, String>(40, "XL"));
						classicValues.Add(new Tuple<Int32, String>(10, "X"));
						classicValues.Add(new Tuple<Int32, String>(9, "IX"));
						classicValues.Add(new Tuple<Int32, String>(5, "V"));
						classicValues.Add(new Tuple<Int32, String>(4, "IV"));
						classicValues.Add(new Tuple<Int32, String>(1, "I"));
					}

					return classicValues;
				}
			}

			#endregion //ClassicValues

			#region ConciseValues1

			// return a cached instance of the concise value 1 lookup Tuples sorted from
			// highest value to lowest so that we can easily put them together in order
			//
			private static List<Tuple<Int32, String>> ConciseValues1
			{
				get
				{
					if (null == conciseValues1)
					{
						conciseValues1 = new List<Tuple<Int32, String>>(17);
						conciseValues1.Add(new Tuple<Int32, String>(1000, "M"));
						// The concise tables add subtractive pairs that skip more than one step,
						// so 950 becomes LM instead of CML.
						conciseValues1.Add(new Tuple<Int32, String>(950, "LM"));
						conciseValues1.Add(new Tuple<Int32, String>(900, "CM"));
						conciseValues1.Add(new Tuple<Int32, String>(500, "D"));
						conciseValues1.Add(new Tuple<Int32, String>(450, "LD"));
						conciseValues1.Add(new Tuple<Int32, String>(400, "CD"));
						conciseValues1.Add(new Tuple<Int32, String>(100, "C"));
						conciseValues1.Add(new Tuple<Int32, String>(95, "VC"));
						conciseValues1.Add(new Tuple<Int32, String>(90, "XC"));
						conciseValues1.Add(new Tuple<Int32, String>(50, "L"));
						conciseValues1.Add(new Tuple<Int32, String>(45, "VL"));
						conciseValues1.Add(new Tuple<Int32, String>(40, "XL"));
						conciseValues1.Add(new Tuple<Int32, String>(10, "X"));
						conciseValues1.Add(new Tuple<Int32, String>(9, "IX"));
						conciseValues1.Add(new Tuple<Int32, String>(5, "V"));
						conciseValues1.Add(new Tuple<Int32, String>(4, "IV"));
						conciseValues1.Add(new Tuple<Int32, String>(1, "I"));
					}

					return conciseValues1;
				}
			}

			#endregion //ConciseValues1

			#region ConciseValues2

			// return a cached instance of the concise value 2 lookup Tuples sorted from
			// highest value to lowest so that we can easily put them together in order
			//
			private static List<Tuple<Int32, String>> ConciseValues2
			{
				get
				{
					if (null == conciseValues2)
					{
						conciseValues2 = new List<Tuple<Int32, String>>(21);
						conciseValues2.Add(new Tuple<Int32, String>(1000, "M"));
						conciseValues2.Add(new Tuple<Int32, String>(990, "XM"));
						conciseValues2.Add(new Tuple<Int32, String>(950, "LM"));
						conciseValues2.Add(new Tuple<Int32, String>(900, "CM"));
						conciseValues2.Add(new Tuple<Int32, String>(500, "D"));
						conciseValues2.Add(new Tuple<Int32, String>(490, "XD"));
						conciseValues2.Add(new Tuple<Int32, String>(450, "LD"));
						conciseValues2.Add(new Tuple<Int32, String>(400, "CD"));
						conciseValues2.Add(new Tuple<Int32, String>(100, "C"));
						conciseValues2.Add(new Tuple<Int32, String>(99, "IC"));
						conciseValues2.Add(new Tuple<Int32, String>(95, "VC"));
						conciseValues2.Add(new Tuple<Int32, String>(90, "XC"));
						conciseValues2.Add(new Tuple<Int32, String>(50, "L"));
						conciseValues2.Add(new Tuple<Int32, String>(49, "IL"));
						conciseValues2.Add(new Tuple<Int32, String>(45, "VL"));
						conciseValues2.Add(new Tuple<Int32, String>(40, "XL"));
						conciseValues2.Add(new Tuple<Int32, String>(10, "X"));
						conciseValues2.Add(new Tuple<Int32, String>(9, "IX"));
						conciseValues2.Add(new Tuple<Int32, String>(5, "V"));
						conciseValues2.Add(new Tuple<Int32, String>(4, "IV"));
						conciseValues2.Add(new Tuple<Int32, String>(1, "I"));
					}

					return conciseValues2;
				}
			}

			#endregion //ConciseValues2

			#region ConciseValues3

			// return a cached instance of the concise value 3 lookup Tuples sorted from
			// highest value to lowest so that we can easily put them together in order
			//
			private static List<Tuple<Int32, String>> ConciseValues3
			{
				get
				{
					if (null == conciseValues3)
					{
						conciseValues3 = new List<Tuple<Int32, String>>(23);
						conciseValues3.Add(new Tuple<Int32, String>(1000, "M"));
						conciseValues3.Add(new Tuple<Int32, String>(995, "VM"));
						conciseValues3.Add(new Tuple<Int32, String>(990, "XM"));
						conciseValues3.Add(new Tuple<Int32, String>(950, "LM"));
						conciseValues3.Add(new Tuple<Int32, String>(900, "CM"));
						conciseValues3.Add(new Tuple<Int32, String>(500, "D"));
						conciseValues3.Add(new Tuple<Int32, String>(495, "VD"));
						conciseValues3.Add(new Tuple<Int32, String>(490, "XD"));
						conciseValues3.Add(new Tuple<Int32, String>(450, "LD"));
						conciseValues3.Add(new Tuple<Int32, String>(400, "CD"));
						conciseValues3.Add(new Tuple<Int32, String>(100, "C"));
						conciseValues3.Add(new Tuple<Int32, String>(99, "IC"));
						conciseValues3.Add(new Tuple<Int32, String>(95, "VC"));
						conciseValues3.Add(new Tuple<Int32, String>(90, "XC"));
						conciseValues3.Add(new Tuple<Int32, String>(50, "L"));
						conciseValues3.Add(new Tuple<Int32, String>(49, "IL"));
						conciseValues3.Add(new Tuple<Int32, String>(45, "VL"));
						conciseValues3.Add(new Tuple<Int32, String>(40, "XL"));
						conciseValues3.Add(new Tuple<Int32, String>(10, "X"));
						conciseValues3.Add(new Tuple<Int32, String>(9, "IX"));
						conciseValues3.Add(new Tuple<Int32, String>(5, "V"));
						conciseValues3.Add(new Tuple<Int32, String>(4, "IV"));
						conciseValues3.Add(new Tuple<Int32, String>(1, "I"));
					}

					return conciseValues3;
				}
			}

			#endregion //ConciseValues3

			#region SimplifiedValues

			// return a cached instance of the simplified value lookup Tuples sorted from
			// highest value to lowest so that we can easily put them together in order
			//
			private static List<Tuple<Int32, String>> SimplifiedValues
			{
				get
				{
					if (null == simplifiedValues)
					{
						simplifiedValues = new List<Tuple<Int32, String>>(25);
						simplifiedValues.Add(new Tuple<Int32, String>(1000, "M"));
						// The simplified table allows every subtractive pair, so 999 becomes IM
						// and 499 becomes ID.
						simplifiedValues.Add(new Tuple<Int32, String>(999, "IM"));
						simplifiedValues.Add(new Tuple<Int32, String>(995, "VM"));
						simplifiedValues.Add(new Tuple<Int32, String>(990, "XM"));
						simplifiedValues.Add(new Tuple<Int32, String>(950, "LM"));
						simplifiedValues.Add(new Tuple<Int32, String>(900, "CM"));
						simplifiedValues.Add(new Tuple<Int32, String>(500, "D"));
						simplifiedValues.Add(new Tuple<Int32, String>(499, "ID"));
						simplifiedValues.Add(new Tuple<Int32, String>(495, "VD"));
						simplifiedValues.Add(new Tuple<Int32, String>(490, "XD"));
						simplifiedValues.Add(new Tuple<Int32, String>(450, "LD"));
						simplifiedValues.Add(new Tuple<Int32, String>(400, "CD"));
						simplifiedValues.Add(new Tuple<Int32, String>(100, "C"));
						simplifiedValues.Add(new Tuple<Int32, String>(99, "IC"));
						simplifiedValues.Add(new Tuple<Int32, String>(95, "VC"));
						simplifiedValues.Add(new Tuple<Int32, String>(90, "XC"));
						simplifiedValues.Add(new Tuple<Int32, String>(50, "L"));
						simplifiedValues.Add(new Tuple<Int32, String>(49, "IL"));
						simplifiedValues.Add(new Tuple<Int32, String>(45, "VL"));
						simplifiedValues.Add(new Tuple<Int32, String>(40, "XL"));
						simplifiedValues.Add(new Tuple<Int32, String>(10, "X"));
						simplifiedValues.Add(new Tuple<Int32, String>(9, "IX"));
						simplifiedValues.Add(new Tuple<Int32, String>(5, "V"));
						simplifiedValues.Add(new Tuple<Int32, String>(4, "IV"));
						simplifiedValues.Add(new Tuple<Int32, String>(1, "I"));
					}

					return simplifiedValues;
				}
			}

			#endregion //SimplifiedValues

			#endregion //Properties

			#region Base Class Overrides

			public override string ToString()
			{
				return this.ToString(0);
			}

			#endregion //Base Class Overrides

			#region Methods

			/// <summary>
			/// Returns a text value for the <see cref="Number"/>
			/// </summary>
			/// <returns>String value for the <see cref="Number"/></returns>
			/// <remarks>Returns the same value as the <see cref="ToString(Int32)"/> method with a form of 0 when form is true and with a form of 4 otherwise</remarks>
			public string ToString(bool form)
			{
				if (form)
					return this.ToString(0);
				return this.ToString(4);
			}

			/// <summary>
			/// Returns a text value for the <see cref="Number"/>
			/// </summary>
			/// <param name="form">An integer value between 0 and 4 that specifies which form of the Roman numeral to return</param>
			/// <returns>String value for the <see cref="Number"/> in a specific form</returns>
			public string ToString(Int32 form)
			{
				// special case for 0
				if (0 == number)
					return string.Empty;

				return GetRomanNumeral(number, form);
			}
			#endregion //Methods

			#region Static Methods

			// this method returns the roman numeral of a number in a particular relation to the
			// 0 based form number specified in the "form" parameter where one of the avaialble
			// forms is chosen based on that 0 based number
			//
			internal static string GetRomanNumeral(Int32 number, Int32 form)
			{
				List<Tuple<Int32, String>> lookupList;

				switch (form)
				{
					case 0: lookupList = RomanNumeral.ClassicValues; break;
					case 1: lookupList = RomanNumeral.ConciseValues1; break;
					case 2: lookupList = RomanNumeral.ConciseValues2; break;
					case 3: lookupList = RomanNumeral.ConciseValues3; break;
					case 4: lookupList = RomanNumeral.SimplifiedValues; break;

					// bail if the form value was out of range
					//
					default:throw new ArgumentException("form");
				}

				var sb = new StringBuilder();

				// Greedy subtraction depends on the descending order of the table; for 1994 the
				// classic table yields M, CM, XC, IV, giving MCMXCIV.
				foreach (var t in lookupList)
				{
					while (number >= t.Item1)
					{
						number -= t.Item1;
						sb.Append(t.Item2);
					}
				}
				return sb.ToString();
			}
			#endregion //Static Methods
		}

		#endregion //RomanNumeral	
	}
}
