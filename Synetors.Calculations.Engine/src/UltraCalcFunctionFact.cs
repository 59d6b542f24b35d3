/*
 * Computes factorials. Evaluate pops one value, rejects negatives, truncates it to an int and
 * turns an overflowing result into a Num error. Factorial's step parameter lets the same loop
 * serve the double factorial, combination and multinomial functions.
 */
namespace Synetors.Calculations.Engine
{
	/// <MetaDataID>{9e80970a-39d1-479c-b98f-76bdd5b1b646}</MetaDataID>
	internal class UltraCalcFunctionFact : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{b5f85e68-7491-4d19-8bab-971fcf98cbd0}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			decimal dec1 = v1.ToDecimal( );
			if ( dec1 < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// A double overflows to infinity from 171! upward, and that case is caught here.
			double x = Factorial( ( int ) dec1, 1 );
			if ( double.IsInfinity( x ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( x );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{e7da8fe4-a4c1-4c4f-8365-b01479cd31a8}</MetaDataID>
        public override string Name
		{
			get { return "fact"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{698f2fcf-ac08-45a2-958d-1bf2a0f34fef}</MetaDataID>
        public override int MinArgs
		{
			get { return 1; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{a3cc9ce2-b4b7-41b3-8ddb-e391361aecfe}</MetaDataID>
        public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion //MaxArgs

		#region Factorial

        /// <MetaDataID>{51893128-85b3-4ed5-ac01-6bf45ce037ed}</MetaDataID>
        internal static double Factorial( int number, int step = 1 )
		{
			if ( number == 0 )
				number = 1;

			double x = 1;
			// Multiplies number, number - step and so on while the value stays above 1; with step
			// 2, 7 gives 7 × 5 × 3 = 105. Zero and negative inputs leave x at 1.
			for ( int i = number; i > 1; i -= step )
				x *= i;

			return x;
		}

		#endregion //Factorial
	}
}
