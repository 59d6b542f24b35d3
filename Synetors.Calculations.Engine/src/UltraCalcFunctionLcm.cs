/*
 * Computes the least common multiple of one or more integers. Evaluate gathers every argument
 * through GetArguments, checks each one for errors and negatives, and folds them left to right
 * through LCM. LCM divides by UltraCalcFunctionGcd.GCD before multiplying.
 */
namespace Synetors.Calculations.Engine
{

    /// <MetaDataID>{2d7e671c-3939-4a8d-a192-ee1d85da2c8b}</MetaDataID>
	internal class UltraCalcFunctionLcm : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{671ff9bf-927c-4951-98a5-f71407c0685b}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue[] args = this.GetArguments( numberStack, argumentCount, true );

			if ( args[ 0 ].IsError )
				return new CalculationValue( args[ 0 ].ToErrorValue( ) );

			int number1 = args[ 0 ].ToInt( );

			if ( number1 < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			if ( args.Length == 1 )
				return new CalculationValue( number1 );

			// Folds pairwise: 4, 6 and 10 give LCM(4, 6) = 12, then LCM(12, 10) = 60. An error or
			// a negative value in any position stops the fold at that point.
			for ( int i = 1; i < args.Length; i++ )
			{
				CalculationValue v1 = args[ i ];
				if ( v1.IsError )
					return new CalculationValue( v1.ToErrorValue( ) );

				int number2 = v1.ToInt( );

				if ( number2 < 0 )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

				number1 = LCM( number1, number2 );
			}

			return new CalculationValue( number1 );
		}

		#endregion //Evaluate

		#region CanParameterBeEnumerable

        /// <MetaDataID>{7a1c308b-326e-4d83-b3a2-f3cc489a3c1e}</MetaDataID>
        public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			return true;
		}

		#endregion //CanParameterBeEnumerable

		#region Name

        /// <MetaDataID>{0c920cd0-c17c-4fa5-af03-b75884eef01c}</MetaDataID>
        public override string Name
		{
			get { return "lcm"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{556032e0-278f-4de7-8af6-ed10a5f05b74}</MetaDataID>
        public override int MinArgs
		{
			get { return 1; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{7e21845d-1ae6-4a34-80de-258eb673bb91}</MetaDataID>
        public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		#endregion //MaxArgs

		#region LCM
        /// <MetaDataID>{e24291d3-493c-422d-87ef-99f6e019085c}</MetaDataID>
        internal static int LCM( int a, int b )
		{
			// When both values are zero, 0 is returned before GCD is called. Dividing a by the GCD
			// before multiplying keeps the intermediate value no larger than the result.
			if ( a == 0 && b == 0 )
				return 0;
			// Example: 4 and 6 give 4 / 2 * 6 = 12. A result past the int range throws, which
			// gives #NUM!.
			return checked( ( a / UltraCalcFunctionGcd.GCD( a, b ) ) * b );
		}
		#endregion //LCM
	}
}
