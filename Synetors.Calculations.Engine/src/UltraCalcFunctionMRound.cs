/*
 * Rounds a value to the nearest multiple of another. Evaluate pops two values, rejects opposite
 * signs with a Num error and calls MRound. MRound divides, rounds the quotient half up and
 * multiplies back.
 */
namespace Synetors.Calculations.Engine
{
	using System;

    /// <MetaDataID>{97def7ff-c3b6-462a-849e-6e24510703d4}</MetaDataID>
	internal class UltraCalcFunctionMRound : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{2f3db5f4-e018-4e6d-94b4-01a0fdc3752b}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			double number = v1.ToDouble( );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			double multiple = v1.ToDouble( );

			if ( multiple < 0 && number > 0 || multiple > 0 && number < 0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// The value popped second becomes MRound's number and the one popped first its
			// multiple, so 10 and 3 give 9.
			return new CalculationValue( MRound( multiple, number ) );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{3ad287d8-84a4-4db0-aaf4-597aead62292}</MetaDataID>
        public override string Name
		{
			get { return "mround"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{d90bb434-2f89-4ba7-b162-4527fc913002}</MetaDataID>
        public override int MinArgs
		{
			get { return 2; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{d0ab7fa3-8f23-443b-bf6b-474609ef97a7}</MetaDataID>
        public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //MaxArgs

		#region MRound

        /// <MetaDataID>{eb58d23c-84ab-44ed-a54e-9a059e5980d7}</MetaDataID>
        internal static double MRound( double number, double multiple )
		{
			double quotient = number / multiple;
			// A zero multiple gives an infinite or NaN quotient, and 0 is returned instead of an
			// error.
			if ( double.IsInfinity( quotient ) || double.IsNaN( quotient ) )
				return 0;

			// Adding 0.5 and then flooring rounds halves up: 7.5 with multiple 5 gives 1.5, then
			// 2, then 10. Because Evaluate requires matching signs, -7.5 with -5 gives -10.
			quotient = quotient + 0.5;
			quotient = Math.Floor( quotient );
			return quotient * multiple;
		}

		#endregion //MRound
	}
}
