/*
 * Computes the double factorial. Evaluate pops one value, rejects negatives with a Num error and
 * calls UltraCalcFunctionFact.Factorial with a step of 2 on the truncated int.
 */
namespace Synetors.Calculations.Engine
{
    /// <MetaDataID>{2f4a4443-bfb6-40b4-bb7d-29ed5bfa9121}</MetaDataID>
	internal class UltraCalcFunctionFactDouble : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{4dca7659-41e5-4ff2-8e3a-a183cfbff9ad}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			decimal dec1 = v1.ToDecimal( );
			if ( dec1 < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Even inputs multiply the even numbers and odd inputs the odd ones: 6 gives 48 and 7
			// gives 105, while 0 and 1 give 1. An overflow to infinity becomes a Num error.
			double x = UltraCalcFunctionFact.Factorial( ( int ) dec1, 2 );
			if ( double.IsInfinity( x ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( x );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{b2d7eba3-bc56-4cc4-9186-ff99224652c4}</MetaDataID>
        public override string Name
		{
			get { return "factdouble"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{fb1a4b1c-5979-402b-88dc-f8289b1e7e0f}</MetaDataID>
        public override int MinArgs
		{
			get { return 1; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{1e8f6715-b868-4246-9183-4f855bbab922}</MetaDataID>
        public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion //MaxArgs
	}
}
