/*
 * Implements count, which tallies arguments that convert to a number or, failing that, to a date.
 * Booleans and error values are skipped rather than returned, so an error argument is not counted
 * and does not end evaluation. Evaluate flattens enumerable arguments through GetArguments and
 * passes them to EvaluateHelper, which returns the tally as a number.
 */
using System;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Returns the number of arguments that hold numbers or dates.
    /// </summary>

	internal class UltraCalcFunctionCount : BuiltInFunctionBase
    {
        #region Evaluate

        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
			System.Collections.Generic.IList<CalculationValue> arguments = this.GetArguments(numberStack, argumentCount, true);
			return EvaluateHelper(arguments);
		}

		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			return true;
		}

		internal static CalculationValue EvaluateHelper(System.Collections.Generic.IList<CalculationValue> args)
		{
			int count = 0;

			foreach (CalculationValue val in args)
			{
                if( val.IsBoolean || val.IsError )
                    continue;

                double numberVal;

                // A value is tried as a number first, so a numeric argument is counted once and
                // never reaches the date conversion.
                if ( val.ToDouble(out numberVal) )
                    count++;

                else
                {
                    // Any exception from the date conversion is swallowed, and the argument is
                    // simply not counted. count(1, "x", true) gives 1 when "x" converts to neither
                    // a number nor a date.
                    try
                    {
                        DateTime dateVal;
                        if (val.ToDateTimeHelper(val.Culture, out dateVal, true, false))
                            count++;                                               
                    }
                    catch 
                    { 

                    }                    
                }
			}

			return new CalculationValue(count);
		}

		#endregion Evaluate

		#region IFormula Members

		public override string Name
		{
			get { return "count"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}
		#endregion
	}

}
