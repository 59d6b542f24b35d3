using System;

namespace Synetors.Calculations.Engine
{
	/// <MetaDataID>{8ba2fb22-f99e-4a5d-8207-57bb0309ec3a}</MetaDataID>
	internal class UltraCalcFunctionN : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{605f7270-5cdf-43cd-8b04-5f67e0b1fbbe}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );

			// If evaluates to true convert it to 1
			if ( v1.IsBoolean )
			{
				// Booleans are tested before the resolved value is examined, so TRUE gives 1 and
				// FALSE gives 0 rather than being treated as some other type.
				double dTrue = ( v1.ToBoolean( ) ? 1 : 0 );
				return new CalculationValue( dTrue );
			}

			// If evaluates to date return the date
			object val = v1.GetResolvedValue( );
			// Dates keep their date type instead of being turned into a plain number.
			if ( val is DateTime )
				return new CalculationValue( ( DateTime ) val );

			// If evaluates to text convert it to 0
			if ( val is string )
				return new CalculationValue( 0 );

			double d;
			// If evaluates to number return it
			if ( v1.ToDouble( out d ) )
				return new CalculationValue( d );

			// Anything that is neither a date, text nor convertible to a number counts as 0.
			return new CalculationValue( 0 );
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{c2d62bea-0059-4dad-9e09-a2d7463d2b1f}</MetaDataID>
        public override string Name
		{
			get { return "n"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{ca512fc3-f193-4b7c-8865-1f6eec4987a2}</MetaDataID>
        public override int MinArgs
		{
			get { return 1; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{c9b110a1-e2c5-4110-b176-c54387836ea0}</MetaDataID>
        public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion //MaxArgs
	}
}
