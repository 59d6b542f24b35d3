/*
 * Computes combinations with repetition. Evaluate pops two counts and passes them to
 * UltraCalcFunctionCombin.Combinations with repetitions enabled, which chooses from number +
 * numberChosen - 1 items. Negative inputs, and a nonzero choice from an empty set, give a Num
 * error.
 */
namespace Synetors.Calculations.Engine
{
    /// <MetaDataID>{62ad622d-5b16-4a31-9a45-f1594e9f87d1}</MetaDataID>
	internal class UltraCalcFunctionCombina : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{b2b8de89-b896-410b-a51b-92ae859c66a2}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			decimal dec1 = v1.ToDecimal( );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			decimal dec2 = v1.ToDecimal( );

			int numberChosen = ( int ) dec1;
			int number = ( int ) dec2;

			// A chosen count above number is allowed here: 2 and 3 become C(4, 3) = 4. When both
			// are zero, n becomes -1; Factorial returns 1 for both -1 and 0, so the result is 1.
			if ( dec2 < 0 || dec1 < 0 || ( number == 0 && numberChosen > 0 ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			double result = UltraCalcFunctionCombin.Combinations( number, numberChosen, true );

			if ( double.IsNaN( result ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( result );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{af99c4a5-d8ce-4c4c-87da-dffb8abea83c}</MetaDataID>
        public override string Name
		{
			get { return "combina"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{9d5942e2-8cbf-4ebd-a5dd-7686cc7e2bf2}</MetaDataID>
        public override int MinArgs
		{
			get { return 2; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{547b4a8e-bf99-4c91-9de3-012732873d3c}</MetaDataID>
        public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //MaxArgs
	}
}
