/*
 * Answers a query about the running environment. Evaluate pops one text flag and returns the
 * working directory, the OS version string or a fixed system name; every other flag gives an NA
 * error.
 */
namespace Synetors.Calculations.Engine
{
    /// <MetaDataID>{a41711e9-d97b-4695-ab9e-aa97f8d29e70}</MetaDataID>
	internal class UltraCalcFunctionInfo : BuiltInFunctionBase
	{
		#region Evaluate

        /// <MetaDataID>{dc2b7036-da3b-447d-bfd2-d5345fcafa0d}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			string typeFlag = v1.ToString( );

			// Matching is exact and case-sensitive, so "Directory" or " directory" falls through
			// to the NA error.
			switch ( typeFlag )
			{
				case "directory": // Working directory
					return new CalculationValue( System.Environment.CurrentDirectory );
				case "numfile": // Number of active workbooks
					// Flags that jump to default are recognised but not answered, and they give
					// the same NA error as unknown text.
					goto default;
				case "origin":
					goto default;
				case "osversion":
					// The text comes from Environment.OSVersion, so it is whatever the runtime
					// reports for the host.
					return new CalculationValue( System.Environment.OSVersion.VersionString );
				case "recalc":
					goto default;
				case "release":
					goto default;
				case "system": // We are running on Windows
					return new CalculationValue( "pcdos" );
				case "memavail": // Not supported in .Net
					goto default;
				case "memused": // Not supported in .Net
					goto default;
				case "totmem": // Not supported in .Net
					goto default;
				default:
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.NA ) );
			}
		}

		#endregion //Evaluate

		#region Name

        /// <MetaDataID>{73cf44e8-5434-499b-b085-68898fd65bbc}</MetaDataID>
        public override string Name
		{
			get { return "info"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{3831a2c8-3c4e-4f95-b55c-3706e7410278}</MetaDataID>
        public override int MinArgs
		{
			get { return 1; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{6eebed35-89c9-47f9-8c19-d50101fa7182}</MetaDataID>
        public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion //MaxArgs
	}
}
