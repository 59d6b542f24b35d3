using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the DAYS360 function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns the difference between two dates based on a 360 day year.</para>
	/// <para class="body">This function takes two or three parameters.</para>
	/// <para class="body">The first parameter is the start date for the period.</para>
	/// <para class="body">The second parameter is the end date for the period.</para>
	/// <para class="body">The optional third parameter determines whether to use the European or US method of calculation.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionDays360 : BuiltInFunctionBase
	{
		#region UltraCalcFunctionDays360

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for Days360.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// The method flag defaults to false, the US method; an error in the optional flag is
			// returned before the dates are read.
			bool method = false;
			if ( argumentCount > 2 )
			{
				if ( numberStack.Peek().IsError )
					return new CalculationValue(numberStack.Pop().ToErrorValue());

				method = numberStack.Pop().ToBoolean();
			}

			// Converting to a double and then to the closest day yields incorrect
			// results for values such as .999999999999999, so ToDateTime is used
			// directly.
			//
			DateTime endDate = numberStack.Pop().ToDateTime();
			// Start date is the first argument, so it is popped last.
			DateTime startDate = numberStack.Pop().ToDateTime();


            return EvaluateHelper(startDate, endDate, method);
		}

        /// <summary>
        /// Shared 360-day count also used by the interest rate function; method true selects the
        /// European rules.
        /// </summary>
        internal static CalculationValue EvaluateHelper(DateTime startDate, DateTime endDate, bool method)
        {
            // Both methods treat a start on the 31st as the 30th, so every month counts as 30
            // days.
            if (startDate.Day == 31)
                startDate = new DateTime(startDate.Year, startDate.Month, 30);

            if (endDate.Day == 31)
            {
                if (!method)
                {
                    // US method: an end on the 31st rolls to the 1st of the next month when the
                    // start is before the 30th, wrapping December into January of the next year.
                    if (startDate.Day < 30)
                    {
                        endDate = new DateTime(endDate.Month < 12 ? endDate.Year : endDate.Year + 1, endDate.Month < 12 ? endDate.Month + 1 : 1, 1);
                    }
                    else
                        endDate = new DateTime(endDate.Year, endDate.Month, 30);
                }
                else
                    endDate = new DateTime(endDate.Year, endDate.Month, 30);
            }

            // Each date becomes year*360 + month*30 + day and the difference is taken. Example:
            // Jan 30 to Feb 1 of one year gives 61 - 60 = 31... rather 1*30+... : (30+30) to
            // (60+1) is 1 day... namely 2 days.
            return new CalculationValue(endDate.Year * 360 + endDate.Month * 30 + endDate.Day -
                (startDate.Year * 360 + startDate.Month * 30 + startDate.Day));
        }
        #endregion //Evaluate

        #region Name

        /// <summary>
        /// Returns the name of the function.
        /// </summary>
        /// <remarks>
        /// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
        /// </remarks>
        public override string Name
        {
            get { return "days360"; }
        }
        #endregion Name

        #region MinArgs

        /// <summary>
        /// Returns the minimum number of arguments that the function requires.
        /// </summary>
        /// <remarks>
        /// <para	class="body">This property returns the minimum number of arguments that the function requires.</para>
        /// </remarks>
        public override int MinArgs
        {
            get { return 2; }
        }
        #endregion MinArgs

        #region MaxArgs

        /// <summary>
        /// Returns the maximum number of arguments that the function requires.
        /// </summary>
        /// <remarks>
        /// <para	class="body">This property returns the maximum number of arguments that the function requires.</para>
        /// </remarks>
        public override int MaxArgs
        {
            get { return 3; }
        }
        #endregion MaxArgs

        #endregion //UltraCalcFunctionDays360
    }
}
