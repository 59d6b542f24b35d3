/*
 * Exposes Randomized First Choice share simulation as Excel worksheet functions. RFCDynamicArrays
 * does the work: it reads one respondent's utility row and compares the other inputs with copies
 * kept in static fields. It rebuilds the single shared simulation object only when something
 * changed, then turns the utilities into shares. RFC and RFC.DEBUG wrap it to return a
 * comma-joined string or just the error text, and GetShare picks one value out of that string.
 * FromCells and SettingsFromCells parse worksheet ranges with fixed row and column layouts into
 * the attribute model and RFC settings.
 */
using ExcelDna.Integration;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core;
using BRASATEC.Extensions.Core;
using System;
using System.Globalization;
using System.Linq;

namespace BRASATEC.Desktop.Client.Simulator.ExcelRFCPlugin
{
    public static class FunctionDefinitions
    {
        /// <summary>
        /// Guards only the AdjustShares call on the shared simulation object; the cache checks and
        /// any rebuild run before the lock is taken.
        /// </summary>
        private static readonly object _shareLock = new object();

        private static ISimulationMethod _rfc = null;
        /// <summary>
        /// Copies of the inputs the current _rfc was built from, compared on each call to decide
        /// whether to rebuild; while _rfc is null the first call builds it regardless. The exponent
        /// starts at 1, the same default used when no exponent is passed.
        /// </summary>
        private static bool[] _currentMask = null;
        private static object[,] _currentAttributeModel = null;
        private static double[,] _currentCodedOptions = null;
        private static int _currentRespondentCount = -1;
        private static bool _currentHasNoneUtility = false;
        private static double _currentExponent = 1;
        private static RandomizedFirstChoiceSettings _currentRfcSettings = null;

