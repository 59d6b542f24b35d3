/*
 * Turns a value whose digits after the point encode a numerator over a given denominator into an
 * ordinary decimal. It undoes the arithmetic of UltraCalcFunctionDollarFr and shares its
 * CalculateBase.
 */
namespace Synetors.Calculations.Engine
{
    /// <MetaDataID>{0130e112-d4de-4f52-9c23-9ae372f2bcb0}</MetaDataID>
	internal class UltraCalcFunctionDollarDe : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{dd676e11-9dc2-4421-b050-d01926f1a6bd}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			decimal dec1 = v1.ToDecimal( );
			if ( dec1 < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			int fractionalDollarDenominator = ( int ) dec1;
			// The denominator is checked for sign before truncation and for zero after it, so 0.5
			// truncates to 0 and gives a Div error rather than a Num error.
			if ( fractionalDollarDenominator == 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Div ) );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			double fractionalDollar = v1.ToDouble( );

			// Example with denominator 16: 1.02 splits into 1 and 0.02, and 0.02 / 16 = 0.00125.
			// The base for 16 is 100, so the fraction becomes 0.125 and the result is 1.125.
			double decimalDollar = MathUtilities.Truncate( fractionalDollar );
			double mutiplyByFactorial = fractionalDollar - decimalDollar;
			mutiplyByFactorial /= fractionalDollarDenominator;
			double fractionalDollarDenominatorBase = UltraCalcFunctionDollarFr.CalculateBase( fractionalDollarDenominator );
			mutiplyByFactorial *= fractionalDollarDenominatorBase;

			return new CalculationValue( decimalDollar + mutiplyByFactorial );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{b931b121-801d-437e-940d-8e7aa49fe026}</MetaDataID>
        public override string Name
		{
			get { return "dollarde"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{8f030e3c-2eb9-4cf8-94b3-d85c1f14d0a5}</MetaDataID>
        public override int MinArgs
		{
			get { return 2; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{c8fb1ba7-3a4c-4358-8179-8756b39801df}</MetaDataID>
        public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //MaxArgs
	}
}
