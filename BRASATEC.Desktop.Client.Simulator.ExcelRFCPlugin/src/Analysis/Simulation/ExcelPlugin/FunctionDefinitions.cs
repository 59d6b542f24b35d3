/*
 * Exposes two Excel worksheet functions through Excel-DNA. RFC runs a Randomized First Choice
 * simulation on one row of product sums and returns the adjusted shares as one comma-separated
 * string, and GetShare reads single values back out of that string. RFC keeps one simulation
 * method and the inputs it was built from in static fields shared by every call. It rebuilds the
 * method only when one of those remembered inputs changes. FromCells turns a block of worksheet
 * cells into the attribute model used for that rebuild.
 */
using ExcelDna.Integration;
using BRASATEC;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace BRASATEC.Analysis.Simulation.ExcelPlugin
{
    public static class FunctionDefinitions
    {
        /// <summary>
        /// Simulation method reused across calls; it is rebuilt in RFC whenever the inputs
        /// remembered in the fields below differ from the current call.
        /// </summary>
        private static ISimulationMethod rfc = null;
        /// <summary>
        /// Include mask from the last rebuild, compared element by element with each call's mask.
        /// </summary>
        private static bool[] currentmask = null;
        private static object[,] currentattmodel = null;
        private static double[,] currentcodedoptions = null;
        /// <summary>
        /// Starts at -1 so it differs from any respondent count passed before the first rebuild.
        /// </summary>
        private static int currentrespcount = -1;
        /// <summary>
        /// Defaults to 1, the same value RFC uses when the exponent argument is omitted.
        /// </summary>
        private static double currentexponent = 1;
        /// <summary>
        /// Lock object that serializes the AdjustShares calls on the shared simulation method.
        /// </summary>
        private static object sharelock = new object();

        /// <summary>
        /// Minimal exercise description for SimulationMethodFactory.Create; only NoneParameter
        /// holds a value, and reading any other member throws NotImplementedException.
        /// </summary>
        private class Exercise : IConjointExerciseInfo
        {
            public bool NoneParameter { get; private set; }

            public Exercise( bool none )
            {
                this.NoneParameter = none;
            }

            public IAttributeInfo AttributeInfo
            {
                get { throw new NotImplementedException(); }
            }

            public string ExerciseLabel
            {
                get { throw new NotImplementedException(); }
            }

            public IConditionalPriceInfo ReadOnlyConditionalPriceInfo
            {
                get { throw new NotImplementedException(); }
            }

            public IConditionalPriceInfo ConditionalPriceInfo
            {
                get { throw new NotImplementedException(); }
            }

            public IPricingInfo PricingInfo
            {
                get { throw new NotImplementedException(); }
            }

            public IDesignConstraintInfo ReadOnlyDesignConstraintInfo
            {
                get { throw new NotImplementedException(); }
            }

            public IDesignConstraintInfo DesignConstraintInfo
            {
                get { throw new NotImplementedException(); }
            }

            public IHoldoutTaskInfo ReadOnlyHoldoutTaskInfo
            {
                get { throw new NotImplementedException(); }
            }

            public IHoldoutTaskInfo HoldoutTaskInfo
            {
                get { throw new NotImplementedException(); }
            }

            public IUtilityRunManager UtilityManager
            {
                get { throw new NotImplementedException(); }
            }

            public IEnumerable<ConjointScenario> Scenarios
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public SerializableDictionary<string, string> AdditionalSettings
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }
        }


        [ExcelFunction(Description = "Runs Randomized First Choice on the specified product sums")]
        public static object RFC(string id, double[,] cells, object[,] rawoptions, double[,] codedoptions, double[,] includes, object[,] attmodel, bool noneoption, Int32 respcount, object exponentobj)
        {
            try
            {
                // Only one row of product sums is accepted; any other row count becomes an error
                // message in the cell through the catch below.
                if (cells.RowCount() != 1)
                {
                    throw new Exception("The input array cannot contain more than 1 row.");
                }
                else
                {
                    bool reinitialize = (rfc == null);
                    var mask = new bool[includes.ColumnCount()];
                    for (int i = 0; i < includes.Length; i++)
                    {
                        // A nonzero entry in the first row of includes marks that position as
                        // included.
                        mask[i] = !(includes[0, i] == 0);
                    }
                    // Rebuilding is triggered by a change in the mask, respcount, attmodel,
                    // codedoptions or exponent. A change in rawoptions or noneoption alone leaves
                    // the existing method in place.
                    if(currentmask == null || !mask.CompareTo(currentmask))
                    {
                        currentmask = mask.Copy();
                        reinitialize = true;
                    }
                    if(respcount != currentrespcount)
                    {
                        currentrespcount = respcount;
                        reinitialize = true;
                    }
                    if(currentattmodel == null || !attmodel.CompareTo(currentattmodel))
                    {
                        currentattmodel = attmodel.Copy();
                        reinitialize = true;
                    }
                    if (currentcodedoptions == null || !codedoptions.CompareTo(currentcodedoptions))
                    {
                        currentcodedoptions = codedoptions.Copy();
                        reinitialize = true;
                    }
                    var exponent = 1.0;
                    // When the exponent argument is left empty in Excel it arrives as a missing
                    // marker, so 1.0 is kept. Text that cannot be converted throws and is returned
                    // as the message.
                    if (!(exponentobj is Missing) && !(exponentobj is ExcelDna.Integration.ExcelMissing))
                    {
                        exponent = Convert.ToDouble(exponentobj);
                    }
                    if( exponent != currentexponent)
                    {
                        currentexponent = exponent;
                        reinitialize = true;
                    }
                    if (reinitialize)
                    {
                        // With a none option the last mask entry decides whether the none
                        // alternative is included, so that column must come last in includes.
                        bool none = noneoption? mask.Last() : false;

                        var atts = FromCells(attmodel);

                        ConjointScenarioSettings settings = new ConjointScenarioSettings();
                        List<int> priceatts = new List<int>();
                        // Collects the indices of attributes for which GetAttributeIsPrice is
                        // false and passes them as AttributesUsingCorrelatedError.
                        for(int i = 0; i < atts.AttributeCount; i++)
                        {
                            if(!atts.GetAttributeIsPrice(i))
                            {
                                priceatts.Add(i);
                            }
                        }
                        settings.RFCSettings.AttributesUsingCorrelatedError = priceatts.ToArray();

                        rfc = SimulationMethodFactory.Create(SimulationMethod.RandomizedFirstChoice, new Exercise(noneoption), atts, none, settings);
                        var rawoptionarray = CollectionExtensions.AllocateMatrix<double>(rawoptions.RowCount(), rawoptions.ColumnCount());
                        for (int i = 0; i < rawoptionarray.RowCount(); i++)
                        {
                            for (int j = 0; j < rawoptionarray.ColumnCount(); j++)
                            {
                                object x = rawoptions[i, j];
                                // Cells that do not hold a number, such as blanks or text, are
                                // stored as double.Epsilon instead of zero.
                                if (x is double)
                                {
                                    var value = (double)x;
                                    rawoptionarray[i][j] = value;
                                }
                                else
                                {
                                    rawoptionarray[i][j] = double.Epsilon;
                                }
                            }
                        }
                        // The mask is truncated to the number of raw option rows before it is
                        // applied, so raw options can have fewer rows than includes has columns,
                        // for example when no none row is present.
                        rfc.Initialize(rawoptionarray.Mask(mask.Truncate(rawoptionarray.RowCount())), codedoptions.ToJaggedMatrix().Mask(mask), respcount, exponent, false);
                    }
                    var myshares = new double[cells.ColumnCount()];
                    for (int i = 0; i < myshares.Length; i++)
                    {
                        myshares[i] = cells[0, i];
                    }

                    // The shares are masked the same way as the options given to Initialize, so
                    // AdjustShares only sees included positions.
                    myshares = myshares.Mask(mask);

                    lock (sharelock)
                    {
                        rfc.AdjustShares(id, 1.0, ref myshares);
                    }

                    // Unmask maps the adjusted shares back to the full column layout.
                    // Invariant-culture formatting keeps the decimal point and the comma separator
                    // distinct, which GetShare relies on.
                    return String.Join(",", myshares.Unmask(mask).Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());
                }
            }
            catch (Exception x)
            {
                // Every failure is returned as text in place of the share string, so the worksheet
                // cell shows the message.
                return x.Message;
            }
        }

        /// <summary>
        /// Parses the zero-based idx-th value from an RFC result string. For "0.2,0.5,0.3" and idx
        /// 1 it returns 0.5. An error message from RFC or an out-of-range idx throws instead.
        /// </summary>
        public static double GetShare(string shares, int idx)
        {
            var sharearray = shares.Split(new char[] { ',' });
            return Convert.ToDouble(sharearray[idx], CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Reads a fixed cell layout. Cell [0,0] holds the attribute count n. Rows 1 to n each
        /// describe one attribute: level count in column 1, coding name in column 2, numeric and
        /// price flags in columns 3 and 4, and name in column 5.
        /// </summary>
        private static AttributeModel FromCells(object[,] cells)
        {
            var attmodel = new AttributeModel();
            var natts = Convert.ToInt32(cells[0, 0]);
            var levelcounts = new int[natts];
            int count = 1;
            for (int i = 0; i < natts; i++)
            {
                levelcounts[i] = Convert.ToInt32(cells[count, 1]);
                var coding = Convert.ToString(cells[count, 2]).FromString<AttributeCodingMethod>();
                var numeric = Convert.ToBoolean(cells[count, 3]);
                var price = Convert.ToBoolean(cells[count, 4]);
                var attname = Convert.ToString(cells[count, 5]);
                attmodel.AddAttribute(attname, numeric ? VariableDataType.Numeric : VariableDataType.Categorical, coding, AttributeRankOrder.None, price);
                count++;
            }

            // Level rows follow only for attributes coded as Categorical, with the label in column
            // 2 and the price adjustment in column 3. For example, with two attributes where only
            // the first is categorical and has 3 levels, the level rows are 3 to 5 and the
            // interaction count is read from row 6.
            for (int i = 0; i < natts; i++)
            {
                if (attmodel.GetAttributeCodingMethod(i) == AttributeCodingMethod.Categorical)
                {
                    for (int j = 0; j < levelcounts[i]; j++)
                    {
                        var lvl = Convert.ToString(cells[count, 2]);
                        double priceadj = Convert.ToDouble(cells[count, 3]);
                        attmodel.AddAttributeLevel(i, lvl, priceadj);
                        count++;
                    }
                }
            }

            // The interaction count sits in column 0 of the row after the last level row. Each
            // interaction row that follows gives two attribute indices in columns 0 and 1.
            var nint = Convert.ToInt32(cells[count++, 0]);
            for (int i = 0; i < nint; i++)
            {
                attmodel.AddInteraction(Convert.ToInt32(cells[count, 0]), Convert.ToInt32(cells[count, 1]));
                count++;
            }

            return attmodel;
        }
    }
}
