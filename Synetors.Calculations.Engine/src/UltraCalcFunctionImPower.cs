/*
 * Raises a complex number given as text to a real power. Evaluate pops the power, then the number
 * text, parses the text with the stack's culture into UltraCalcFunctionComplex.ComplexNumber, and
 * returns the text form of the result.
 */
namespace Synetors.Calculations.Engine
{
    /// <MetaDataID>{9319e53f-c34b-40c7-a357-521f55e649bc}</MetaDataID>
	internal class UltraCalcFunctionImPower : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{496e1b2a-f769-45c8-98b4-5d87095edefd}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			double power = v1.ToDouble( );

			v1 = numberStack.Pop( );
			// An error value here is returned as popped, not rebuilt from its error value as the
			// other checks do.
			if ( v1.IsError )
				return v1;
			string complexNumberString = v1.ToString( );

			UltraCalcFunctionComplex.ComplexNumber complexNumber = new UltraCalcFunctionComplex.ComplexNumber( numberStack.Culture, complexNumberString );
			// A parse failure and an invalid power result both give a Num error; text is returned
			// only for a valid result.
			if ( !complexNumber.IsValid )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			var result = complexNumber.Power( power );
			if ( !result.IsValid )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( result.ToString( ) );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{5d83cfdc-31c0-4384-8830-a6860f990c24}</MetaDataID>
        public override string Name
		{
			get { return "impower"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{268dbf8b-0587-4ef7-8b07-8aa215477c5f}</MetaDataID>
        public override int MinArgs
		{
			get { return 2; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{4e80ad61-ef95-46af-a373-9ded583d736e}</MetaDataID>
        public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //MaxArgs
	}
}
