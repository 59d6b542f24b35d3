/*
 * Reads a text file of alternating lines, a label followed by a line of numbers, into two parallel
 * arrays. The constructor does all the parsing, stopping at end of file or at the first empty
 * label line, and throws if a value line is missing or holds a non-numeric token.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using BRASATEC.Extensions.Core;

namespace BRASATEC.Files.Readers.Conjoint.LegacyVal
{
    public class LegacyLevelValuesFileReader
    {
        public string[] AttributeLabels { get; private set; }
        public double[][] LevelValues { get; private set; }

        public LegacyLevelValuesFileReader(String fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException($"The file '{fileName}' could not be located.");
            }

            List<string> attributeLabelList = new List<string>();
            List<double[]> allLevelValuesList = new List<double[]>();

            var lines = File.ReadAllLines(fileName);

            for (int lineNumber = 0; lineNumber < lines.Length; lineNumber += 2)
            {
                // Anything after an empty label line is ignored.
                if (string.IsNullOrEmpty(lines[lineNumber]))
                {
                    break;
                }

                attributeLabelList.Add(lines[lineNumber]);

                if (lineNumber + 1 >= lines.Length || string.IsNullOrEmpty(lines[lineNumber + 1]))
                {
                    throw new Exception($"The level values are missing on line {lineNumber + 2}.");
                }

                string[] levelValuesString = lines[lineNumber + 1].Tokenize();
                // Checked first so a bad token raises an error naming its line.
                if (!Array.TrueForAll(levelValuesString, s => s.IsNumber(CultureInfo.InvariantCulture)))
                {
                    throw new Exception($"The level values on line {lineNumber + 2} cannot be converted to numbers.");
                }

                double[] levelValues = levelValuesString.Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray();
                allLevelValuesList.Add(levelValues);
            }

            // Index i of AttributeLabels matches index i of LevelValues.
            AttributeLabels = attributeLabelList.ToArray();
            LevelValues = allLevelValuesList.ToArray();
        }
    }
}
