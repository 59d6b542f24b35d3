/*
 * Returns a random integer between two bounds, both included. Evaluate pops the upper bound, then
 * the lower, rejects a reversed pair with a Num error and draws from the instance's Random.
 * IsAlwaysDirty returns true for this function.
 */
namespace Synetors.Calculations.Engine
{
	using System;

	/// <MetaDataID>{c06fa46a-831e-4c02-a8b5-74c9c35285c0}</MetaDataID>
	internal class UltraCalcFunctionRandBetween : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{7f68db5d-8793-4047-8bbd-f68a886c4016}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			int number2 = v1.ToInt( );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			int number1 = v1.ToInt( );

			if ( number1 > number2 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			// Random.Next excludes its upper argument, so adding 1 makes the upper bound
			// reachable; equal bounds such as 5 and 5 always give 5.
			return new CalculationValue( random.Next( number1, number2 + 1 ) );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{341b81ec-54ce-437b-ba7f-66956b37f0d0}</MetaDataID>
        public override string Name
		{
			get { return "randbetween"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{e340baf7-782e-474d-8cf9-881f772ae95b}</MetaDataID>
        public override int MinArgs
		{
			get { return 2; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{c5ca25af-b77e-401b-84ff-c6bac5ec61ac}</MetaDataID>
        public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //MaxArgs

		#region Data

        /// <MetaDataID>{a812546d-02d3-43d4-a32c-f21540a78ba3}</MetaDataID>
        private System.Random random = new System.Random( );

		#endregion //Data

		#region IsAlwaysDirty

        /// <MetaDataID>{980cc5d5-53ab-4897-af4d-84f6cb130aca}</MetaDataID>
        public override bool IsAlwaysDirty
		{
			get { return true; }
		}

		#endregion // IsAlwaysDirty
    }
}
