/*
 * Parses a whitespace-tokenized utilities file: a header describing attributes, their codings,
 * pairwise interactions and parameter labels, then one record per respondent holding a fit value
 * and a utility vector. The constructor opens the token reader and every later call consumes
 * tokens from it in sequence, so ReadHeader must run before any ReadNextRespondent. ReadHeader
 * also stores the none-option flag, which each respondent record is checked against.
 * ReadNextRespondent is called repeatedly until it returns false; Close or Dispose releases the
 * reader.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Files.Readers.TokenFileReader;

namespace BRASATEC.Files.Readers.Conjoint.LegacyHbu
{
    public class LegacyUtilityFileReader : IDisposable
    {
        private readonly TokenFileReader.TokenFileReader _dataFile;
        /// <summary>
        /// Set only by ReadHeader; while it stays false, ReadNextRespondent accepts any none-option
        /// value.
        /// </summary>
        private bool _noneOption;

        public LegacyUtilityFileReader(string fileName)
        {
            _dataFile = TokenFileReader.TokenFileReader.Open(fileName);
        }

        public int Line
        {
            get { return _dataFile.Line; }
        }

        /// <summary>
        /// Reads an attributeCount-by-attributeCount effect matrix row by row. Diagonal entries
        /// give each attribute's coding, and a 1 above the diagonal marks an interaction. The
        /// parameter count is then recomputed from levels, codings, interactions and the none
        /// option, and must equal the declared count before labels are read.
        /// </summary>
        public void ReadHeader(out int attributeCount, out int[] levelCounts, out AttributeCodingMethod[] attributeCodings, out int[][] interactions, out string[] parameterLabels, out bool noneOption)
        {
            attributeCount = _dataFile.GetPositiveInteger("number of attributes");
            // A -1 from the reader is treated as an empty file.
            if (attributeCount == -1)
            {
                throw new Exception("The utilities file contains no data.");
            }

            // Any positive value enables the none option.
            noneOption = _dataFile.GetPositiveInteger("none option") > 0;
            _noneOption = noneOption;

            int totalParameters = _dataFile.GetPositiveInteger("number of parameters");

            // Both group counts are consumed to keep token position but are not used.
            _dataFile.GetPositiveInteger("minimum number of groups");
            _dataFile.GetPositiveInteger("maximum number of groups");

            levelCounts = new int[attributeCount];
            for (int attributeIndex = 0; attributeIndex < attributeCount; ++attributeIndex)
            {
                levelCounts[attributeIndex] = _dataFile.GetPositiveInteger("number of levels");
            }

            attributeCodings = new AttributeCodingMethod[attributeCount];
            var interactionList = new List<int[]>();
            for (int effectAttributeIndex = 0; effectAttributeIndex < attributeCount; ++effectAttributeIndex)
            {
                for (int blocksAttributeIndex = 0; blocksAttributeIndex < attributeCount; ++blocksAttributeIndex)
                {
                    int effect = _dataFile.GetInteger("effect", int.MaxValue);
                    // Only -1, 0 and 1 are accepted, so any other value, including int.MaxValue,
                    // throws.
                    if ((effect < -1) || (effect > 1))
                    {
                        throw new Exception("The effect section of the header is invalid.");
                    }

                    if (effectAttributeIndex == blocksAttributeIndex)
                    {
                        switch (effect)
                        {
                            case 1:
                                attributeCodings[effectAttributeIndex] = AttributeCodingMethod.Effect;
                                break;
                            case -1:
                                attributeCodings[effectAttributeIndex] = AttributeCodingMethod.MonotonicLinear;
                                break;
                            case 0:
                                attributeCodings[effectAttributeIndex] = AttributeCodingMethod.Dummy;
                                break;
                            default:
                                throw new Exception("The effect section of the header is invalid.");
                        }
                    }

                    else if ((effectAttributeIndex < blocksAttributeIndex) && (effect == 1))
                    {
                        // Only the upper triangle creates pairs, so each pair is stored once as
                        // [lower index, higher index]. Entries of -1 or 0 off the diagonal, and
                        // any entry below it, are read but ignored.
                        interactionList.Add(new[] { effectAttributeIndex, blocksAttributeIndex });
                    }
                }
            }
            interactions = interactionList.ToArray();

            // Effect adds one parameter per level, MonotonicLinear adds one, and Dummy adds none.
            // Example: two Effect attributes with 3 and 4 levels, interacting, plus a none option,
            // give 3 + 4 + 3*4 + 1 = 20.
            int computedParameters = 0;

            for (int attributeIndex = 0; attributeIndex < attributeCount; ++attributeIndex)
            {
                switch (attributeCodings[attributeIndex])
                {
                    case AttributeCodingMethod.Effect:
                        computedParameters += levelCounts[attributeIndex];
                        break;
                    case AttributeCodingMethod.MonotonicLinear:
                        computedParameters += 1;
                        break;
                }
            }

            // An interaction adds the product of both sides' model levels, so any pair that
            // includes a Dummy attribute contributes zero.
            for (int attributeIndex = 0; attributeIndex < interactions.RowCount(); ++attributeIndex)
            {
                int effectAttributeIndex = interactions[attributeIndex][0];
                int effectModelLevels = 0;
                switch (attributeCodings[effectAttributeIndex])
                {
                    case AttributeCodingMethod.Effect:
                        effectModelLevels = levelCounts[effectAttributeIndex];
                        break;
                    case AttributeCodingMethod.MonotonicLinear:
                        effectModelLevels = 1;
                        break;
                }

                int blocksAttributeIndex = interactions[attributeIndex][1];
                int blocksModelLevels = 0;
                switch (attributeCodings[blocksAttributeIndex])
                {
                    case AttributeCodingMethod.Effect:
                        blocksModelLevels = levelCounts[blocksAttributeIndex];
                        break;
                    case AttributeCodingMethod.MonotonicLinear:
                        blocksModelLevels = 1;
                        break;
                }

                computedParameters += effectModelLevels*blocksModelLevels;
            }

            if (noneOption)
            {
                ++computedParameters;
            }

            if (computedParameters != totalParameters)
            {
                throw new Exception("The number of parameters specified on the first line does not match the attribute information.");
            }

            // Each Effect level and each MonotonicLinear attribute has its own line. The label is
            // everything from the third whitespace-separated field on, and the split limit of 3
            // keeps spaces inside the label. Any failure, such as a line with fewer than three
            // fields, is replaced by one generic message.
            try
            {
                var labels = new List<string>();
                int labelCount = 0;

                for (int attributeIndex = 0; attributeIndex < attributeCount; ++attributeIndex)
                {
                    switch (attributeCodings[attributeIndex])
                    {
                        case AttributeCodingMethod.Effect:
                        {
                            for (int levelIndex = 0; levelIndex < levelCounts[attributeIndex]; ++levelIndex)
                            {
                                labels.Add(_dataFile.GetNextLine().Split(new[] {' ', '\t'}, 3, StringSplitOptions.RemoveEmptyEntries)[2]);
                                ++labelCount;
                            }
                        }
                            break;
                        case AttributeCodingMethod.MonotonicLinear:
                            labels.Add(_dataFile.GetNextLine().Split(new[] {' ', '\t'}, 3, StringSplitOptions.RemoveEmptyEntries)[2]);
                            ++labelCount;
                            break;
                    }
                }

                // Interaction and none-option parameters take whole lines as labels. In the
                // 20-parameter example, 7 attribute labels are read here, then 13 full lines.
                for (; labelCount < totalParameters; ++labelCount)
                {
                    labels.Add(_dataFile.GetNextLine());
                }

                if (_noneOption)
                {
                    // The none option's label is the last line read, and it is dropped here, so
                    // the example returns 19 labels.
                    labels.RemoveAt(labels.Count - 1);
                }

                parameterLabels = labels.ToArray();
            }
            catch
            {
                throw new Exception("An error occurred reading the level labels.  Please check the file.");
            }


        }

        /// <summary>
        /// Reads one record in this order: id, fit, merged-variable count, parameter count, none
        /// flag, merged tokens, utilities. Returns false when the id is -1, leaving fit at 0 and
        /// utilities null.
        /// </summary>
        public bool ReadNextRespondent(out int respId, out double fit, out double[] utilities)
        {
            fit = 0;
            utilities = null;


            respId = _dataFile.GetPositiveInteger("respondent number");
            if (respId == -1)
            {
                return false;
            }

            // The fit is stored in thousandths, so 875 becomes 0.875. A value of -1 is passed
            // through unchanged, and anything outside -1..1000 throws.
            int f = _dataFile.GetInteger("fit statistic", int.MaxValue);
            if (f == -1)
            {
                fit = -1;
            }
            else if ((f >= 0) && (f <= 1000))
            {
                fit = f/1000.0;
            }
            else
            {
                throw new Exception(string.Format("The fit statistic ({0}) on line {1}, position {2} is not valid.", f, _dataFile.Line, _dataFile.Token));
            }

            int mergedVariables = _dataFile.GetPositiveInteger("number of merged variables");
            // This per-record count decides how many utilities are read; it is not compared with
            // the header's count.
            int totalParameters = _dataFile.GetPositiveInteger("number of parameters");
            int noneOption = _dataFile.GetInteger("none option", int.MaxValue);
            // A value of int.MaxValue is reported as end of file.
            if (noneOption == int.MaxValue)
            {
                throw new Exception(string.Format("Unexpected end of file found on line {0}.", _dataFile.Line));
            }
            // When the header declared a none option, each record's flag must be -1.
            if (_noneOption && (noneOption != -1))
            {
                throw new Exception(string.Format("The none option ({0}) on line {1}, position {2} is not valid.", noneOption, _dataFile.Line, _dataFile.Token));
            }

            if (mergedVariables > 0)
            {
                // The merged-variable values are skipped without being parsed.
                for (int i = 0; i < mergedVariables; ++i)
                {
                    _dataFile.GetNextToken();
                }
            }

            var utilityList = new List<double>();
            for (int utilityIndex = 0; utilityIndex < totalParameters; ++utilityIndex)
            {
                string utility = _dataFile.GetNextToken();
                // Uses the invariant culture, so the decimal separator is always '.', whatever the
                // machine's locale.
                if (!utility.IsNumber(CultureInfo.InvariantCulture))
                {
                    throw new Exception(string.Format("The utility {0} on line {1}, position {2} is not valid.", utility, _dataFile.Line, _dataFile.Token));
                }
                utilityList.Add(Convert.ToDouble(utility, CultureInfo.InvariantCulture));
            }

            utilities = utilityList.ToArray();
            return true;
        }

        public void Close()
        {
            // The null-conditional operator lets Close run even when the reader is null.
            _dataFile?.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
