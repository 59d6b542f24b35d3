/*
 * Turns a pattern string into a Regex and tests target strings against it. ResolvePattern accepts
 * three wrapped forms, /…/, Regex(…) and RegExp(…), and strips their wrappers. Text containing *,
 * # or ? is treated as a wildcard pattern. Any other text resolves to null, which IsPattern
 * reports as false.
 */
namespace Synetors.Controls.Charts.DataAdapters
{
	using System;
	using System.Linq;
	using System.Text.RegularExpressions;


	internal class Matcher
	{
		#region Properties

		protected Regex _exp;

		#endregion


		#region Method Overrides

		public Matcher(string pattern)
		{
			var resolvedPattern = ResolvePattern( pattern );
			_exp            = new Regex(resolvedPattern);
		}

		#endregion

		#region Methods

		public bool Match(string target)
		{
			return _exp.IsMatch(target);
		}


		public static Boolean IsPattern(string pattern)
		{
			return ResolvePattern(pattern) != null;
		}


		public static string ResolvePattern(string pattern)
		{
			if (pattern == null)
			{
				return null;
			}

			if (pattern.StartsWith("/") && pattern.EndsWith("/"))
			{
				return pattern.Substring(1, pattern.Length - 2);
			}

			if (pattern.StartsWith("Regex(") && pattern.EndsWith(")"))
			{
				return pattern.Substring(6, pattern.Length - 7);
			}

			if (pattern.StartsWith("RegExp(") && pattern.EndsWith(")"))
			{
				return pattern.Substring(7, pattern.Length - 8);
			}

			if (pattern.Contains("*") || pattern.Contains("#") || pattern.Contains("?"))
			{
				// Dots are escaped before "*" becomes ".*" so the inserted dot stays a wildcard;
				// e.g. "Items[#].Value" becomes "^Items\[\d+\]\.Value$", anchored to match the
				// whole target.
				pattern	= pattern.Replace(".", "\\.");
				pattern	= pattern.Replace("*", ".*");
				pattern = pattern.Replace("#", "\\d+");
				pattern = pattern.Replace("?", ".+");
				pattern = pattern.Replace("[", "\\[");
				pattern = pattern.Replace("]", "\\]");
				return "^" + pattern + "$";
			}
			return null;
		}

		#endregion

	}
}
