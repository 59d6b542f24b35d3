/*
 * Computes the critical binomial value: the smallest number of successes whose cumulative binomial
 * probability, for the given trials and success probability, reaches alpha. Evaluate pops alpha,
 * probability and trials from the number stack. It returns the first error it finds, or #NUM! for
 * inputs out of range. Below 1030 trials it adds exact masses from UltraCalcFunctionBinomDist.
 * From 1030 up it starts from a normal-approximation guess and moves that guess one step at a
 * time, updating probabilities by ratios. Name, MinArgs and MaxArgs register it as critbinom with
 * exactly three arguments.
 */
namespace Synetors.Calculations.Engine
{
	using System;

    /// <MetaDataID>{4b63f36c-ddc2-40ed-a65e-a0a1b1ad675d}</MetaDataID>
	internal class UltraCalcFunctionCritBinom : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{8c08a8d8-70af-4a86-bce2-f264873742b1}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			// The stack gives the last argument first, so alpha is read before probability and
			// trials.
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			double alpha = v1.ToDouble( );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			double probability = v1.ToDouble( );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			// The cast truncates toward zero, so 10.7 trials counts as 10.
			int trials = ( int ) v1.ToDecimal( );

			// Probability and alpha must lie strictly between 0 and 1.
			if ( trials < 0 || probability <= 0 || probability >= 1 || alpha <= 0 || alpha >= 1 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			int result = 0;
			// Returns the smallest k whose cumulative probability is at least alpha.
			if ( trials >= 1030 )
			{
				// Terms at or below 1e-12, relative to the mass at xm, end each outward sweep, so
				// far-tail terms are left out of both the total and the partial sums.
				double cutoff = Math.Pow( 10, -12 );
				int li_F = trials;
				double lf_P = probability;

				double shift_value;
				if ( alpha <= 0.5 )
				{
					// Example: alpha 0.05 gives w ≈ 2.448 and shift ≈ -1.645; with 2000 trials at
					// p 0.5 the guess is floor(1000 - 1.645 × 22.36) = 963.
					double w = Math.Sqrt( Math.Log( 1 / ( alpha * alpha ) ) );
					// Rational approximation of a normal quantile from alpha. It shifts the
					// starting guess n*p by that many standard deviations.
					shift_value = -w + ( 2.515517 + 0.802853 * w + 0.010328 * w * w ) / ( 1 + 1.432788 * w + 0.189269 * w * w + 0.001308 * w * w * w );
				}
				else
				{
					// For alpha above 0.5, w is built from 1 - alpha and the sign is reversed,
					// giving a positive shift.
					double w = Math.Sqrt( Math.Log( 1 / ( Math.Pow( 1 - alpha, 2 ) ) ) );
					shift_value = w - ( 2.515517 + 0.802853 * w + 0.010328 * w * w ) / ( 1 + 1.432788 * w + 0.189269 * w * w + 0.001308 * w * w * w );
				}

				// The starting guess is clamped into 0..trials.
				int ShiftLimit = ( int ) Math.Floor( li_F * lf_P + shift_value * Math.Sqrt( li_F * lf_P * ( 1 - lf_P ) ) );
				if ( ShiftLimit < 0 )
					ShiftLimit = 0;
				else if ( ShiftLimit > li_F )
					ShiftLimit = li_F;

				// xm = floor(n·p) sits at or beside the peak of the distribution. Its mass is
				// taken as 1 and every other term is scaled relative to it; dividing by sum later
				// turns these into probabilities.
				int xm = ( int ) ( li_F * lf_P );
				double sum = 0;
				double satisfied_1 = 0;
				double satisfied_2 = 0;

				sum += 1;
				if ( xm == ShiftLimit )
					satisfied_1++;
				if ( xm <= ShiftLimit )
					satisfied_2++;

				double last_item = 1;
				bool finished = false;
				for ( int k = xm + 1; !finished && k <= li_F; k++ )
				{
					// Ratio P(k)/P(k-1) = (n-k+1)p / (k(1-p)), so each term comes from the
					// previous one without large factorials.
					double item = last_item * ( li_F - k + 1 ) * lf_P / ( k * ( 1 - lf_P ) );
					sum += item;
					if ( k == ShiftLimit )
						satisfied_1 += item;
					if ( k <= ShiftLimit )
						satisfied_2 += item;
					if ( item <= cutoff )
						finished = true;
					last_item = item;
				}
				last_item = 1;
				finished = false;
				for ( int k = xm - 1; !finished && k >= 0; k-- )
				{
					// The inverse ratio P(k)/P(k+1) = (k+1)(1-p) / ((n-k)p) walks down toward 0.
					double item = last_item * ( k + 1 ) * ( 1 - lf_P ) / ( ( li_F - k ) * lf_P );
					sum += item;
					if ( k == ShiftLimit )
						satisfied_1 += item;
					if ( k <= ShiftLimit )
						satisfied_2 += item;
					if ( item <= cutoff )
						finished = true;
					last_item = item;
				}

				// f1 is P(X = limit), f2 is P(X ≤ limit), and diff is P(X ≤ limit - 1). The loop
				// steps the limit up or down until diff < alpha ≤ f2.
				double f1_T = satisfied_1 / sum;
				double f2_T = satisfied_2 / sum;
				double diff = f2_T - f1_T;
				while ( true )
				{
					if ( diff < alpha && f2_T >= alpha )
					{
						result = ShiftLimit;
						break;
					}
					if ( diff < alpha && f2_T < alpha )
					{
						// Moving the limit up: the old cumulative becomes diff, and the next mass,
						// found from the upward ratio, is added to f2.
						double item = f1_T * ( li_F - ShiftLimit ) * lf_P / ( ShiftLimit + 1 ) / ( 1 - lf_P );
						diff = f2_T;
						f2_T = f2_T + item;
						f1_T = item;
						ShiftLimit = ShiftLimit + 1;
						continue;
					}
					if ( diff > alpha && f2_T > alpha )
					{
						// Moving down: the new f2 is the old diff, and the mass at limit - 1 comes
						// from the downward ratio.
						double item = f1_T * ShiftLimit * ( 1 - lf_P ) / ( li_F - ShiftLimit + 1 ) / lf_P;
						f2_T = diff;
						diff = diff - f1_T;
						f1_T = item;
						ShiftLimit = ShiftLimit - 1;
						continue;
					}
					else
						break;
				}
			}
			else
			{
				double sum = 0;

				// Exact path: cumulative masses are added from 0 until they reach alpha.
				for ( ; result <= trials; result++ )
				{
					// Example: 3 trials, p 0.5, alpha 0.6 give running sums 0.125, then 0.5, then
					// 0.875 ≥ 0.6, so the result is 2.
					sum += UltraCalcFunctionBinomDist.BinomialProbabilityMass( result, trials, probability );
					if ( sum >= alpha )
						break;
				}
			}

			return new CalculationValue( result );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{ff556dc1-b2b6-49ef-aa74-3c6574deca34}</MetaDataID>
        public override string Name
		{
			get { return "critbinom"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{14f1c51a-1baf-43bb-b73e-96d4495af003}</MetaDataID>
        public override int MinArgs
		{
			get { return 3; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{0a42359a-9560-4fef-8b95-2b83d840f328}</MetaDataID>
        public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion //MaxArgs
	}
}
