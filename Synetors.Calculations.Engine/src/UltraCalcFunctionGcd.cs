/*
 * Computes the greatest common divisor of one or more non-negative whole numbers, and any argument
 * may be a range. Evaluate converts each argument with ToInt. It returns the first error it meets,
 * or #NUM! for a negative value. It folds the values pairwise through the static GCD, which the
 * lcm function also calls.
 */
namespace Synetors.Calculations.Engine
{
    /// <MetaDataID>{0304838b-e11c-4d1c-9d3f-89d2b5a238e1}</MetaDataID>
	internal class UltraCalcFunctionGcd : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{061d8b7a-b5a9-4118-8972-f958b1655727}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue[] args = this.GetArguments( numberStack, argumentCount, true );

			if ( args[ 0 ].IsError )
				return new CalculationValue( args[ 0 ].ToErrorValue( ) );

			int number1 = args[ 0 ].ToInt( );

			// Zero is allowed here, and GCD(0, n) gives n.
			if ( number1 < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// A single argument is returned unchanged.
			if ( args.Length == 1 )
				return new CalculationValue( number1 );

			for ( int i = 1; i < args.Length; i++ )
			{
				CalculationValue v1 = args[ i ];
				if ( v1.IsError )
					return new CalculationValue( v1.ToErrorValue( ) );

				int number2 = v1.ToInt( );

				if ( number2 < 0 )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

				// Example: 12, 18, 8 fold as GCD(12, 18) = 6, then GCD(6, 8) = 2.
				number1 = GCD( number1, number2 );
			}

			return new CalculationValue( number1 );
		}

		#endregion //Evaluate

		#region CanParameterBeEnumerable

        /// <MetaDataID>{afa16cd9-87bd-49cc-8f44-ec4230e412d2}</MetaDataID>
        public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			// Every parameter may take an enumerable value, so one range can supply many numbers.
			return true;
		}

		#endregion //CanParameterBeEnumerable

		#region Name

        /// <MetaDataID>{8dc1abc0-25bd-4797-b1a7-a12db3e8bdfc}</MetaDataID>
        public override string Name
		{
			get { return "gcd"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{d63ce394-13bd-425a-9e19-68ce6c91c48f}</MetaDataID>
        public override int MinArgs
		{
			get { return 1; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{081cfb1e-2e1a-407c-ba6c-62578938572b}</MetaDataID>
        public override int MaxArgs
		{
			// int.MaxValue puts no practical limit on the number of arguments.
			get { return int.MaxValue; }
		}

		#endregion //MaxArgs

		#region GCD
        /// <MetaDataID>{313c324b-38e9-46ec-b118-c3135351c8fd}</MetaDataID>
        internal static int GCD( int a, int b )
		{
			// Euclid's algorithm. GCD(12, 18) goes to GCD(18, 12), then GCD(12, 6), then GCD(6,
			// 0), which is 6. A zero argument leaves the other value as the result.
			if ( b == 0 )
				return a;
			return GCD( b, a % b );
		}
		#endregion //GCD
	}
}