        /// <summary>
        /// Returns a double array holding one share per option column, or the exception message as
        /// a string if any step fails, so the cell shows text instead of values.
        /// </summary>
        [ExcelFunction(Name = "RFC.DYNAMIC", Description = "Runs Randomized First Choice")]
        public static object RFCDynamicArrays([ExcelArgument("The respondent id")] string id,
                                              [ExcelArgument("The utility sums for each option/product")] double[,] utilitySums,
                                              [ExcelArgument("The level values for each attribute (columns) and each option/product (rows)")] object[,] optionLevelValues,
                                              [ExcelArgument("The dummy-coded values for each parameter (columns) and each option/product (rows)")] double[,] codedOptions,
                                              [ExcelArgument("Values whether each option/product is to be included (0 = not include, 1 = include)")] double[,] includeOption,
                                              [ExcelArgument("The attribute model")] object[,] attributeModel,
                                              [ExcelArgument("Whether the none parameter in the utilities exists")] bool hasNoneUtility,
                                              [ExcelArgument("The total respondent count")] int respondentCount,
                                              [ExcelArgument("Exponent value (not present in earlier versions)")] object exponentValue,
                                              [ExcelArgument("RFC Settings (not present in earlier versions)")] object rfcSettings)
        {
            try
            {
                // One call handles one respondent, so a multi-row utility range is rejected and
                // reported as text.
                if (utilitySums.RowCount() != 1)
                {
                    throw new Exception("The utility sums must be a single row.");
                }

                bool createOptions = _rfc == null;

                // Only row 0 of the include range is read.
                bool[] include = new bool[includeOption.ColumnCount()];
                for (int i = 0; i < include.Length; i++)
                {
                    // Any non-zero value counts as included, so 0.5 or -1 include an option just
                    // as 1 does.
                    include[i] = includeOption[0, i] != 0;
                }

                // Copies are kept because a changed mask, count, none flag, model, coded matrix,
                // exponent or setting forces a rebuild; any change sets createOptions.
                if (_currentMask == null || !include.CompareTo(_currentMask))
                {
                    _currentMask = include.Copy();
                    createOptions = true;
                }

                if (respondentCount != _currentRespondentCount)
                {
                    _currentRespondentCount = respondentCount;
                    createOptions = true;
                }

                if (hasNoneUtility != _currentHasNoneUtility)
                {
                    _currentHasNoneUtility = hasNoneUtility;
                    createOptions = true;
                }

                if (_currentAttributeModel == null || !attributeModel.CompareTo(_currentAttributeModel))
                {
                    _currentAttributeModel = attributeModel.Copy();
                    createOptions = true;
                }

                if (_currentCodedOptions == null || !codedOptions.CompareTo(_currentCodedOptions))
                {
                    _currentCodedOptions = codedOptions.Copy();
                    createOptions = true;
                }

                double exponent = 1.0;
                if (exponentValue is not System.Reflection.Missing && exponentValue is not ExcelMissing && exponentValue is not ExcelEmpty)
                {
                    exponent = Convert.ToDouble(exponentValue);
                }

                if (exponent != _currentExponent)
                {
                    _currentExponent = exponent;
                    createOptions = true;
                }

                // RFC settings are given as a column of cells
                if (rfcSettings is not System.Reflection.Missing && rfcSettings is not ExcelMissing && rfcSettings is not ExcelEmpty)
                {
                    RandomizedFirstChoiceSettings newSettings = SettingsFromCells((object[,])rfcSettings);

                    // Settings equal to the cached ones field by field leave createOptions
                    // unchanged, so recalculating with the same range does not rebuild.
                    if (ShouldUpdateSettings(newSettings))
                    {
                        _currentRfcSettings = newSettings;
                        createOptions = true;
                    }
                }

                if (createOptions)
                {
                    // The none option is taken to be the last include flag: with three products
                    // plus none, include {1,1,1,0} turns the none option off even when the
                    // utilities carry a none parameter.
                    bool hasNone = hasNoneUtility && include.Last();
                    var attributes = FromCells(attributeModel);
                    var settings = new ConjointScenarioSettings();

                    // _currentRfcSettings is kept across calls that omit the settings argument, so
                    // once any settings range has been parsed, legacy mode is not used again while
                    // the add-in stays loaded.
                    if (_currentRfcSettings is not null)
                    {
                        settings.RFCSettings = _currentRfcSettings;
                    }
                    else
                    {
                        // Legacy mode: all non-price attributes use correlated error
                        var autoContinuous = new System.Collections.Generic.List<int>();
                        // Legacy example: attributes brand, size and price, where only price is
                        // flagged as price, give correlated-error indices {0, 1}.
                        for (int i = 0; i < attributes.Count; i++)
                        {
                            if (!attributes[i].IsPrice)
                            {
                                autoContinuous.Add(i);
                            }
                        }
                        settings.RFCSettings.AttributesUsingCorrelatedError = autoContinuous.ToArray();
                    }

                    // Exercise gets the raw none flag, while the factory also gets hasNone, which
                    // additionally requires the last option to be included.
                    _rfc = SimulationMethodFactory.Create(SimulationMethod.RFC, new Exercise(hasNoneUtility), attributes, hasNone, settings);

                    double[][] options = optionLevelValues.AllocateMatrix<double>(optionLevelValues.RowCount(), optionLevelValues.ColumnCount());
                    for (int i = 0; i < options.RowCount(); i++)
                    {
                        for (int j = 0; j < options.ColumnCount(); j++)
                        {
                            // Cells that are not numbers, such as text or blanks, become
                            // double.Epsilon instead of 0.
                            options[i][j] = optionLevelValues[i, j] is double val ? val : double.Epsilon;
                        }
                    }

                    // Option rows are masked with include trimmed to the option row count, since
                    // include can have more entries, such as the none column, than there are
                    // option rows; the coded options are masked with the full include.
                    _rfc.Initialize(options.Mask(include.Truncate(options.RowCount())),
                                    codedOptions.ToJaggedMatrix().Mask(include),
                                    respondentCount,
                                    exponent,
                                    false);
                }

                double[] utilities = new double[utilitySums.ColumnCount()];
                for (int i = 0; i < utilities.Length; i++)
                {
                    utilities[i] = utilitySums[0, i];
                }

                // Excluded options are removed before adjustment, and Unmask below maps the result
                // back onto the include positions so the output matches the input width.
                utilities = utilities.Mask(include);

                lock (_shareLock)
                {
                    // AdjustShares rewrites utilities in place through ref with the result for
                    // respondent id.
                    _rfc.AdjustShares(id, 1.0, ref utilities, System.Threading.CancellationToken.None);
                }

                return utilities.Unmask(include);
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging is deduplicated by message text, and a failure while logging is
                    // swallowed so the message still reaches the cell.
                    ErrorLogging.Instance.LogError(ex.Message);
                }
                catch
                {
                }

                return ex.Message;
            }
        }

