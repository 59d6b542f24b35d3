using System;




namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionRate : BuiltInFunctionBase
	{
		private const int ITMAX	 = 110;
		
		// precision of the rate search
		private const double CEPS = 1e-10;

		/// <summary>
		/// Returns true when the future value at this rate matches the target within CEPS; the sign
		/// of the miss goes out through sign for the bracketing logic.
		/// </summary>
		private bool calcFV( double rate, double term, double payment, double pv, int type, double fv, ref int sign )
		{
			double result = UltraCalcFunctionFV.CalculateFV( rate, term, payment, pv, type );

			result -= fv;
			sign = Math.Sign( result );
			return (Math.Abs( result ) < CEPS );
		}
		
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			double fv			= 0.0;
			double payment		= 0.0;
			double pv			= 0.0;
			double term			= 0.0;
			int type			= 0;
			double guess		= 0.1;

			if ( argumentCount < 3 || argumentCount > 6 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value ) );

			// Optional arguments are popped last-first: guess, then type, then fv, then pv,
			// payment and term.
			if ( argumentCount == 6 && false == numberStack.Pop().ToDouble( out guess ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			if ( argumentCount >= 5 )
			{
				type = numberStack.Pop().ToInt();
				// Type must be 0 or 1, payment at end or start of period.
				if ( 0 > type || type > 1 )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value ) );
			}

			if ( argumentCount >= 4 && false == numberStack.Pop().ToDouble( out fv ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			if ( argumentCount >= 3 )
			{
				if ( false == numberStack.Pop().ToDouble( out pv )
					|| false == numberStack.Pop().ToDouble( out payment )
					|| false == numberStack.Pop().ToDouble( out term ) )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

				if ( term <= 0 )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value ) );
			}

			// Now we are all set and we can begin to find our rate
			// We use interval bisection
			
			// First see if it is the initial guess
			int sign = 0;
			if ( calcFV( guess, term, payment, pv, type, fv, ref sign ) )
				return new CalculationValue( guess );
			
			// Initialize our guesses. We have an initial one and we'll try .0001 above
			// and below it, and slowly widen the interval
			// In the worst case, the interval will become too wide and we'll fail

			double delta		= .0001;
			// pMin is probed above the guess and pMax below it; each pass widens both by delta
			// until the FV miss changes sign.
			double pMin			= guess + delta;
			double pMax			= guess - delta;
			bool foundMinOrMax	= false;

			// try a little above and below our initial guess
			for (int i=0; i < ITMAX && false == foundMinOrMax; ++i)
			{
				int newSign = 0;

				// try it out above the initial guess
				if ( calcFV( pMin, term, payment, pv, type, fv, ref newSign ) )
					return new CalculationValue( pMin );
			
				// if the sign is different, we'll try our bisection below
				if ( newSign != sign )
				{
					foundMinOrMax = true;
					// Once a sign change is found, the bracket is narrowed to the last step that
					// produced it.
					pMax = pMin - delta;
				}
				else
				{
					// try a little below our original guess
					if ( pMax > -1 )
					{
						if ( calcFV( pMax, term, payment, pv, type, fv, ref newSign ) )
							return new CalculationValue( pMax );

						if ( newSign != sign )
						{
							foundMinOrMax = true;
							pMin = pMax + delta;
							continue;
						}
					}
				
					// this is the adaptive interval part: if we haven't 
					// found it by 25/50/100 iterations, increase our 
					// interval exponentially

					switch (i)
					{
						// Delta grows tenfold at passes 25, 50 and 100, so it reaches 0.0001,
						// 0.001, 0.01 and 0.1.
						case 25:
						case 50:
						case 100: 
							delta *= 10;
							break;
					}

					pMin += delta;
					pMax -= delta;
				}
			}
	
			// couldn't find it in 110 tries
			if ( ! foundMinOrMax )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Simple bisection search to get a better guess to our actual rate
			for (int i=0; i < ITMAX; i++)
			{
				// Bisection keeps the half whose endpoint has the opposite sign to the midpoint,
				// using pMin's sign as reference.
				guess = pMax + (pMin - pMax)/2;
				
				int newSign = 0;
				if ( calcFV( guess, term, payment, pv, type, fv, ref newSign ) )
					return new CalculationValue( guess );
		
				int pMinSign = 0;
				calcFV( pMin, term, payment, pv, type, fv, ref pMinSign );

				if ( newSign == pMinSign )
					pMin = guess;
				else
					pMax = guess;
			}

			// couldn't find it in 110 tries
			return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
		}
		 
		public	override string	Name
		{
			get
            {
				return "rate";
			}
		}

		
		public	override int	MinArgs
		{
			get
            {
				return 3; 
			}
		}

 
		public	override int	MaxArgs
		{
			get
            { 
				return 6;
			}
		}
	}
}
