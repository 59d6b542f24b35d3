using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Day-count helpers used to compute year fractions between two dates.
	/// </summary>
	internal static class CalcDateUtilities
	{
		#region Private Members

		#region CalculateAnnualBasis

		/// <summary>
		/// Returns the days-per-year divisor. Only the Actual basis depends on the dates; unknown
		/// basis values fall back to 360.
		/// </summary>
		private static double CalculateAnnualBasis(DateTime start, DateTime end, DayCountBasis basis)
		{
			switch( basis )
			{
				case DayCountBasis.NASD360:
				case DayCountBasis.Actual360:
				case DayCountBasis.European360:
				default:
					return 360;

				case DayCountBasis.Actual365:
					return 365;

				case DayCountBasis.Actual:
					break;
			}

			int startDay = start.Day;
			int startMonth = start.Month;
			int startYear = start.Year;
			int endDay = end.Day;
			int endMonth = end.Month;
			int endYear = end.Year;

			// if the dates are the same year
			if ( startYear == endYear )
				return IsLeapYear( startYear ) ?  366 : 365;

            // if the end year is one more than the start year
            if ( endYear - 1 == startYear )
            {
                // A span of one year or less that crosses a year boundary uses 366 only when it
                // covers a 29 February. Otherwise 365 is returned.
                if (startMonth > endMonth ||
                    (startMonth == endMonth && startDay >= endDay))
                {
                    if (IsLeapYear(startYear))
                        return startMonth < 2 || (startMonth == 2 && startDay <= 29) ? 366 : 365;

                    if (IsLeapYear(endYear))
                        return endMonth > 2 || (endMonth == 2 && endDay == 29) ? 366 : 365;

                    return 365;
                }
            }

			// A span longer than a year averages the year lengths over every calendar year it
			// touches. For example, 2019 through 2022 gives (365 + 366 + 365 + 365) / 4 = 365.25.
			double divisor = 0;
			for ( int year = startYear; year <= endYear; year++ )
				divisor += IsLeapYear( year ) ? 366 : 365;

			return divisor / ( endYear - startYear + 1 );
		}

		#endregion //CalculateAnnualBasis

		#region CalculateDays360

		/// <summary>
		/// 30/360 difference with every month counted as 30 days. For 30 January to 30 March of the
		/// same year: 2 × 30 + 0 = 60.
		/// </summary>
		private static int CalculateDays360( int startYear, 
											 int endYear, 
											 int startMonth, 
											 int endMonth, 
											 int startDay, 
											 int endDay )
		{
            return ( endYear - startYear ) * 360 +
				   ( endMonth - startMonth ) * 30 +
				   ( endDay - startDay );
		}

		#endregion //CalculateDays360

		#region DateDiff

		private static int DateDiff( DateTime start, DateTime end, DayCountBasis basis )
		{
			// Times of day are dropped, so only whole days count.
			start = start.Date;
			end = end.Date;

			switch( basis )
			{
				case DayCountBasis.NASD360:
					return DateDiffNasd( start, end );

				case DayCountBasis.European360:
					return DateDiffEuro( start, end );

				default:
					// cast to an int which will truncate any fraction
					return (int)MathUtilities.MidpointRoundingAwayFromZero( ( end.Date - start.Date ).TotalDays );
			}
		}

		#endregion //DateDiff

		#region DateDiffEuro

		/// <summary>
		/// European rule: the 31st becomes the 30th on both ends, regardless of the other date.
		/// </summary>
		private static int DateDiffEuro( DateTime start, DateTime end )
		{
			int startDay = start.Day;
			int startMonth = start.Month;
			int startYear = start.Year;

			int endDay = end.Day;
			int endMonth = end.Month;
			int endYear = end.Year;

			// if the start date is the 31st, adjust to the 30th (*not* the last day in the month)
			if ( startDay == 31 )
			{
				startDay = 30;
			}

			// if the end date is the 31st adjust to the 30th (*not* the last day in the month)
			if ( endDay == 31 )
			{
				endDay = 30;
			}

            return CalculateDays360(startYear, endYear, startMonth, endMonth, startDay, endDay);
		}

		#endregion //DateDiffEuro

		#region DateDiffNasd

		/// <summary>
		/// US (NASD) rule. The order of steps matters, because the end-day check reads the start
		/// day before the start day is adjusted.
		/// </summary>
		private static int DateDiffNasd( DateTime start, DateTime end )
		{
			int startDay = start.Day;
			int startMonth = start.Month;
			int startYear = start.Year;

			int endDay = end.Day;
			int endMonth = end.Month;
			int endYear = end.Year;

			// if both the end date and the start date are the last day
            // of February, use the 30th as the end day
            if (endMonth == 2 && IsEndOfMonth(endDay, endMonth, endYear) 
				&& startMonth == 2 && IsEndOfMonth(startDay, startMonth, startYear) )
			{
				endDay = 30;
			}

			// if the end day is 31 and the start day is on or after the 30th, 
			// adjust the end date to the 30th
			if ( endDay == 31 && startDay >= 30 )
			{
				endDay = 30;
			}

			// if the start day is the 31st, adjust it to the 30th
			if ( startDay == 31 )
			{
                startDay = 30;
			}

			// if the start day is the last day of February, adjust to the 30th
			if ( startMonth == 2 && IsEndOfMonth(startDay, startMonth, startYear) )
			{
				startDay = 30;
			}

            return CalculateDays360(startYear, endYear, startMonth, endMonth, startDay, endDay);
		}

		#endregion //DateDiffNasd

        private static bool IsEndOfMonth(int day, int month, int year)
        {
            switch (month)
            {
                case 2:
                    return IsLeapYear(year) ? day == 29 : day == 28;

                case 4:
                case 6:
                case 9:
                case 11:
                    return day == 30;

                default:
                    return day == 31;
            }
        }

        /// <summary>
        /// Gregorian rule: 1900 is not a leap year, but 2000 is.
        /// </summary>
        private static bool IsLeapYear(int year)
        {
            return year % 4 == 0 && (year % 100 != 0 || year % 400 == 0);
        }

		#endregion //Private Members
        

		#region Public Methods

		#region YearFrac

		/// <summary>
		/// Dates are put in order first, so the result is never negative.
		/// </summary>
		internal static double YearFrac( DateTime start, DateTime end, DayCountBasis basis )
		{
			if ( start > end )
			{
				DateTime temp = end;
				end = start;
				start = temp;
			}
            
            return DateDiff(start, end, basis) / CalculateAnnualBasis(start, end, basis);
		}
        
        #endregion //YearFrac

        #endregion //Public Methods
	}
}
