/*
 * Computes the multinomial coefficient of its arguments: the factorial of their sum divided by the
 * product of their factorials. Every argument is gathered by GetArguments and checked for errors
 * and negatives before the result is formed.
 */
namespace Synetors.Calculations.Engine
{

    /// <MetaDataID>{ee16b74d-f772-4b55-9e5f-bd6ea6cd1132}</MetaDataID>
	internal class UltraCalcFunctionMultinomial : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{61491fe4-1202-45eb-841c-a17b62703ff3}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue[] args = this.GetArguments( numberStack, argumentCount, true );

			int total = 0;
			double division = 1;

			// Example: 2, 3 and 4 sum to 9, and the product of their factorials is 2 × 6 × 24 =
			// 288, so the result is 362880 / 288 = 1260.
			for ( int i = 0; i < args.Length; i++ )
			{
				CalculationValue v1 = args[ i ];
				if ( v1.IsError )
					return new CalculationValue( v1.ToErrorValue( ) );

				// An error or a negative value anywhere returns at once, before later arguments
				// are read.
				int number = v1.ToInt( );

				if ( number < 0 )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

				total += number;
				division *= UltraCalcFunctionFact.Factorial( number, 1 );
			}

			return new CalculationValue( UltraCalcFunctionFact.Factorial( total, 1 ) / division );
		}

		#endregion //Evaluate

		#region CanParameterBeEnumerable

        /// <MetaDataID>{f8735d85-b1dc-4097-a266-83ccc08d925e}</MetaDataID>
        public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			return true;
		}

		#endregion //CanParameterBeEnumerable

		#region Name

        /// <MetaDataID>{8fdcdd8b-f31b-42c0-a390-63d15cd1f258}</MetaDataID>
        public override string Name
		{
			get { return "multinomial"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{f72b1608-8518-4f56-9c1d-38660e86cc51}</MetaDataID>
        public override int MinArgs
		{
			get { return 1; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{c3b523a8-d2a8-49d8-9f5d-9a72c02addc8}</MetaDataID>
        public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		#endregion //MaxArgs
	}
}
