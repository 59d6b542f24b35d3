/*
 * Turns a DateTime into calendar-period labels for time hierarchies: half-year (semester), quarter
 * and month. The label texts are read once from the SR resource lookup when the class is
 * initialized. The Short methods return a bare label. The format overloads pass year, semester,
 * quarter and month as {0}, {1}, {2} and {3} to String.Format. Overloads without label arrays fill
 * them from the resource strings; callers who pass their own arrays must supply at least 2
 * semesters, 4 quarters and 12 months, or indexing throws.
 */
using System;
using System.Text;

namespace Synetors.Olap.FlatData
{
    public static class DataTimeTypeExtensions 
    {
        /// <summary>
        /// Looked up once at type initialization and reused by every call.
        /// </summary>
        private static string H1 = SR.GetString("Semester1");
        private static string H2 = SR.GetString("Semester2");
        private static string Q1 = SR.GetString("Quarter1");
        private static string Q2 = SR.GetString("Quarter2");
        private static string Q3 = SR.GetString("Quarter3");
        private static string Q4 = SR.GetString("Quarter4");
        private static string January = SR.GetString("January");
        private static string February = SR.GetString("February");
        private static string March = SR.GetString("March");
        private static string April = SR.GetString("April");
        private static string May = SR.GetString("May");
        private static string June = SR.GetString("June");
        private static string July = SR.GetString("July");
        private static string August = SR.GetString("August");
        private static string September = SR.GetString("September");
        private static string October = SR.GetString("October");
        private static string November = SR.GetString("November");
        private static string December = SR.GetString("December");

        /// <summary>
        /// Months 1–6 map to the first semester and months 7–12 to the second.
        /// </summary>
        public static string SemesterShort(this DateTime dateTime)
        {
            if (dateTime.Month >= 7)
            {
                return H2;
            }
            return H1;
        }
        /// <summary>
        /// For 15 March 2020 the format "[{0}].[{1}]" gives "[2020].[" + first-semester label +
        /// "]".
        /// </summary>
        public static string SemesterWithYear(this DateTime dateTime)
        {
            return Semester(dateTime, "[{0}].[{1}]");
        }
        public static string Semester(this DateTime dateTime, string semesterFormat)
        {
            return Semester(dateTime, semesterFormat, new string[] { H1, H2 });
        }
        /// <summary>
        /// semesters[0] is used for January–June and semesters[1] for July–December.
        /// </summary>
        public static string Semester(this DateTime dateTime, string semesterFormat, string[] semesters)
        {
            if (dateTime.Month >= 7)
            {
                return String.Format(semesterFormat, dateTime.Year, semesters[1]);
            }
            return String.Format(semesterFormat, dateTime.Year, semesters[0]);;
            
        }
        /// <summary>
        /// Quarters split at months 4, 7 and 10: January–March is Q1, April–June Q2, July–September
        /// Q3 and October–December Q4.
        /// </summary>
        public static string QuarterShort(this DateTime dateTime)
        {
            if (dateTime.Month < 4)
            {
                return Q1;
            }
            if (dateTime.Month < 7)
            {
                return Q2;
            }
            if (dateTime.Month < 10)
            {
                return Q3;
            }
            return Q4;
        }
        /// <summary>
        /// Uses the default semester and quarter labels; quarterFormat can refer to {0} year, {1}
        /// semester and {2} quarter.
        /// </summary>
        public static string Quarter(this DateTime dateTime, string quarterFormat)
        {
            return Quarter(dateTime, quarterFormat, new string[] { H1, H2 }, new string[] { Q1, Q2, Q3, Q4 });
        }
        /// <summary>
        /// The semester passed with each quarter follows the same split, so quarters 1–2 go with
        /// semesters[0] and quarters 3–4 with semesters[1]. For August 2021, "[{0}].[{2}]" gives
        /// "[2021].[" + quarters[2] + "]".
        /// </summary>
        public static string Quarter(this DateTime dateTime, string quarterFormat, string[] semesters, string[] quarters)
        {
            if (dateTime.Month < 4)
            {
                return String.Format(quarterFormat, dateTime.Year, semesters[0], quarters[0]);
            }
            if (dateTime.Month < 7)
            {
                return String.Format(quarterFormat, dateTime.Year, semesters[0], quarters[1]);
            }
            if (dateTime.Month < 10)
            {
                return String.Format(quarterFormat, dateTime.Year, semesters[1], quarters[2]);
            }
            return String.Format(quarterFormat, dateTime.Year, semesters[1], quarters[3]);
        }
        /// <summary>
        /// Maps month 1–12 to its resource label.
        /// </summary>
        public static string MonthShort(this DateTime dateTime)
        {
            switch (dateTime.Month)
            {
                case 1:
                    return January;
                case 2:
                    return February;
                case 3:
                    return March;
                case 4:
                    return April;
                case 5:
                    return May;
                case 6:
                    return June;
                case 7:
                    return July;
                case 8:
                    return August;
                case 9:
                    return September;
                case 10:
                    return October;
                case 11:
                    return November;
                case 12:
                    return December;
            }
            return string.Empty;
        }
        /// <summary>
        /// months is indexed by Month - 1, so months[0] is January. For 5 May 2022 the format
        /// receives 2022, semesters[0], quarters[1] and months[4].
        /// </summary>
        public static string Month(this DateTime dateTime, string monthFormat, string[] semesters, string[] quarters, string[] months)
        {
            switch (dateTime.Month)
            {
                case 1:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[0], months[0]);
                case 2:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[0], months[1]);
                case 3:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[0], months[2]);
                case 4:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[1], months[3]);
                case 5:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[1], months[4]);
                case 6:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[1], months[5]);
                case 7:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[2], months[6]);
                case 8:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[2], months[7]);
                case 9:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[2], months[8]);
                case 10:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[3], months[9]);
                case 11:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[3], months[10]);
                case 12:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[3], months[11]);
            }
            return string.Empty;
        }
        /// <summary>
        /// Supplies all three default label arrays in calendar order.
        /// </summary>
        public static string Month(this DateTime dateTime, string monthFormat)
        {
            return Month(dateTime, monthFormat, new string[] { H1, H2 }, new string[] { Q1, Q2, Q3, Q4 },
                new string[] {January,February,March,April,May,June,July,August,September,October,November,December});
        }
    }
}