        /// <summary>
        /// Joins a share array into one invariant-culture string such as "0.25,0.5,0.25", so a
        /// single cell can hold every option's share; error strings pass through unchanged.
        /// </summary>
        [ExcelFunction(Name = "RFC", Description = "Runs Randomized First Choice")]
        public static object RFC([ExcelArgument("The respondent id")] string id,
                                 [ExcelArgument("The utility sums for each option/product")] double[,] utilitySums,
                                 [ExcelArgument("The level values for each attribute (columns) and each option/product (rows)")] object[,] optionLevelValues,
                                 [ExcelArgument("The dummy-coded values for each parameter (columns) and each option/product (rows)")] double[,] codedOptions,
                                 [ExcelArgument("Values whether each option/product is to be included (0 = not include, 1 = include)")] double[,] includeOption,
                                 [ExcelArgument("The attribute model")] object[,] attributeModel,
                                 [ExcelArgument("Whether the none parameter in the utilities exists")] bool hasNoneUtility,
                                 [ExcelArgument("The total respondent count")] int respondentCount,
                                 [ExcelArgument("Exponent value (not present in earlier versions)")] object exponentValue,
                                 [ExcelArgument("RFC Settings (not present in earlier versions)")] object rfcSettings)
        {
            object shares = RFCDynamicArrays(id, utilitySums, optionLevelValues, codedOptions, includeOption, attributeModel, hasNoneUtility, respondentCount, exponentValue, rfcSettings);
            return shares switch
            {
                double[] vals => string.Join(",", vals.Select(x => x.ToString(CultureInfo.InvariantCulture))),
                _ => shares
            };
        }

