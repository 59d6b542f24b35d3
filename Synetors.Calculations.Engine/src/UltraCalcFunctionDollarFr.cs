/*
 * Turns a decimal value into one whose digits after the point encode a numerator over a given
 * denominator. Evaluate pops the denominator, then the value. It scales the fractional part by the
 * denominator and shifts it by the power of ten from CalculateBase, which
 * UltraCalcFunctionDollarDe also uses to reverse the conversion.
 */
namespace Synetors.Calculations.Engine
{
	using System;

    /// <MetaDataID>{01ac55bc-70dd-4f58-85ed-7c6af875ea95}</MetaDataID>
	internal class UltraCalcFunctionDollarFr : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{4cb70072-21cd-44c5-89c0-297422bb9e37}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			decimal dec1 = v1.ToDecimal( );
			if ( dec1 < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			int fractionalDollarDenominator = ( int ) dec1;
			if ( fractionalDollarDenominator == 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Div ) );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			double fractionalDollar = v1.ToDouble( );

			// Example with denominator 16: 1.125 splits into 1 and 0.125. Then 0.125 × 16 = 2, and
			// dividing by the base of 100 gives 0.02, so the result is 1.02.
			double decimalDollar = MathUtilities.Truncate( fractionalDollar );
			double fractionalPortion = fractionalDollar - decimalDollar;
			fractionalPortion *= fractionalDollarDenominator;
			double fractionalDollarDenominatorBase = UltraCalcFunctionDollarFr.CalculateBase( fractionalDollarDenominator );
			fractionalPortion /= fractionalDollarDenominatorBase;

			return new CalculationValue( decimalDollar + fractionalPortion );
		}

		#endregion //Evaluate

		#region CalculateBase

        /// <MetaDataID>{0f8c11a5-bb0f-44fa-8768-c81c8bab38c6}</MetaDataID>
        internal static double CalculateBase( int denominator )
		{
			// Gives the smallest power of ten not below the denominator. For 16, the log is 1.2,
			// which rounds to 1; 10 is below 16, so it becomes 100. For 8, the log rounds up to 1
			// and 10 is kept. For 1 the result is 1.
			double power10 = Math.Round( Math.Log10( denominator ) );

			double retVal = Math.Pow( 10, power10 );

			if ( retVal < denominator )
				retVal *= 10;

			return Math.Round( retVal, 0 );
		}

		#endregion // CalculateBase

		#region Name

        /// <MetaDataID>{41c1f7b5-aa65-47e1-8228-b342abb6daaa}</MetaDataID>
        public override string Name
		{
			get { return "dollarfr"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{efddd656-c28b-41a3-9c40-1bbd2f5d7c29}</MetaDataID>
        public override int MinArgs
		{
			get { return 2; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{94ab7c8a-a8ab-4961-a655-26233ad5f076}</MetaDataID>
        public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //MaxArgs
	}
}
