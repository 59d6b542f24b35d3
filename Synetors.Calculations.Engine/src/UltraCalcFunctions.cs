/*
 * Built-in spreadsheet-style functions for the calculation engine: square root, trigonometric and
 * hyperbolic functions, rounding, random numbers, logarithms, financial annuity functions and
 * simple text functions, each a BuiltInFunctionBase subclass. Every Evaluate receives the already
 * evaluated arguments on a CalculationNumberStack and must pop exactly argumentCount values. The
 * last formula argument is on top, so optional trailing arguments are popped first and only when
 * argumentCount shows they were given. Error arguments are passed back as errors, and values that
 * cannot be converted become Num or Value errors. Name, MinArgs and MaxArgs give the formula name
 * and the allowed argument counts.
 */
using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Square root of one argument; a negative or non-numeric input becomes a Num error instead of
	/// NaN.
	/// </summary>
	internal class UltraCalcFunctionSqrt : BuiltInFunctionBase
	{
		public UltraCalcFunctionSqrt( )
        {
		}

		/// <summary>
		/// MinArgs and MaxArgs are both 1, so a single Pop consumes the whole argument list without
		/// checking argumentCount.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue val = numberStack.Pop( );

			// An incoming error wins over every other check and is returned wrapped in a new value
			// carrying the same error.
			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			// The sign check comes after conversion, so -4 gives Num here instead of reaching
			// Math.Sqrt; sqrt(9) gives 3.
			if ( !val.ToDouble( out num ) || num < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Sqrt( num ) );
		}

		public override string Name
        {
			get { return "sqrt"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	#region Trignometruc Functions
	// Radian mode
	internal class UltraCalcFunctionCos : BuiltInFunctionBase
    {
		/// <summary>
		/// Returns the cos() of the specified angle (expressed in radians). The caller is responsible for converting from degree to radian if that is desired.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// This is the only argument. An error value is passed on before any conversion is
			// tried.
			CalculationValue val = numberStack.Pop();

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			// Non-numeric input gives Num. Any double that converts is handed to Math.Cos without
			// range checks, so cos(0) gives 1.
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Cos( num ) );
		}

		public override string Name
        {
			get { return "cos"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	// Radian mode
	internal class UltraCalcFunctionACos : BuiltInFunctionBase
    {
		/// <summary>
		/// Returns the angle in arc form (expressed in radians) whose cos matches the provided argument. The caller is responsible for converting from Radian to Degree. 
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// Same single-argument layout as cos: pop, pass errors on, convert, then apply the
			// Math function.
			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Acos( num ) );
		}

		public override string Name
        {
			get { return "acos"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	// No degree or radian mode
	internal class UltraCalcFunctionCosh : BuiltInFunctionBase
    {
		/// <summary>
		/// Hyperbolic functions take a plain number, so no angle unit applies; cosh(0) gives 1.
		/// </summary>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Cosh( num ) );
		}

		public override string Name
        {
			get { return "cosh"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	// Radian mode
	internal class UltraCalcFunctionSin : BuiltInFunctionBase
    {
		/// <summary>
		/// Returns the sin() of the specified angle (expressed in radians). The caller is responsible for converting from degree to radian if that is desired.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Sin( num ) );
		}

		public override string Name
        {
			get { return "sin"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	// No degree or radian mode
	internal class UltraCalcFunctionSinh : BuiltInFunctionBase
    {
		/// <summary>
		/// Same layout as cosh; sinh(0) gives 0.
		/// </summary>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
            CalculationValue val = numberStack.Pop();

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Sinh( num ) );
		}

		public override string Name
        {
			get { return "sinh"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	// Radian mode
	internal class UltraCalcFunctionASin : BuiltInFunctionBase
    {
		/// <summary>
		/// Returns the angle in arc form (expressed in radians) whose sin matches the provided argument. The caller is responsible for converting from Radian to Degree. 
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// Same single-argument pattern; asin(1) gives pi/2 in radians.
			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Asin( num ) );
		}

		public override string Name
        {
			get { return "asin"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	// Radian mode
	internal class UltraCalcFunctionTan : BuiltInFunctionBase
    {
		/// <summary>
		/// Returns the tangent of the specified angle (expressed in radians). The caller is responsible for converting from degree to radian if that is desired.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// Same single-argument pattern; tan(0) gives 0.
			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Tan( num ) );
		}

		public override string Name
        {
			get { return "tan"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	// No degree or radian mode
	internal class UltraCalcFunctionTanh : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// Same single-argument pattern; tanh(0) gives 0.
			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Tanh( num ) );
		}

		public override string Name
        {
			get { return "tanh"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	// Radian mode
	internal class UltraCalcFunctionATan : BuiltInFunctionBase
    {
		/// <summary>
		/// Returns the angle in arc form (expressed in radians) whose tangent matches the provided argument. The caller is responsible for converting from Radian to Degree. 
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// Same single-argument pattern; atan(1) gives pi/4.
			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( Math.Atan( num ) );
		}

		public override string Name
        {
			get { return "atan"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	// Radian mode
	internal class UltraCalcFunctionATan2 : BuiltInFunctionBase
    {
		/// <summary>
		/// Returns the angle in arc form (expressed in radians) whose tangent matches the the ration of the provided arguments. The caller is responsible for converting from Radian to Degree. 
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// The second formula argument is on top of the stack, so val_x holds the second
			// argument and val_y the first.
			CalculationValue val_x = numberStack.Pop( );
			CalculationValue val_y = numberStack.Pop( );

			// Errors are reported in formula order. An error in the first argument wins, even
			// though it was popped second.
			if ( val_y.IsError )
				return new CalculationValue( val_y.ToErrorValue( ) );
			
			if ( val_x.IsError )
				return new CalculationValue( val_x.ToErrorValue( ) );

			double y;
			double x;
			if ( !val_x.ToDouble( out x ) || !val_y.ToDouble( out y ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// With both inputs zero there is no angle, so this returns Div instead of the 0 that
			// Math.Atan2 would give.
			if ( y == 0 && x == 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Div ) ); // Per testing with Excel

			// The second formula argument goes into Math.Atan2's first parameter and the first
			// into its second. So atan2(1, 1) gives pi/4, atan2(0, 1) gives pi/2 and atan2(1, 0)
			// gives 0.
			return new CalculationValue( Math.Atan2( x, y ) );
		}

		public override string Name
        {
			get { return "atan2"; }
		}

		public override int MinArgs
        {
			get { return 2; }
		}

		public override int MaxArgs
        {
			get { return 2; }
		}
	}
	#endregion

	/// <summary>
	/// Rounds a number down to a multiple of a significance that defaults to 1.
	/// </summary>
	internal class UltraCalcFunctionFloor : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{

			double significance = 1;
			// With two arguments the significance is on top of the stack and has to be popped
			// before the number.
			if ( argumentCount > 1 )
			{
				CalculationValue sigValue = numberStack.Pop( );

				if ( sigValue.IsError )
					return new CalculationValue( sigValue.ToErrorValue( ) );
				
				if ( ! sigValue.ToDouble( out significance ) )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			}

			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( ! val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Both zero gives 0 before the zero-significance check. So floor(0, 0) is 0, while
			// floor(5, 0) is Div.
			if ( num == 0 && significance == 0 )
				return new CalculationValue( 0 );

			if ( significance == 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Div ) );

			// Zero counts as positive for both signs, so the sign test below rejects only a
			// positive number with a negative significance.
			int numSign = num < 0 ? -1 : 1;
			int sigSign = significance < 0 ? -1 : 1;

			// A positive number with a negative significance is an error
			if ( num != 0 && significance != 0 && 0 < numSign && sigSign < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Divides, floors and multiplies back, with the quotient first passed through
			// MathUtilities.RoundToExcelDisplayValue. For 7.5 and 2 the quotient 3.75 floors to 3,
			// giving 6. For -7.5 and 2, -3.75 floors to -4, giving -8. For -7.5 and -2, 3.75
			// floors to 3, giving -6.
			double returnValue = Math.Floor( MathUtilities.RoundToExcelDisplayValue( num / significance ) ) * significance;

			return new CalculationValue( returnValue );
		}

		public override string Name
        {
			get { return "floor"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 2; }
		}
	}

	/// <summary>
	/// Rounds a number up to a multiple of a significance that defaults to 1, using the same
	/// argument layout as floor.
	/// </summary>
	internal class UltraCalcFunctionCeiling : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{

			double significance = 1;
			// The optional significance is on top of the stack when present, so it is popped
			// before the number.
			if ( argumentCount > 1 )
			{
				CalculationValue sigValue = numberStack.Pop( );

				if ( sigValue.IsError )
					return new CalculationValue( sigValue.ToErrorValue( ) );
				
				if ( ! sigValue.ToDouble( out significance ) )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			}

			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			if ( ! val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Unlike floor, a zero significance returns 0 for any number and never Div. This check
			// also runs before the sign check.
			if ( significance == 0 )
				return new CalculationValue( 0 );

			int numSign = num < 0 ? -1 : 1;
			int sigSign = significance < 0 ? -1 : 1;

			// A positive number with a negative significance is an error
			if ( num != 0 && significance != 0 && 0 < numSign && sigSign < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Same divide, round, multiply pattern as floor. For 7.5 and 2, 3.75 rises to 4,
			// giving 8. For -7.5 and 2, -3.75 rises to -3, giving -6.
			double returnValue = Math.Ceiling( MathUtilities.RoundToExcelDisplayValue( num / significance ) ) * significance;

			return new CalculationValue( returnValue );
		}

		public override string Name
        {
			get { return "ceiling"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 2; }
		}

	}

	/// <summary>
	/// Returns a fresh pseudo-random number on each evaluation and takes no arguments.
	/// </summary>
	internal class UltraCalcFunctionRand : BuiltInFunctionBase
    {
		/// <summary>
		/// One Random per function instance, seeded when the instance is built, so repeated
		/// evaluations through one instance continue one sequence.
		/// </summary>
		private Random random = new Random( );

		/// <summary>
		/// Of the functions here, only rand overrides IsAlwaysDirty to return true. Its result
		/// changes without any input changing.
		/// </summary>
		public override bool IsAlwaysDirty
        {
			get { return true; }
		}

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
            // NextDouble gives a value in [0, 1). Nothing is popped because MinArgs and MaxArgs
            // are both 0.
            return new CalculationValue( random.NextDouble( ) );
		}

		public override string Name
        {
			get { return "rand"; }
		}

		public override int MinArgs
        {
			get { return 0; }
		}

		public override int MaxArgs
        {
			get { return 0; }
		}
	}

	/// <summary>
	/// Natural logarithm; any result that is not a finite number becomes Num.
	/// </summary>
	internal class UltraCalcFunctionLn : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			// Unlike sqrt and the trigonometric functions, a value that cannot be read as a number
			// gives Value here, not Num.
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value ) );

			// Math.Log(0) is negative infinity and Math.Log(-1) is NaN, and the check below turns
			// both into Num. ln(1) gives 0.
			double result = Math.Log( num );

			// Log returns NAN for non-positive numbers; Excel returns #NUM!  
			if ( Double.IsInfinity( result ) || Double.IsNaN( result ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			else
				return new CalculationValue( result );

		}

		public override string Name
        {
			get { return "ln"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	/// <summary>
	/// Base-10 logarithm of one argument.
	/// </summary>
	internal class UltraCalcFunctionLog10 : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val = numberStack.Pop( );

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue( ) );

			double num;
			// As in ln, a failed conversion maps to Value, not Num.
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value ) );

			//  Excel automatically adds 2^-52 to num to avoid negative results.  It does this because it sees a number that 
			//       looks like it should be 0 and it assumes it would be accurate to treat it as 0.  It's a method to alleviate some
			//       confusion at the possible detriment to the affected cells.  I chose not to add this behavior in order to remain
			//       mathematically correct in my calculation. Also, this behavior occurs both with round, other log functions and with
			//       negative numbers.  When I researched this on the MSDN excel site, none of the formulae got recomputed correctly.

			if ( num == 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Zero was already turned into Num because Math.Log10(0) is negative infinity.
			// log10(1000) gives 3.
			return new CalculationValue( Math.Log10( num ) );

		}

		public override string Name
        {
			get { return "log10"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 1; }
		}
	}

	/// <summary>
	/// Logarithm of the first argument in the base given by the optional second argument,
	/// defaulting to 10.
	/// </summary>
	internal class UltraCalcFunctionLog : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// num is arg1 and base is arg2

			CalculationValue baseValue = null, num = null;

			// With two arguments the base sits on top of the stack. With one, baseValue stays null
			// and the default base is used.
			if ( argumentCount == 2 )
				baseValue = numberStack.Pop( );

			num = numberStack.Pop( );

			// The number's error is reported before the base's, matching formula order even though
			// the base was popped first.
			if ( num.IsError )
				return new CalculationValue( num.ToErrorValue( ) );

			if ( baseValue != null && baseValue.IsError )
				return new CalculationValue( baseValue.ToErrorValue( ) );

			double logBase;
			if ( baseValue != null )
			{
				// A base that cannot be converted gives Value, the same code used for a bad
				// number.
				if ( !baseValue.ToDouble( out logBase ) )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value ) );
			}
			else
				logBase = 10;

			double val;
			if ( !num.ToDouble( out val ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value ) );

			//  This handles the rounding error case that will result in NAN return values.
			if ( val == 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Math.Log(val, logBase) divides the natural logs, so log(8, 2) gives 3 and log(100)
			// gives 2. Only a zero number is screened beforehand.
			return new CalculationValue( Math.Log( val, logBase ) );
		}

		public override string Name
        {
			get { return "log"; }
		}

		public override int MinArgs
        {
			get { return 1; }
		}

		public override int MaxArgs
        {
			get { return 2; }
		}
	}

	/// <summary>
	/// Net present value: a rate followed by any number of cash flows, given as single values or
	/// ranges.
	/// </summary>
	internal class UltraCalcFunctionNPV : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// i is the discount exponent for the next numeric cash flow. It only advances when a
			// value is actually used.
			int i = 1; // exponent position counter
			double result = 0;

			// Holds the argumentCount - 1 cash-flow arguments. MinArgs of 2 guarantees at least
			// one slot.
			CalculationValue[] args = new CalculationValue[argumentCount - 1];

			// Popping fills the array backwards: args[0] gets the last formula argument and the
			// top index gets the first cash flow.
			for ( int x = 0; x < ( argumentCount - 1 ); x++ )
				args[x] = numberStack.Pop( );

			double rate;
			// The rate is the first formula argument, so it is popped last. It is only converted,
			// not tested with IsError.
			CalculationValue rateValue = numberStack.Pop( );
			if ( !rateValue.ToDouble( out rate ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// From here rate holds the discount factor 1 + rate that each cash flow is divided by.
			rate += 1;

			/*  Argument order is critical because NPV is discounted from the time of the initial investment (the last argument)
					  and therefore the reverse order in which we have to pop them and assume their places in the iteration sequence. 
			*/
			for ( int arg = args.Length; arg > 0; arg-- )
			{
				// Walking from the top index down visits cash flows in formula order, so the first
				// is divided by the factor to the power 1. With rate 0.1 and cash flows 110 and
				// 121: 110/1.1 + 121/1.21 = 100 + 100 = 200.
				CalculationValue val = args[arg - 1];

				// A range is expanded cell by cell in the order its References yield them. An
				// error cell ends the calculation with that error, and a cell that does not
				// convert is skipped without using up an exponent.
				if ( val.IsReference && val.ToReference( ).IsEnumerable )
				{
					foreach ( ICalculationReference r in val.ToReference( ).References )
					{
						CalculationValue item = r.Value;

						if ( item.IsError )
							return new CalculationValue( item.ToErrorValue( ) );

						double num;
						if ( item.ToDouble( out num ) )
							result += num / Math.Pow( rate, i++ );
					}
				}
				else
				{				
					// A single value follows the same rules: an error aborts, and a non-numeric
					// value is skipped.
					if ( val.IsError )
						return new CalculationValue( val.ToErrorValue( ) );

					double num;
					if ( val.ToDouble( out num ) )
						result += num / Math.Pow( rate, i++ );

				}
			}

			return new CalculationValue( result );
		}

		/// <summary>
		/// Parameter 0 is the rate and must be a single value. Every later parameter may be a
		/// range.
		/// </summary>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return 1 <= parameterIndex;
		}

		public override string Name
        {
			get { return "npv"; }
		}

		public override int MinArgs
        {
			get { return 2; }
		}

		public override int MaxArgs
        {
			get { return int.MaxValue; }
		}
	}


	/// <summary>
	/// Future value of a series of payments with an optional present value and payment timing.
	/// </summary>
	internal class UltraCalcFunctionFV : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			int option = 0;
			// With five arguments the timing option is on top of the stack. An error there is
			// returned as the popped value itself.
			if ( argumentCount == 5 )
			{
				CalculationValue optionValue = numberStack.Pop( );

				if ( optionValue.IsError )
					return optionValue;

				// CalculateFV treats any nonzero option as payments at the start of each period.
				option = optionValue.ToInt32( );
			}

			double presentValue = 0;
			// The present value defaults to 0 and is popped only when at least four arguments were
			// given.
			if ( argumentCount >= 4 )
			{
				CalculationValue pvValue = numberStack.Pop( );

				if ( pvValue.IsError )
					return new CalculationValue( pvValue.ToErrorValue( ) );
				
				if ( ! pvValue.ToDouble( out presentValue ) )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			}

			// The three required arguments come off in reverse formula order: payment, then period
			// count, then rate.
			CalculationValue pmtValue = numberStack.Pop( );
			CalculationValue nperValue = numberStack.Pop( );
			CalculationValue rateValue = numberStack.Pop( );

			// Errors are checked in formula order: rate, then period count, then payment.
			if ( rateValue.IsError ) 
				return rateValue;

			if ( nperValue.IsError )
				return nperValue;

			if ( pmtValue.IsError )
				return pmtValue;

			double nper;
			double pmt;
			double rate;

			if ( ! pmtValue.ToDouble( out pmt ) || ! nperValue.ToDouble( out nper ) || ! rateValue.ToDouble( out rate ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( CalculateFV( rate, nper, pmt, presentValue, option ) );
		}

        #region FV Calculation
        //  Encapsulated the FV calculation method out so it can be called directly, that way if Excel
        // has any weird rounding behaviors as with POWs, we can easily test out different behaviors.
        // 
        internal static double CalculateFV(double rate, double period, double payment, double startingValue, int option)
        {
            // With no interest nothing grows, so the result is the negated sum. Starting value 0,
            // payment -100 and 5 periods give 500.
            if (rate == 0)
                return (startingValue + payment * period) * -1;

            // The annuity factor is ((1+rate)^n - 1)/rate. For payments at the start, n+1 is used
            // and one payment is subtracted. With rate 0.1, 2 periods and payment -100: end timing
            // gives -100*2.1 = -210, negated to 210. Start timing gives -100*3.31 + 100 = -231,
            // negated to 231.
            return ((payment * ((Math.Pow(1 + rate, option == 0 ? period : period + 1) - 1) / rate))
                - (option == 0 ? 0 : payment)
                + startingValue * (Math.Pow(1 + rate, period))) * -1;
        } 
        #endregion //FV Calculation

        public override string Name
        {
			get { return "fv"; }
		}

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 5; }
        }
    }

	/// <summary>
	/// Present value of a series of payments with an optional future value and payment timing.
	/// </summary>
	internal class UltraCalcFunctionPV : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			int option = 0;
			// The option and future value are popped without IsError checks. A future value that
			// fails to convert gives Num.
			if ( argumentCount == 5 )
				option = numberStack.Pop( ).ToInt32( );

			double fv = 0;
			if ( argumentCount >= 4 )
			{
				if ( !numberStack.Pop( ).ToDouble( out fv ) )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			}

			double rate, num, pmt;
			// Pops in reverse formula order: payment, then period count, then rate.
			if ( !numberStack.Pop( ).ToDouble( out pmt ) || !numberStack.Pop( ).ToDouble( out num ) || !numberStack.Pop( ).ToDouble( out rate ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Payments at the start of a period earn one extra period, so the payment is scaled by
			// 1 + rate and the end-of-period formula is reused.
			if ( option != 0 )
				pmt *= ( 1 + rate );
            
            // "Pmt * ((1 - (1 + Rate) ^ -NPer) / Rate + (decimal) FV / (decimal) ((1 + Rate) ^ NPer)) * -1"
			if ( rate == 0 )
				return new CalculationValue( ( pmt * num + fv ) * -1 );

			// With rate 0.1, 2 periods, payment -100 and no future value: (1 - 1/1.21)/0.1 is
			// about 1.7355, so the result is about 173.55. A future value of 100 would add a
			// further 100/1.21.
			return new CalculationValue( ( pmt * ( 1 - Math.Pow( ( 1 + rate ), -num ) ) / ( rate ) + fv / Math.Pow( ( 1 + rate ), num ) ) * -1 );
		}

        public override string Name
        {
            get { return "pv"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 5; }
        }
    }

	/// <summary>
	/// Periodic payment that repays a present value and reaches an optional future value.
	/// </summary>
	internal class UltraCalcFunctionPmt : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			int option = 0;
			// Optional arguments come off first: timing when five are given, future value when
			// four or more are given.
			if ( argumentCount == 5 )
				option = numberStack.Pop( ).ToInt32( );

			double fv = 0;
			if ( argumentCount >= 4 )
			{
				if ( !numberStack.Pop( ).ToDouble( out fv ) )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			}

			double rate, num, pv;
			if ( !numberStack.Pop( ).ToDouble( out pv ) || !numberStack.Pop( ).ToDouble( out num ) || !numberStack.Pop( ).ToDouble( out rate ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// The future value is replaced by its per-period share, fv*rate/(1-(1+rate)^num),
			// which is subtracted below. With fv 210, rate 0.1 and 2 periods this is 21/(1-1.21) =
			// -100. For start-of-period timing it is divided once more by 1 + rate.
			if ( fv != 0 && rate != 0 )
				fv = option == 0 ? fv * rate / ( 1 - Math.Pow( ( rate + 1 ), num ) ) : fv * rate / ( 1 - Math.Pow( ( rate + 1 ), num ) ) / ( rate + 1 );

			// With pv 1000, rate 0.1 and 2 periods, the factor 0.1/(1-1/1.21) is about 0.5762,
			// giving about -576.19. With pv 0 and fv 210 the result is -(0 - (-100)) = -100. At
			// zero rate the branch below spreads pv + fv evenly: 1000 over 4 periods gives -250.
			if ( rate != 0 )
			{
				if ( option == 0 )
					return new CalculationValue( ( pv * ( rate / ( 1 - Math.Pow( ( rate + 1 ), -num ) ) ) - fv ) * -1 );

				// For start-of-period timing pv is discounted one period first, so 1000 becomes
				// 909.09 and the result is about -523.81.
				return new CalculationValue( ( pv / ( 1 + rate ) * ( rate / ( 1 - Math.Pow( ( rate + 1 ), -num ) ) ) - fv ) * -1 );
			}
			else
				return new CalculationValue( ( ( pv + fv ) / num ) * -1 );
		}

        public override string Name
        {
            get { return "pmt"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 5; }
        }
    }

	/// <summary>
	/// Number of periods, worked out by Financial.NPer once the inputs pass the checks below.
	/// </summary>
	internal class UltraCalcFunctionNPer : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			int option = 0;
			// Timing and future value are optional and popped first, without IsError checks.
			if ( argumentCount == 5 )
				option = numberStack.Pop( ).ToInt32( );

			double fv = 0;
			if ( argumentCount >= 4 )
			{
				if ( !numberStack.Pop( ).ToDouble( out fv ) )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			}

			double pmt;
			double pv;
			double rate;
			// The pops follow reverse argument order: pv, then pmt, then rate. A zero payment is
			// rejected below only when the rate is also zero.
			if ( ! numberStack.Pop( ).ToDouble( out pv )
				|| ! numberStack.Pop( ).ToDouble( out pmt ) 
				|| ! numberStack.Pop( ).ToDouble( out rate ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Excel does not seem to like rates < -1
			if ( rate <= -1 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Excel cannot divide by zero ( 0*(1/0) )
			if ( rate == 0 && pmt == 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// The integer option is cast straight to DueDate, and Financial.NPer receives rate,
			// payment, pv, fv in formula order.
			DueDate dd = (DueDate) option;
			return new CalculationValue( Financial.NPer( rate, pmt, pv, fv, dd ) );
		}

        public override string Name
        {
            get { return "nper"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 5; }
        }
    }

    /// <summary>
    /// Rounds away from zero to the nearest even integer.
    /// </summary>
    internal class UltraCalcFunctionEven : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val = numberStack.Pop( );
            // Errors are wrapped in a new value here, whereas odd returns the error value itself.
            if (val.IsError)
                return new CalculationValue(val.ToErrorValue());

            double num;
			if ( !val.ToDouble(out num) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// The magnitude is rounded up first so both signs behave alike: 2.5 and -2.5 both
			// become 3.
			double posNum = Math.Ceiling( Math.Abs( num ) );
			// For an integer n, IEEERemainder(n, 2) is 0 when n is even and ±1 when it is odd. For
			// 3 it is -1, because 1.5 rounds to the even 2. Its absolute value adds 1 only to odd
			// magnitudes: 3 becomes 4 and 4 stays 4.
			double result = posNum + Math.Abs( Math.IEEERemainder( posNum, 2 ) );
            // The sign is restored last, so -2.5 gives -4 and 0 stays 0.
            if (num < 0)
                result *= -1;
            return new CalculationValue(result);
		}

        public override string Name
        {
            get { return "even"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }

    /// <summary>
    /// Rounds away from zero to the nearest odd integer.
    /// </summary>
    internal class UltraCalcFunctionOdd : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val = numberStack.Pop( );
			if ( val.IsError )
				return val;

			double num;
			if ( !val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Rounding the magnitude up first makes 3.2 and -3.2 both start from 4.
			double posNum = Math.Ceiling( Math.Abs( num ) );
            // Even magnitudes, including 0, step up by one: 4 gives 5, 2 gives 3, 0 gives 1.
            if (Math.Abs(Math.IEEERemainder(posNum, 2)) == 0)
                posNum++;
            // The sign is restored only for negative input, so -2.5 gives -3 and 0 gives 1.
            if (num < 0)
                posNum *= -1;
            return new CalculationValue(posNum);
		}

        public override string Name
        {
            get { return "odd"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }

	/// <summary>
	/// Principal part of one payment, worked out by Financial.PPmt after validation.
	/// </summary>
	internal class UltraCalcFunctionPPmt : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			double option = 0;
			// The option is read as a double and later truncated to int, so 1.7 acts as 1.
			if ( argumentCount == 6 && !numberStack.Pop( ).ToDouble( out option ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			double fv = 0;
			if ( argumentCount >= 5 && !numberStack.Pop( ).ToDouble( out fv ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			double period, rate, present, num;
			// Pops in reverse formula order: present value, period count, period, then rate.
			if ( !numberStack.Pop( ).ToDouble( out present )
				|| ! numberStack.Pop( ).ToDouble( out num ) 
				|| ! numberStack.Pop( ).ToDouble( out period ) 
				|| ! numberStack.Pop( ).ToDouble( out rate ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Excel will yield #NUM error if num <= 0, period <= 0, or period > num
			if ( num <= 0 || period <= 0 || period > num )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Financial.PPmt receives the values in formula order: rate, period, count, present
			// value, future value, timing.
			DueDate dd = (DueDate) (int) option;
			return new CalculationValue( Financial.PPmt( rate, period, num, present, fv, dd ) );
		}

        public override string Name
        {
            get { return "ppmt"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 6; }
        }
    }

	/// <summary>
	/// Interest part of one payment. It uses the same argument layout and checks as ppmt and
	/// differs only in calling Financial.IPmt.
	/// </summary>
	internal class UltraCalcFunctionIPmt : BuiltInFunctionBase
    {
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			double option = 0;
			if ( argumentCount == 6 &&  !numberStack.Pop( ).ToDouble( out option ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			double fv = 0;
			if ( argumentCount >= 5 &&  !numberStack.Pop( ).ToDouble( out fv ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Pops follow the same reverse order as ppmt: present value, period count, period,
			// rate.
			double period, rate, present, num;
			if ( !numberStack.Pop( ).ToDouble( out present ) 
				|| ! numberStack.Pop( ).ToDouble( out num ) 
				|| ! numberStack.Pop( ).ToDouble( out period ) 
				|| ! numberStack.Pop( ).ToDouble( out rate ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Excel will yield #NUM error if num <= 0, period <= 0, or period > num
			if ( num <= 0 || period <= 0 || period > num )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Truncating the option to int before the DueDate cast mirrors ppmt.
			DueDate dd = (DueDate) (int) option;
			return new CalculationValue( Financial.IPmt( rate, period, num, present, fv, dd ) );
		}

        public override string Name
        {
            get { return "ipmt"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 6; }
        }
    }
    #region String Functions
    //String functions
    internal class UltraCalcFunctionLower : BuiltInFunctionBase
    {
        /// <summary>
        /// Text is taken from CalculationValue.ToString, so numbers are converted to text before
        /// lowercasing.
        /// </summary>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue Val = numberStack.Pop();
            if (Val.IsError)
                return Val;

            // String.ToLower uses the current culture's casing rules.
            return new CalculationValue(Val.ToString().ToLower());
            
        }

        public override string Name
        {
            get { return "lower"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
    internal class UltraCalcFunctionUpper : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // Errors are returned as the popped value itself, as in lower.
            CalculationValue Val = numberStack.Pop();
            if (Val.IsError)
                return Val;

            // String.ToUpper also follows the current culture.
            return new CalculationValue(Val.ToString().ToUpper());
            
        }

        public override string Name
        {
            get { return "upper"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
    internal class UltraCalcFunctionLeft : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            int numargs = 1;
            // The character count defaults to 1, so left("abc") gives "a".
            if (argumentCount > 1)
            {
                CalculationValue numValue = numberStack.Pop();
                if (numValue.IsError)
                    return new CalculationValue(numValue.ToErrorValue());
                // The count goes through ToInt32. A negative count gives Value, and 0 gives an
                // empty string.
                numargs = numValue.ToInt32();
                if (numargs < 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }
            CalculationValue strValue = numberStack.Pop();
            if (strValue.IsError)
                return new CalculationValue(strValue.ToErrorValue());

            string str = strValue.ToString();
            // The count is capped at the string length, so left("abc", 5) gives "abc".
            return new CalculationValue(str.Substring(0,(numargs > str.Length ? str.Length : numargs)));
        }

        public override string Name
        {
            get { return "left"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }
    }
    internal class UltraCalcFunctionRight : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            int numargs = 1;
            // Same defaulting as left: one character when no count is given.
            if (argumentCount > 1)
            {
                CalculationValue numValue = numberStack.Pop();
                if (numValue.IsError)
                    return new CalculationValue(numValue.ToErrorValue());
                numargs = numValue.ToInt32();
                if (numargs < 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            CalculationValue strValue = numberStack.Pop();
            if (strValue.IsError)
                return new CalculationValue(strValue.ToErrorValue());

            string str = strValue.ToString();
            // The substring starts at length minus count, so right("hello", 3) starts at index 2
            // and gives "llo". A count larger than the string returns the whole string.
            return new CalculationValue(str.Substring((numargs > str.Length ? 0 : str.Length -numargs)));
        }

        public override string Name
        {
            get { return "right"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }
    }
	#endregion   
}