        [ExcelFunction(Name = "GetShare", Description = "Gets the specific share from the results of the RFC function. Does not work with RFC.DYNAMIC")]
        public static double GetShare([ExcelArgument("The results of the RFC function")] string shares,
                                      [ExcelArgument("The zero-based index of the option/product")] int optionIndex)
        {
            // For "0.25,0.5,0.25" and index 1 this returns 0.5; an index past the last item
            // throws.
            return Convert.ToDouble(shares.Split(',')[optionIndex], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the error message from RFCDynamicArrays, or a fixed sentence when the result is
        /// not a string, which happens when shares were computed.
        /// </summary>
        [ExcelFunction(Name = "RFC.DEBUG")]
        public static string RfcDebug([ExcelArgument("The respondent id")] string id,
                                                 [ExcelArgument("The utility sums for each option/product")] double[,] utilitySums,
                                                 [ExcelArgument("The level values for each attribute (columns) and each option/product (rows)")] object[,] optionLevelValues,
                                                 [ExcelArgument("The dummy-coded values for each parameter (columns) and each option/product (rows)")] double[,] codedOptions,
                                                 [ExcelArgument("Values whether each option/product is to be included (0 = not include, 1 = include)")] double[,] includeOption,
                                                 [ExcelArgument("The attribute model")] object[,] attributeModel,
                                                 [ExcelArgument("Whether the none parameter in the utilities exists")] bool hasNoneUtility,
                                                 [ExcelArgument("The total respondent count")] int respondentCount,
                                                 [ExcelArgument("Exponent value (not present in earlier versions)")] object exponentValue,
                                                 [ExcelArgument("RFC Settings (not present in earlier versions)")] object rfcSettings)
        {
            object shares = RFCDynamicArrays(id, utilitySums, optionLevelValues, codedOptions, includeOption, attributeModel, hasNoneUtility, respondentCount, exponentValue, rfcSettings);
            return shares as string ?? "The function does not return an error";
        }

        /// <summary>
        /// Reads the attribute model range top to bottom with a running row index. Row 0 column 0
        /// holds the attribute count. Next comes one row per attribute with level count, coding
        /// method, price flag, discrete flag and label in columns 1 to 5. Then one row per level,
        /// in attribute order, with label and value in columns 2 and 3. Last comes a row with the
        /// interaction count in column 0, followed by one row per interaction with two attribute
        /// indices in columns 0 and 1.
        /// </summary>
        private static AttributeModel FromCells(object[,] cells)
        {
            AttributeModel attributes = new AttributeModel();
            // For two attributes with 3 and 2 levels, attribute rows are 1 to 2 and level rows 3
            // to 7; the interaction count sits in row 8 and interactions start at row 9.
            int attributeCount = Convert.ToInt32(cells[0, 0]);
            int[] levelCounts = new int[attributeCount];
            int index = 1;
            for (int i = 0; i < attributeCount; i++)
            {
                levelCounts[i] = Convert.ToInt32(cells[index, 1]);
                var codingMethod = Convert.ToString(cells[index, 2]).FromString<AttributeCodingMethod>();
                bool isPrice = Convert.ToBoolean(cells[index, 3]);
                bool isDiscrete = Convert.ToBoolean(cells[index, 4]);
                string label = Convert.ToString(cells[index, 5]);
                // Price attributes get the Numeric variable type and all others Text; every
                // attribute is created as not ranked.
                attributes.Add(new BRASATEC.Data.Conjoint.Attributes.Abstractions.Attribute(label, AttributeRankOrder.NotRanked, isDiscrete, isPrice ? BRASATEC.Data.Abstractions.VariableType.Numeric : BRASATEC.Data.Abstractions.VariableType.Text));
                attributes.AttributeCodingMethods[i] = codingMethod;
                index++;
            }

            for (int i = 0; i < attributeCount; i++)
            {
                for (int j = 0; j < levelCounts[i]; j++)
                {
                    string levelLabel = Convert.ToString(cells[index, 2]);
                    double levelValue = Convert.ToDouble(cells[index, 3]);
                    attributes[i].Add(new BRASATEC.Data.Conjoint.Attributes.Abstractions.AttributeLevel(levelLabel, levelValue));
                    index++;
                }
            }

            int interactions = Convert.ToInt32(cells[index++, 0]);
            for (int i = 0; i < interactions; i++)
            {
                attributes.Interactions.Add(new BRASATEC.Data.Conjoint.Attributes.Abstractions.AttributeInteraction(Convert.ToInt32(cells[index, 0]), Convert.ToInt32(cells[index, 1])));
                index++;
            }

            return attributes;
        }

        /// <summary>
        /// Reads a single-column range: rows 0 to 5 hold the six scalar settings in the order
        /// below, and each row from 6 down is a flag for one attribute, in attribute order.
        /// </summary>
        private static RandomizedFirstChoiceSettings SettingsFromCells(object[,] cells)
        {
            var newSettings = new RandomizedFirstChoiceSettings
            {
                AutoComputeIterations = Convert.ToBoolean(cells[0, 0]),
                IterationsPerRespondent = Convert.ToInt32(cells[1, 0]),
                AutoCalibrateAttributeError = Convert.ToBoolean(cells[2, 0]),
                AttributeErrorMultiplier = Convert.ToDouble(cells[3, 0]),
                ApplyProductError = Convert.ToBoolean(cells[4, 0]),
                ProductErrorMultiplier = Convert.ToDouble(cells[5, 0])
            };

            // Get correlated attribute indices starting at row 6
            var correlated = new System.Collections.Generic.List<int>();
            int index = 0;
            // The attribute index is the row minus 6, so flags TRUE, FALSE, TRUE in rows 6 to 8
            // give correlated-error attributes {0, 2}; a range of only six rows gives an empty
            // array.
            for (int row = 6; row < cells.RowCount(); row++)
            {
                if (Convert.ToBoolean(cells[row, 0]))
                {
                    correlated.Add(index);
                }
                index++;
            }

            newSettings.AttributesUsingCorrelatedError = correlated.ToArray();
            return newSettings;
        }

        /// <summary>
        /// Returns true when nothing is cached yet or when any scalar field or the
        /// correlated-attribute list differs; the multipliers are compared with exact double
        /// equality.
        /// </summary>
        private static bool ShouldUpdateSettings(RandomizedFirstChoiceSettings newSettings)
        {
            if (_currentRfcSettings is null)
            {
                return true;
            }

            if (_currentRfcSettings.AutoComputeIterations != newSettings.AutoComputeIterations)
            {
                return true;
            }

            if (_currentRfcSettings.IterationsPerRespondent != newSettings.IterationsPerRespondent)
            {
                return true;
            }

            if (_currentRfcSettings.AutoCalibrateAttributeError != newSettings.AutoCalibrateAttributeError)
            {
                return true;
            }

            if (_currentRfcSettings.AttributeErrorMultiplier != newSettings.AttributeErrorMultiplier)
            {
                return true;
            }

            if (_currentRfcSettings.ApplyProductError != newSettings.ApplyProductError)
            {
                return true;
            }

            if (_currentRfcSettings.ProductErrorMultiplier != newSettings.ProductErrorMultiplier)
            {
                return true;
            }

            if (!_currentRfcSettings.AttributesUsingCorrelatedError.CompareTo(newSettings.AttributesUsingCorrelatedError))
            {
                return true;
            }

            return false;
        }
    }
}
