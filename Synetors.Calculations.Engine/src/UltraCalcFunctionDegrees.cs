/*
 * Converts an angle from radians to degrees. Evaluate pops one value, returns any error unchanged
 * and passes the number to Degrees.
 */
using System;

namespace Synetors.Calculations.Engine
{
    /// <MetaDataID>{a0df131a-cac8-49f0-899c-f8e67e08775f}</MetaDataID>
	internal class UltraCalcFunctionDegrees : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{a8adf903-b10c-4308-ad69-afc843237f97}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			// Exactly one argument is taken, since MinArgs and MaxArgs both return 1.
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			double value = v1.ToDouble( );

			return new CalculationValue( Degrees( value ) );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{c7bc48c1-3eb7-4b27-8777-fd0a29bf2f55}</MetaDataID>
        public override string Name
		{
			get { return "degrees"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{0e7ed753-1935-4d85-8752-19f937faf40f}</MetaDataID>
        public override int MinArgs
		{
			get { return 1; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{135680bb-2f65-4643-a346-9c0c28813e21}</MetaDataID>
        public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion //MaxArgs

		#region Degrees

        /// <MetaDataID>{32ea9b9e-0bde-4d2a-ba6d-608e2e82aaa2}</MetaDataID>
        internal static double Degrees( double radians )
		{
			// Multiplies by 180 / π, so π radians gives 180 and 1 radian gives about 57.2958.
			return radians * ( 180 / Math.PI );
		}

		#endregion //Degrees
	}
}
