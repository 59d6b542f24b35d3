using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionInfo : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue CalculationValue = numberStack.Pop();
			if (CalculationValue.IsError)
				return new CalculationValue(CalculationValue.ToErrorValue());

			string argument = CalculationValue.ToString();

			// Matching is case-insensitive; any unknown type text yields #N/A.
			switch (argument.ToLower())
			{
				case "directory":// Path of the current directory or folder
					return new CalculationValue(Environment.CurrentDirectory);
				case "osversion":// OS version
					return new CalculationValue(Environment.OSVersion.VersionString);
				case "system":// Name of the operating environment: MSX;, for Apple Macintosh; pcdos, for MS-DOS; or windows, for Microsoft Windows
					// Always reports pcdos regardless of the actual platform.
					return new CalculationValue("pcdos");
				default:
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.NA));
			}
		}


		public override string Name
		{
			get { return "info"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 1; }
		}
	}
}
