/*
 * Converts an angle from degrees to radians. Evaluate pops one value, returns any error unchanged
 * and passes the number to Radians.
 */
using System;

namespace Synetors.Calculations.Engine
{
	/// <MetaDataID>{65d3c114-bfc3-44b0-9417-ac610dc0dc9d}</MetaDataID>
	internal class UltraCalcFunctionRadians : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{da928496-b7ff-4edf-b2f5-7acbfa0624a2}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			// Exactly one argument is taken, since MinArgs and MaxArgs both return 1.
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			double value = v1.ToDouble( );

			return new CalculationValue( Radians( value ) );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{a8e95bd8-0565-4e6b-8f8a-b8e23b02fbcf}</MetaDataID>
        public override string Name
		{
			get { return "radians"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{0d0b9f40-6950-4a33-940d-cbc3e4e85e8c}</MetaDataID>
        public override int MinArgs
		{
			get { return 1; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{779fc016-013d-4cdb-ae4f-9cd996ca53f4}</MetaDataID>
        public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion //MaxArgs

		#region Radians

        /// <MetaDataID>{ab261e94-11f8-4a2a-954e-fd83b3aa77d2}</MetaDataID>
        internal static double Radians( double degrees )
		{
			// Multiplies by π / 180, so 180 gives π and 90 gives π / 2; this is the inverse of
			// UltraCalcFunctionDegrees.Degrees.
			return degrees * ( Math.PI / 180 );
		}

		#endregion //Radians
	}
}
