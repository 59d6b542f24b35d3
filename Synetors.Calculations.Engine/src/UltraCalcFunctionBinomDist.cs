/*
 * Computes a binomial probability. Evaluate pops a cumulative flag, a probability and two
 * whole-number counts, then passes them to BinomDist as a trial count and a range of success
 * counts. BinomDist checks the range and gets its result in one of two ways: for fewer trials it
 * sums exact masses built from UltraCalcFunctionCombin.Combinations and two powers; for very large
 * trial counts it walks outward from the expected count using ratios between neighbouring terms. A
 * bad range or a NaN sum gives a Num error.
 */
namespace Synetors.Calculations.Engine
{
	using System;

    /// <MetaDataID>{daf1b9a8-7b33-46fc-9e26-b27cb05e2ded}</MetaDataID>
	internal class UltraCalcFunctionBinomDist : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{6e6b90fc-69f5-49e6-ad37-bc8bab0f9ae3}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			bool cumulative = v1.ToBoolean( );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			double probability = v1.ToDouble( );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			int numberSuccesses = ( int ) v1.ToDecimal( );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			int numberTrials = ( int ) v1.ToDecimal( );

			// The count popped third becomes BinomDist's trial count and the one popped last
			// bounds the successes. When cumulative is true the range runs from 0 up to that
			// count; otherwise it is that single count. For example, 10 popped third and 3 popped
			// last give the chance of exactly 3 successes in 10 trials.
			return BinomDist( numberSuccesses, probability, cumulative ? 0 : numberTrials, numberTrials );
		}

		#endregion //Evaluate

		#region BinomDist

        /// <MetaDataID>{2b904cbf-671f-4c31-b453-9b8373f1ab89}</MetaDataID>
        internal static CalculationValue BinomDist( int trials, double probability, int numberLower, int numberUpper )
		{
			if ( numberLower < 0 || numberLower > trials || probability < 0 || probability > 1 || numberLower > numberUpper || numberUpper > trials )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			double result = 0;
			// From 1030 trials up, each term is a weight relative to the term at xm, so no
			// combination or power is computed. Dividing the weights inside the range by all
			// weights visited cancels the unknown scale.
			if ( trials >= 1030 )
			{
				double cutoff = Math.Pow( 10, -12 );
				double sum = 0;
				double satisfied = 0;
				int li_Cum = numberLower;
				int li_Cum_Max = numberUpper;
				int li_F = trials;
				double lf_P = probability;

				int xm = ( int ) ( li_F * lf_P );
				sum += 1;
				if ( li_Cum <= xm && xm <= li_Cum_Max )
					satisfied += 1;

				double last_item = 1;
				bool finished = false;
				for ( int k = xm + 1; !finished && k <= li_F; k++ )
				{
					// This is the ratio of the mass at k to the mass at k - 1; at 2000 trials and
					// 0.5 the first step is 1000 / 1001. With probability 0 this item is 0 and the
					// walk stops at once.
					double item = last_item * ( li_F - k + 1 ) * lf_P / ( k * ( 1 - lf_P ) );
					sum += item;
					if ( li_Cum <= k && k <= li_Cum_Max )
						satisfied += item;
					if ( item <= cutoff )
						finished = true;
					last_item = item;
				}
				last_item = 1;
				finished = false;
				for ( int k = xm - 1; !finished && k >= 0; k-- )
				{
					double item = last_item * ( k + 1 ) * ( 1 - lf_P ) / ( ( li_F - k ) * lf_P );
					sum += item;
					if ( li_Cum <= k && k <= li_Cum_Max )
						satisfied += item;
					if ( item <= cutoff )
						finished = true;
					last_item = item;
				}

				result = satisfied / sum;
			}
			else
			{
				for ( int ii = numberLower; ii <= numberUpper; ii++ )
				{
					result += BinomialProbabilityMass( ii, trials, probability );
					// Once the sum is NaN no later term can change it, so the loop stops and the
					// Num error below is returned.
					if ( double.IsNaN( result ) )
						break;
				}
			}

			if ( double.IsNaN( result ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( result );
		}

        /// <MetaDataID>{be4b660a-f751-4e73-a300-1213a0800622}</MetaDataID>
        internal static double BinomialProbabilityMass( int number, int trials, double probability )
		{
			// Computes C(trials, number) × p^number × (1 - p)^(trials - number). For 2 successes
			// in 4 trials at 0.5 that is 6 × 0.25 × 0.25 = 0.375.
			return UltraCalcFunctionCombin.Combinations( trials, number, false ) * Math.Pow( probability, number ) * Math.Pow( ( 1 - probability ), trials - number );
		}

		#endregion // BinomDist

		#region Name

        /// <MetaDataID>{89efdb97-f7b1-4cea-8257-fefc6c65db20}</MetaDataID>
        public override string Name
		{
			get { return "binomdist"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{7663cb05-7bc2-408a-8267-8d2d212b8f0a}</MetaDataID>
        public override int MinArgs
		{
			get { return 4; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{4eba95f9-e587-4538-ac9c-f6007b7e71ff}</MetaDataID>
        public override int MaxArgs
		{
			get { return 4; }
		}

		#endregion //MaxArgs
	}
}
