/*
 * Parses a file whose non-empty lines each hold three integer tokens into Constraint objects,
 * exposed through the Constraints array of a reader that only Read can build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRASATEC;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// Reads a legacy constraints file and converts each line (<see cref="LevelConstraint"/>) into equivalent constraint (<see cref="Constraint"/>).
	/// </summary>
	public class LegacyConstraintFileReader
	{
		public Constraint[] Constraints { get; private set; }

		private LegacyConstraintFileReader()
		{

		}

		public static LegacyConstraintFileReader Read(string strFile)
		{
			if(!File.Exists(strFile))
			{
				throw new FileNotFoundException(string.Format("The file '{0}' could not be located.", strFile));
			}

			var items = new List<Constraint>();

			foreach(var strLine in File.ReadAllLines(strFile))
			{
				// Only null or empty lines are skipped here; a whitespace-only line still goes
				// through tokenizing and the count check.
				if(!string.IsNullOrEmpty(strLine))
				{
					var strTokens = strLine.Tokenize();
					if(strTokens.Length != 3)
					{
						throw new Exception("A constraints file must have 3 numbers on each line.");
					}
					if(!Array.TrueForAll(strTokens, (strToken) => strToken.IsInteger()))
					{
						throw new Exception("A constraints file must have 3 integers on each line.");
					}
					int[] values = strTokens.Select(s => Convert.ToInt32(s)).ToArray();
					// A zero third value also adds a LinearZeroConstraint first, GreaterThan when
					// the second value is positive, else LessThan; e.g. 2, -1, 0 gives
					// LinearZero(2, LessThan) then Level(2, -1, 0).
					if(values[2] == 0)
					{
						items.Add(new LinearZeroConstraint(values[0], values[1] > 0 ? ConstraintComparator.GreaterThan : ConstraintComparator.LessThan));
					}
					items.Add(new LevelConstraint(values[0], values[1], values[2]));
				}
			}
			return new LegacyConstraintFileReader { Constraints = items.ToArray() };
		}
	}
}
