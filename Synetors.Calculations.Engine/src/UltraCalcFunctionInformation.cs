/*
 * Built-in information and engineering functions: the IS tests, NA, DELTA, GESTEP and CONVERT.
 * Each class supplies a name, an argument range and an Evaluate that pops its arguments off the
 * number stack and pushes back one CalculationValue. The last argument is on top of the stack, so
 * the functions pop in reverse order. Bad input is reported as an error value in the result rather
 * than by throwing: #VALUE! when a number can't be read, #N/A when CONVERT can't match its units.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionIsBase

	/// <summary>
	/// Base of the one-argument IS functions: each tests the kind of its argument's value (a
	/// reference is read first) and never fails.
	/// </summary>
	internal abstract class UltraCalcFunctionIsBase : BuiltInFunctionBase
	{
		/// <summary>
		/// MinArgs and MaxArgs are both 1, so exactly one value is on the stack to pop. The boolean
		/// Test returns is wrapped as the result.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			return new CalculationValue( this.Test( numberStack.Pop( ) ) );
		}

		protected abstract bool Test( CalculationValue value );

		public override int MinArgs { get { return 1; } }

		public override int MaxArgs { get { return 1; } }

		/// <summary>
		/// Shared by ISNUMBER. A value counts as a number when it resolves to a DateTime or to an
		/// IConvertible whose TypeCode falls in the numeric span of the enum, SByte through
		/// Decimal.
		/// </summary>
		internal static bool IsNumber( CalculationValue value )
		{
			// A range reference is never a number, whatever it holds.
			if ( value.IsReference && value.ToReference( ).IsEnumerable )
				return false;

			object resolved = value.GetResolvedValue( );
			// Checked before the TypeCode test because TypeCode.DateTime lies past Decimal and
			// would otherwise be rejected.
			if ( resolved is DateTime )
				return true;

			IConvertible convertible = resolved as IConvertible;
			// Text, booleans, blanks and errors are rejected by their flags even when the resolved
			// object is IConvertible, so text such as "5" is not a number.
			if ( convertible == null || value.IsNull || value.IsString || value.IsBoolean || value.IsError )
				return false;

			// The SByte..Decimal span leaves out Boolean and Char below it, and DateTime and
			// String above it.
			TypeCode code = convertible.GetTypeCode( );
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}
	}

	#endregion // UltraCalcFunctionIsBase

	#region IS functions

	internal class UltraCalcFunctionIsBlank : UltraCalcFunctionIsBase
	{
		protected override bool Test( CalculationValue value ) { return value.IsNull; }

		public override string Name { get { return "isblank"; } }
	}

	/// <summary>
	/// Any error but #N/A.
	/// </summary>
	internal class UltraCalcFunctionIsErr : UltraCalcFunctionIsBase
	{
		/// <summary>
		/// NA is the one error code excluded, so ISERR and ISNA split ISERROR's cases between them.
		/// </summary>
		protected override bool Test( CalculationValue value ) { return value.IsError && value.ToErrorValue( ).Code != CalculationErrorCode.NA; }

		public override string Name { get { return "iserr"; } }
	}

	internal class UltraCalcFunctionIsError : UltraCalcFunctionIsBase
	{
		protected override bool Test( CalculationValue value ) { return value.IsError; }

		public override string Name { get { return "iserror"; } }
	}

	internal class UltraCalcFunctionIsLogical : UltraCalcFunctionIsBase
	{
		protected override bool Test( CalculationValue value ) { return value.IsBoolean; }

		public override string Name { get { return "islogical"; } }
	}

	internal class UltraCalcFunctionIsNa : UltraCalcFunctionIsBase
	{
		protected override bool Test( CalculationValue value ) { return value.IsError && value.ToErrorValue( ).Code == CalculationErrorCode.NA; }

		public override string Name { get { return "isna"; } }
	}

	/// <summary>
	/// Anything but text, blanks included.
	/// </summary>
	internal class UltraCalcFunctionIsNonText : UltraCalcFunctionIsBase
	{
		/// <summary>
		/// This is the exact negation of ISTEXT's test, so for any value exactly one of ISTEXT and
		/// ISNONTEXT is true, including a blank that also reports IsString.
		/// </summary>
		protected override bool Test( CalculationValue value ) { return !value.IsString || value.IsNull; }

		public override string Name { get { return "isnontext"; } }
	}

	internal class UltraCalcFunctionIsNumber : UltraCalcFunctionIsBase
	{
		protected override bool Test( CalculationValue value ) { return IsNumber( value ); }

		public override string Name { get { return "isnumber"; } }
	}

	internal class UltraCalcFunctionIsRef : UltraCalcFunctionIsBase
	{
		/// <summary>
		/// Tests the value as pushed, without resolving it, so any reference argument, a range
		/// included, gives true.
		/// </summary>
		protected override bool Test( CalculationValue value ) { return value.IsReference; }

		public override string Name { get { return "isref"; } }
	}

	internal class UltraCalcFunctionIsText : UltraCalcFunctionIsBase
	{
		protected override bool Test( CalculationValue value ) { return value.IsString && !value.IsNull; }

		public override string Name { get { return "istext"; } }
	}

	#endregion // IS functions

	#region UltraCalcFunctionNa

	/// <summary>
	/// NA() gives the #N/A error.
	/// </summary>
	internal class UltraCalcFunctionNa : BuiltInFunctionBase
	{
		/// <summary>
		/// MaxArgs is 0, so nothing is popped.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.NA ) );
		}

		public override string Name { get { return "na"; } }

		public override int MinArgs { get { return 0; } }

		public override int MaxArgs { get { return 0; } }
	}

	#endregion // UltraCalcFunctionNa

	#region UltraCalcFunctionDelta, UltraCalcFunctionGeStep

	/// <summary>
	/// Base of DELTA and GESTEP: two numbers, the second 0 when left out; an argument that is not
	/// a number gives #VALUE!.
	/// </summary>
	internal abstract class UltraCalcFunctionCompareBase : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			double second = 0, first;
			// The second argument sits on top and is popped only when given, so a call with one
			// argument compares against 0. For example GESTEP(-1) gives 0 and DELTA(0) gives 1.
			CalculationValue secondValue = argumentCount > 1 ? numberStack.Pop( ) : null;
			CalculationValue firstValue = numberStack.Pop( );

			// An error in the first argument wins over an error in the second.
			if ( firstValue.IsError )
				return firstValue;
			if ( secondValue != null && secondValue.IsError )
				return secondValue;

			if ( !firstValue.ToDouble( out first ) || ( secondValue != null && !secondValue.ToDouble( out second ) ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value ) );

			// The result is the number 1 or 0, not a boolean.
			return new CalculationValue( this.Test( first, second ) ? 1 : 0 );
		}

		protected abstract bool Test( double first, double second );

		public override int MinArgs { get { return 1; } }

		public override int MaxArgs { get { return 2; } }
	}

	/// <summary>
	/// DELTA(number1, [number2]): 1 when equal, else 0.
	/// </summary>
	internal class UltraCalcFunctionDelta : UltraCalcFunctionCompareBase
	{
		protected override bool Test( double first, double second ) { return first == second; }

		public override string Name { get { return "delta"; } }
	}

	/// <summary>
	/// GESTEP(number, [step]): 1 when number is at least step, else 0.
	/// </summary>
	internal class UltraCalcFunctionGeStep : UltraCalcFunctionCompareBase
	{
		protected override bool Test( double first, double second ) { return first >= second; }

		public override string Name { get { return "gestep"; } }
	}

	#endregion // UltraCalcFunctionDelta, UltraCalcFunctionGeStep

	#region UltraCalcFunctionConvert

	/// <summary>
	/// CONVERT(number, from_unit, to_unit) between units of one kind: mass, distance, time,
	/// pressure, force, energy, power, volume and temperature. Metric units take the prefixes
	/// G M k h da d c m u n. Units of different kinds, or unknown units, give #N/A.
	/// </summary>
	internal class UltraCalcFunctionConvert : BuiltInFunctionBase
	{
		// Unit: kind, size in the kind's base unit, whether it takes metric prefixes.
		private static readonly Dictionary<string, Tuple<string, double, bool>> units = new Dictionary<string, Tuple<string, double, bool>>( StringComparer.Ordinal )
		{
			{ "g", Tuple.Create( "mass", 1.0, true ) }, { "lbm", Tuple.Create( "mass", 453.59237, false ) },
			{ "ozm", Tuple.Create( "mass", 28.349523125, false ) }, { "stone", Tuple.Create( "mass", 6350.29318, false ) },
			{ "ton", Tuple.Create( "mass", 907184.74, false ) },
			{ "m", Tuple.Create( "distance", 1.0, true ) }, { "mi", Tuple.Create( "distance", 1609.344, false ) },
			{ "Nmi", Tuple.Create( "distance", 1852.0, false ) }, { "in", Tuple.Create( "distance", 0.0254, false ) },
			{ "ft", Tuple.Create( "distance", 0.3048, false ) }, { "yd", Tuple.Create( "distance", 0.9144, false ) },
			{ "yr", Tuple.Create( "time", 31557600.0, false ) }, { "day", Tuple.Create( "time", 86400.0, false ) },
			{ "d", Tuple.Create( "time", 86400.0, false ) }, { "hr", Tuple.Create( "time", 3600.0, false ) },
			{ "mn", Tuple.Create( "time", 60.0, false ) }, { "min", Tuple.Create( "time", 60.0, false ) },
			{ "sec", Tuple.Create( "time", 1.0, true ) }, { "s", Tuple.Create( "time", 1.0, true ) },
			{ "Pa", Tuple.Create( "pressure", 1.0, true ) }, { "atm", Tuple.Create( "pressure", 101325.0, true ) },
			{ "mmHg", Tuple.Create( "pressure", 133.322, true ) }, { "psi", Tuple.Create( "pressure", 6894.75729316836, false ) },
			{ "N", Tuple.Create( "force", 1.0, true ) }, { "dyn", Tuple.Create( "force", 1e-5, true ) },
			{ "lbf", Tuple.Create( "force", 4.4482216152605, false ) },
			{ "J", Tuple.Create( "energy", 1.0, true ) }, { "cal", Tuple.Create( "energy", 4.1868, true ) },
			{ "eV", Tuple.Create( "energy", 1.602176487e-19, true ) }, { "Wh", Tuple.Create( "energy", 3600.0, true ) },
			{ "BTU", Tuple.Create( "energy", 1055.05585262, false ) },
			{ "W", Tuple.Create( "power", 1.0, true ) }, { "HP", Tuple.Create( "power", 745.69987158227, false ) },
			{ "l", Tuple.Create( "volume", 1.0, true ) }, { "L", Tuple.Create( "volume", 1.0, true ) },
			{ "tsp", Tuple.Create( "volume", 0.00492892159375, false ) }, { "tbs", Tuple.Create( "volume", 0.01478676478125, false ) },
			{ "oz", Tuple.Create( "volume", 0.0295735295625, false ) }, { "cup", Tuple.Create( "volume", 0.2365882365, false ) },
			{ "pt", Tuple.Create( "volume", 0.473176473, false ) }, { "qt", Tuple.Create( "volume", 0.946352946, false ) },
			{ "gal", Tuple.Create( "volume", 3.785411784, false ) },
			{ "C", Tuple.Create( "temperature", 1.0, false ) }, { "F", Tuple.Create( "temperature", 1.0, false ) },
			{ "K", Tuple.Create( "temperature", 1.0, true ) },
		};

		/// <summary>
		/// Prefix multipliers are matched case-sensitively, so "m" (milli) and "M" (mega) differ,
		/// and "da" is two letters long.
		/// </summary>
		private static readonly Dictionary<string, double> prefixes = new Dictionary<string, double>( StringComparer.Ordinal )
		{
			{ "G", 1e9 }, { "M", 1e6 }, { "k", 1e3 }, { "h", 1e2 }, { "da", 1e1 }, { "d", 1e-1 }, { "c", 1e-2 }, { "m", 1e-3 }, { "u", 1e-6 }, { "n", 1e-9 },
		};

		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			// to_unit is on top of the stack, then from_unit, then number.
			CalculationValue toValue = numberStack.Pop( );
			CalculationValue fromValue = numberStack.Pop( );
			CalculationValue numberValue = numberStack.Pop( );

			// Only an error in the number is passed through. The unit arguments are read with
			// ToString, so an error there surfaces as an unknown unit.
			if ( numberValue.IsError )
				return numberValue;

			double number;
			if ( !numberValue.ToDouble( out number ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value ) );

			string fromUnit = fromValue.ToString( ), toUnit = toValue.ToString( );
			string fromKind, toKind;
			double fromSize, toSize;
			// An unknown unit on either side, or units of different kinds such as "m" and "g",
			// give #N/A.
			if ( !TryGetUnit( fromUnit, out fromKind, out fromSize ) || !TryGetUnit( toUnit, out toKind, out toSize ) || fromKind != toKind )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.NA ) );

			// Temperature scales have offsets, so they can't be converted by a ratio alone. number
			// * fromSize turns a prefixed kelvin into plain kelvin, and the offsets come from the
			// unit names. For example CONVERT(100,"C","F"): 100 * 1 = 100, ToKelvin gives 373.15,
			// FromKelvin gives 100 * 9 / 5 + 32 = 212, and dividing by 1 leaves 212.
			if ( fromKind == "temperature" )
				return new CalculationValue( FromKelvin( ToKelvin( number * fromSize, fromUnit ), toUnit ) / toSize );

			// The number is scaled into the kind's base unit and back out of it. For example
			// CONVERT(1,"mi","ft") = 1 * 1609.344 / 0.3048 = 5280, and CONVERT(2,"km","m") = 2 *
			// 1000 / 1 = 2000.
			return new CalculationValue( number * fromSize / toSize );
		}

		/// <summary>
		/// An exact name is tried before any prefix, so "d" is a day, not the deci prefix, and
		/// "mmHg" is found whole.
		/// </summary>
		private static bool TryGetUnit( string unit, out string kind, out double size )
		{
			Tuple<string, double, bool> entry;
			if ( units.TryGetValue( unit, out entry ) )
			{
				kind = entry.Item1;
				size = entry.Item2;
				return true;
			}

			// A prefix matches only when text follows it and that remainder is a unit marked as
			// taking prefixes. For example "kg" gives mass with size 1000 and "mm" gives distance
			// with size 0.001, while "kft" finds nothing because feet take no prefix.
			foreach ( KeyValuePair<string, double> prefix in prefixes )
			{
				if ( unit.Length > prefix.Key.Length && unit.StartsWith( prefix.Key, StringComparison.Ordinal )
					&& units.TryGetValue( unit.Substring( prefix.Key.Length ), out entry ) && entry.Item3 )
				{
					kind = entry.Item1;
					size = entry.Item2 * prefix.Value;
					return true;
				}
			}

			// The out parameters have to be assigned on failure too; the caller only uses them
			// after a true result.
			kind = null;
			size = 0;
			return false;
		}

		private static double ToKelvin( double value, string unit )
		{
			// Only the exact names "C" and "F" get an offset, so a prefixed kelvin such as "mK"
			// has already been scaled by the caller and passes through unchanged. For example 212
			// with "F" gives (212 - 32) * 5 / 9 + 273.15 = 373.15.
			return unit == "C" ? value + 273.15 : unit == "F" ? ( value - 32 ) * 5 / 9 + 273.15 : value;
		}

		private static double FromKelvin( double kelvin, string unit )
		{
			// The inverse of ToKelvin for the target unit. A prefixed kelvin target is scaled
			// afterwards, when the caller divides by toSize.
			return unit == "C" ? kelvin - 273.15 : unit == "F" ? ( kelvin - 273.15 ) * 9 / 5 + 32 : kelvin;
		}

		public override string Name { get { return "convert"; } }

		public override int MinArgs { get { return 3; } }

		public override int MaxArgs { get { return 3; } }
	}

	#endregion // UltraCalcFunctionConvert
}
