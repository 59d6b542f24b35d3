/*
 * Turns a product's attribute values into cost and price, using a list of pricing tables and a set
 * of user-defined variables. User variables are stored as strings and are evaluated once into
 * _symbols, which is reused until Reset. Each table's formula is looked up by level codes and
 * evaluated with those symbols plus optional reference values. Fractional codes are interpolated
 * between neighbouring levels; cost tables add to cost, other tables add to price, and price
 * attributes' own values are added on top. EvaluateSingle caches totals per coded combination in
 * _evaluatedCombos, which Add, RemoveAt and Reset clear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using BRASATEC.Data.VariableCoding.Core;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.ExcelScript.Core;
using BRASATEC.Shared.CombinationEnumerator;
using BRASATEC.Shared.SpecializedCollections;
using BRASATEC.Extensions.Core;
using BRASATEC.Extensions.Comparers;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class PricingInfo : List<PricingTable>, IPricingInfo, IPricingEvaluator, IXmlSerializable
    {
        /// <summary>
        /// User variable for the market size. Both constructors seed it as "1", and
        /// EvaluatePriceCheck can override its value in the symbol set it builds.
        /// </summary>
        public const string MarketSizeKey = "Reserved_Market_Size";

        /// <summary>
        /// Evaluated user variables, built lazily by EvaluateSymbols and kept until Reset sets this
        /// to null. Variables that never resolve hold an error result instead of a value.
        /// </summary>
        private Dictionary<string, ExcelScriptExpressionResult> _symbols;
        /// <summary>
        /// Indices into exercise.AttributeInfo of the attributes marked IsPrice. Filled by Reset,
        /// or on demand by EnsurePriceAttributes.
        /// </summary>
        private List<int> _priceAttributes;
        private UserVariableDictionary _userDefinedVariables = new UserVariableDictionary();
        /// <summary>
        /// Guards the one-time build of _symbols.
        /// </summary>
        private readonly object _symbolEvalLock = new object();
        /// <summary>
        /// Maps a coded attribute array, keyed through DoubleArrayComparer, to { cost, price }.
        /// Keys come in two lengths: the full coded combination, and the same array with price
        /// attributes removed (see EvaluateSingle).
        /// </summary>
        private readonly MultiKeyConcurrentDictionary<double, double[]> _evaluatedCombos = new MultiKeyConcurrentDictionary<double, double[]>(new DoubleArrayComparer());
        /// <summary>
        /// Serialises table evaluation and the lazy build of _priceAttributes.
        /// </summary>
        private readonly object _evalLock = new object();
        private readonly ConditionalPriceHandler _adjustForConditionalPrice = (ref double[] values) => { };

        private delegate void ConditionalPriceHandler(ref double[] variableValues);

        public PricingInfo()
        {
            UserDefinedVariables[MarketSizeKey] = "1";
        }
        public PricingInfo(IPricingInfo source)
            : this()
        {
            if (source != null)
            {
                AddRange(source.Select(t => t.Clone()));
                UserDefinedVariables.AddRange(source.UserDefinedVariables);
            }
        }

        /// <summary>
        /// Empties dest by removing index 0 until nothing is left, then refills it with clones of
        /// source's tables and source's variables. Dest's own variables, including its market size
        /// entry, do not survive.
        /// </summary>
        public static void CopyInfo(IPricingInfo source, IPricingInfo dest)
        {
            while (dest.Count > 0)
            {
                dest.RemoveAt(0);
            }
            dest.UserDefinedVariables.Clear();
            dest.AddRange(source.Select(t => t.Clone()));
            dest.UserDefinedVariables.AddRange(source.UserDefinedVariables);
        }

        /// <summary>
        /// Table labels must be unique ignoring case, and a clash throws before anything is added.
        /// This hides List.Add rather than overriding it, so List's AddRange (used by the
        /// constructors, CopyInfo and ReadXml) and calls made through the base type skip this check
        /// and leave the cache as it is.
        /// </summary>
        public new void Add(PricingTable table)
        {
            if (this.Any(x => string.Compare(x.Label, table.Label, true) == 0))
            {
                throw new Exception("A table with the label '" + table.Label + "' already exists.");
            }
            base.Add(table);
            // Cached totals depend on the set of tables, so the cache is dropped.
            _evaluatedCombos.Clear();
        }

        public new void RemoveAt(int idx)
        {
            base.RemoveAt(idx);
            _evaluatedCombos.Clear();
        }
        /// <summary>
        /// Builds the symbols if needed. An unknown name returns an error result rather than
        /// throwing.
        /// </summary>
        internal ExcelScriptExpressionResult EvaluateUserVariable(string variable, CultureInfo locale)
        {
            EvaluateSymbols(locale);
            if (_symbols.ContainsKey(variable))
            {
                return _symbols[variable];
            }
            return ExcelScriptExpressionResult.Create(string.Format("The specified variable '{0}' does not exist.", variable));
        }

        /// <summary>
        /// Writes every cached entry, sorted with DoubleArrayComparer, as "[codes] price=...,
        /// cost=..." to Trace and returns the same text. Each stored pair is { cost, price }, so
        /// index 1 is printed as the price.
        /// </summary>
        internal string DumpPricingTable()
        {
            var builder = new StringBuilder();
            foreach (double[] table in _evaluatedCombos.Keys.OrderBy(x => x, new DoubleArrayComparer()))
            {
                builder.AppendFormat("[{0}", table[0]);
                for (int i = 1; i < table.Length; i++)
                {
                    builder.AppendFormat(",{0}", table[i]);
                }
                builder.AppendLine("] price={0}, cost={1}", _evaluatedCombos[table][1], _evaluatedCombos[table][0]);
            }
            Trace.WriteLine(builder.ToString());
            return builder.ToString();
        }

        public IUserVariableDictionary UserDefinedVariables
        {
            get { return _userDefinedVariables; }
        }

        public bool HasIncrementalPricingTables
        {
            get { return this.Any(t => t.Type == PricingTableType.incremental); }
        }

        public bool HasShareReferenceInTables
        {
            get { return this.Any(t => t.HasShareReferenceInTables); }
        }

        /// <summary>
        /// Drops the symbols and the combination cache so both are rebuilt, then recomputes the
        /// price attribute indices from exercise.
        /// </summary>
        public void Reset(IConjointExerciseSimulationInfo exercise)
        {
            _symbols = null;
            _evaluatedCombos?.Clear();
            _priceAttributes = new List<int>();
            for (int i = 0; i < exercise.AttributeInfo.Count; i++)
            {
                if (exercise.AttributeInfo[i].IsPrice)
                {
                    _priceAttributes.Add(i);
                }
            }
        }
        /// <summary>
        /// Throws with the evaluator's error text when the market size variable has no value, for
        /// instance when its formula refers to a variable that never resolves.
        /// </summary>
        public double EvaluateMarketSize(CultureInfo locale)
        {
            var result = EvaluateUserVariable(PricingInfo.MarketSizeKey, locale);
            if (!result.HasValue)
            {
                throw new Exception(result.Error);
            }
            return result.Value;
        }
        /// <summary>
        /// Forwards to the private EvaluateSingle with no reference values, so formulas see only
        /// the user variables.
        /// </summary>
        public void EvaluateSingle(double[] variablevalues, IConjointExerciseSimulationInfo exercise, bool addincrementalprices, CultureInfo locale, ref double cost, ref double price)
        {
            EvaluateSingle(variablevalues, exercise, null, addincrementalprices, locale, ref cost, ref price);
        }
        public void EvaluateSingle(double[] variablevalues, Dictionary<string, double> referencevalues, IConjointExerciseSimulationInfo exercise, bool addincrementalprices, CultureInfo locale, ref double cost, ref double price)
        {
            EvaluateSingle(variablevalues, exercise, referencevalues, addincrementalprices, locale, ref cost, ref price);
        }
        /// <summary>
        /// Returns, per price attribute index, the attribute's own value plus the unit prices of
        /// the incremental tables tied to it. Nothing here is cached.
        /// </summary>
        public Dictionary<int, double> EvaluatePrices(double[] variablevalues, Dictionary<string, double> referencevalues, IConjointExerciseSimulationInfo exercise, CultureInfo locale)
        {
            Dictionary<int, double> result = new Dictionary<int, double>();
            EvaluateSymbols(locale);
            double[] variablecodevalues = variablevalues.Copy();
            _adjustForConditionalPrice(ref variablecodevalues);

            // Each raw value becomes a level code against its attribute's level values. Codes may
            // be fractional, and CalculateValue interpolates those.
            double[] variablecodes = variablecodevalues.Select((v, a) => v.ToCode(exercise.AttributeInfo[a].GetLevelValues(false))).ToArray();

            lock (_evalLock)
            {
                EnsurePriceAttributes(exercise);
                foreach (var priceatt in _priceAttributes)
                {
                    // double.Epsilon marks an attribute with no value, so such a price attribute
                    // gets no entry.
                    if (variablevalues[priceatt] != double.Epsilon)
                    {
                        result[priceatt] = variablevalues[priceatt];
                    }
                }
                foreach (PricingTable table in this)
                {
                    // The += below needs table.PriceAttribute to already be a key, which holds
                    // only when it is a price attribute with a value; otherwise
                    // KeyNotFoundException is thrown.
                    if (table.Type != PricingTableType.incremental || variablevalues[table.PriceAttribute] == double.Epsilon)
                        continue;

                    double unitprice = 0;
                    CalculateValue(variablecodes, table, exercise, referencevalues, locale, ref unitprice);

                    result[table.PriceAttribute] += unitprice;
                }
            }
            return result;
        }
        /// <summary>
        /// Built on demand when Reset was not called first, so prices can still be told apart from
        /// other attributes. Callers hold _evalLock.
        /// </summary>
        private void EnsurePriceAttributes(IConjointExerciseSimulationInfo exercise)
        {
            if (_priceAttributes == null)
            {
                _priceAttributes = new List<int>();
                for (int i = 0; i < exercise.AttributeInfo.Count; i++)
                {
                    if (exercise.AttributeInfo[i].IsPrice)
                    {
                        _priceAttributes.Add(i);
                    }
                }
            }
        }
        /// <summary>
        /// Worked example: attributes [brand, size, price] with price at index 2, codes [1, 2, 3.5]
        /// and raw price 4.99. On a full-key miss, key [1, 2] is tried. If that also misses, the
        /// tables give, say, cost 1.2 and price 0.5, which are stored under [1, 2]. Then 4.99 is
        /// added and [1.2, 5.49] is stored under [1, 2, 3.5].
        /// </summary>
        private void EvaluateSingle(double[] variablevalues, IConjointExerciseSimulationInfo exercise, Dictionary<string, double> referencevalues, bool addincrementalprices, CultureInfo locale, ref double cost, ref double price)
        {
            EvaluateSymbols(locale);
            lock (_evalLock)
            {
                EnsurePriceAttributes(exercise);
            }
            double[] variablecodevalues = variablevalues.Copy();
            _adjustForConditionalPrice(ref variablecodevalues);

            double[] variablecodes = variablecodevalues.Select((v, a) => v.ToCode(exercise.AttributeInfo[a].GetLevelValues(false))).ToArray();

            double[] combination;
            // Results that exclude incremental tables are not cached, since the key does not
            // record whether they were included.
            bool cacheable = addincrementalprices || !HasIncrementalPricingTables;
            // A full-key hit returns stored totals that already include the raw price values.
            if (cacheable && _evaluatedCombos.TryGetValue(variablecodes, out combination))
            {
                cost = combination[0];
                price = combination[1];
            }
            else
            {
                double nonPriceCost = 0;
                double nonPricePrice = 0;
                // The key leaves out price attributes, so table sums found once are reused for
                // every price with the same remaining codes.
                double[] nonpricecombo = variablecodes.Where((x, i) => !_priceAttributes.Contains(i)).ToArray();
                double[] nonpricevalue;
                if (cacheable && _evaluatedCombos.TryGetValue(nonpricecombo, out nonpricevalue))
                {
                    nonPriceCost = nonpricevalue[0];
                    nonPricePrice = nonpricevalue[1];
                }
                else
                {
                    foreach (PricingTable table in this)
                    {
                        if (table.Type == PricingTableType.incremental && !addincrementalprices)
                            continue;

                        double tablevalue = 0;
                        // CalculateValue reads _symbols and runs one evaluation at a time through
                        // _evalLock.
                        lock (_evalLock)
                        {
                            CalculateValue(variablecodes, table, exercise, referencevalues, locale, ref tablevalue);
                        }
                        // Cost tables add to cost; every other table type adds to price.
                        if (table.Type == PricingTableType.costs)
                        {
                            nonPriceCost += tablevalue;
                        }
                        else
                        {
                            nonPricePrice += tablevalue;
                        }
                    }

                    // Skipped when any table reports HasShareReferenceInTables, because formula
                    // results then depend on referencevalues, which the key does not hold.
                    if (cacheable && !HasShareReferenceInTables)
                    {
                        _evaluatedCombos[nonpricecombo] = new[] { nonPriceCost, nonPricePrice };
                    }
                }

                // Raw price values, not their codes, are added to price; absent ones
                // (double.Epsilon) are skipped.
                foreach (var priceatt in _priceAttributes)
                {
                    if (variablevalues[priceatt] != double.Epsilon)
                    {
                        nonPricePrice += variablevalues[priceatt];
                    }
                }

                // With no price attributes the two keys are equal, and this overwrites that entry
                // with the same totals.
                if (cacheable && !HasShareReferenceInTables)
                {
                    _evaluatedCombos[variablecodes] = new[] { nonPriceCost, nonPricePrice };
                }
                cost = nonPriceCost;
                price = nonPricePrice;
            }
        }

        /// <summary>
        /// Breaks a product down by label: each price attribute with a value gives { value, 0 },
        /// each incremental table { amount, 0 } and each cost table { 0, amount }. Other tables are
        /// evaluated but not reported, and an equal label overwrites the earlier entry. Symbols are
        /// rebuilt only when null, so the marketsize given here stays in effect for later
        /// evaluations until the next Reset.
        /// </summary>
        public Dictionary<string, double[]> EvaluatePriceCheck(double[] variablevalues, Dictionary<string, double> referencevalues, double marketsize, IConjointExerciseSimulationInfo exercise, CultureInfo locale)
        {
            Reset(exercise);
            Dictionary<string, double[]> result = new Dictionary<string, double[]>();
            EvaluateSymbols(locale, marketsize);
            double[] variablecodevalues = variablevalues.Copy();
            _adjustForConditionalPrice(ref variablecodevalues);

            double[] variablecodes = variablecodevalues.Select((v, a) => v.ToCode(exercise.AttributeInfo[a].GetLevelValues(false))).ToArray();

            foreach (var priceatt in _priceAttributes)
            {
                if (variablevalues[priceatt] != double.Epsilon)
                {
                    result[exercise.AttributeInfo[priceatt].Label] = new double[] { variablevalues[priceatt], 0 };
                }
            }

            foreach (PricingTable table in this)
            {
                double val = 0;
                CalculateValue(variablecodes, table, exercise, referencevalues, locale, ref val);
                if (table.Type == PricingTableType.incremental)
                {
                    result[table.Label] = new[] { val, 0 };
                }
                else if (table.Type == PricingTableType.costs)
                {
                    result[table.Label] = new[] { 0, val };
                }
            }
            return result;
        }

        #region IXmlSerializable
        public XmlSchema GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Reads what WriteXml writes: the wrapper element, then UserDefinedVariables, then Tables.
        /// The variable dictionary is replaced wholesale, so the constructor's market size survives
        /// only if it was serialised. Tables are appended to any already in the list.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            bool wasempty = reader.IsEmptyElement;

            reader.ReadStartElement();

            // An empty element holds neither section and has already been consumed whole by
            // ReadStartElement.
            if (wasempty)
                return;

            reader.ReadStartElement("UserDefinedVariables");
            XmlSerializer serializer = new XmlSerializer(typeof(UserVariableDictionary));
            _userDefinedVariables = (UserVariableDictionary)serializer.Deserialize(reader);
            reader.ReadEndElement();

            reader.ReadStartElement("Tables");
            XmlSerializer evserializer = new XmlSerializer(typeof(PricingTable[]));
            PricingTable[] tables = (PricingTable[])evserializer.Deserialize(reader);
            if (tables != null)
            {
                AddRange(tables);
            }
            reader.ReadEndElement();

            reader.ReadEndElement();
        }

        /// <summary>
        /// The caller writes the enclosing element, as IXmlSerializable requires. The section order
        /// must match ReadXml.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("UserDefinedVariables");
            XmlSerializer serializer = new XmlSerializer(typeof(UserVariableDictionary));
            serializer.Serialize(writer, UserDefinedVariables);
            writer.WriteEndElement();

            writer.WriteStartElement("Tables");
            XmlSerializer evserializer = new XmlSerializer(typeof(PricingTable[]));
            evserializer.Serialize(writer, ToArray());
            writer.WriteEndElement();
        }
        #endregion

        /// <summary>
        /// Builds _symbols once. Plain numbers are parsed with the locale, then formulas are
        /// evaluated in passes against the values known at the start of each pass, until a pass
        /// resolves nothing. Example: A="2", B="A*3", C="B+1", D="E" gives A=2. Pass 1 resolves B=6
        /// (C cannot see B yet), pass 2 resolves C=7, and pass 3 resolves nothing, so D keeps its
        /// error result.
        /// </summary>
        private void EvaluateSymbols(CultureInfo locale, double marketsize = double.NaN)
        {
            lock (_symbolEvalLock)
            {
                if (_symbols == null)
                {
                    _symbols = UserDefinedVariables.Where(v => v.Value.IsNumber(locale)).ToDictionary(k => k.Key, v => ExcelScriptExpressionResult.Create(Convert.ToDouble(v.Value, locale)));
                    // NaN means no override. Otherwise the given market size replaces what the
                    // variable held, and that key is then left out of formula evaluation below.
                    if (!double.IsNaN(marketsize))
                    {
                        _symbols[PricingInfo.MarketSizeKey] = ExcelScriptExpressionResult.Create(marketsize);
                    }
                    
                    var notEvaluatedVariables = UserDefinedVariables.Keys.Except(_symbols.Keys).ToList();

                    List<string> evaluatedVariables;
                    do
                    {
                        evaluatedVariables = new List<string>();
                        var currentvalues = _symbols.ToDictionary(k => k.Key, v => v.Value.Value);
                        foreach (string var in notEvaluatedVariables)
                        {
                            var result = ExcelScriptExpressionEvaluator.Evaluate(UserDefinedVariables[var], currentvalues, locale);
                            if (result.HasValue)
                            {
                                _symbols[var] = result;
                                evaluatedVariables.Add(var);
                            }
                        }
                        notEvaluatedVariables = notEvaluatedVariables.Except(evaluatedVariables).ToList();
                    } while (evaluatedVariables.Count != 0);
                    // Leftover variables, such as those naming unknown variables or depending on
                    // each other in a cycle, are still added with their error result. Lookups then
                    // report the evaluator's error instead of a missing key.
                    foreach (string var in notEvaluatedVariables)
                    {
                        var currentvalues = _symbols.ToDictionary(k => k.Key, v => v.Value.Value);
                        _symbols.Add(var, ExcelScriptExpressionEvaluator.Evaluate(UserDefinedVariables[var], currentvalues, locale));
                    }

                }
            }
        }

        /// <summary>
        /// Evaluates one table at possibly fractional codes by multilinear interpolation between
        /// the surrounding whole levels of each participating attribute. Example with one attribute
        /// at code 2.25: weight 0.75 goes on level 2 and 0.25 on level 3, giving 0.75*v(2) +
        /// 0.25*v(3).
        /// </summary>
        private void CalculateValue(double[] variablecodes, PricingTable table, IConjointExerciseSimulationInfo exercise, Dictionary<string, double> referencevalues, CultureInfo locale, ref double value)
        {
            value = 0;

            double[] variablecodeValues = new double[table.ParticipatingAttributes.Length];
            for (int i = 0; i < table.ParticipatingAttributes.Length; i++)
            {
                double val = variablecodes[table.ParticipatingAttributes[i]];
                // If any participating attribute is absent (double.Epsilon), the table contributes
                // 0.
                if (val == double.Epsilon)
                {
                    return;
                }
                else
                {
                    variablecodeValues[i] = val - Math.Floor(val);
                }
            }

            // When every code is whole, a direct lookup gives the value and no interpolation is
            // needed.
            if (variablecodeValues.All(p => p == 0))
            {
                CalculateValueFloor(variablecodes, table, exercise, referencevalues, locale, out value);
                return;
            }

            // Each combination c picks floor (0) or ceiling (1) for each participating attribute,
            // and that corner's value is weighted by the product of (1 - fraction) or fraction. A
            // whole-number attribute has fraction 0 and the same floor and ceiling, so it does not
            // shift the result.
            var combos = CombinationEnumerator<int>.Create(Enumerable.Repeat(2, table.ParticipatingAttributes.Length).ToArray()).GetCombinations();
            foreach (var c in combos)
            {
                double part = 0;
                CalculateValueWithRoundingVector(variablecodes, table, exercise, referencevalues, c, locale, out part);

                for (int i = 0; i < variablecodeValues.Count(); i++)
                {
                    if (c[i] == 0)
                    {
                        part *= (1.0 - variablecodeValues[i]);
                    }
                    else
                    {
                        part *= variablecodeValues[i];
                    }
                }

                value = value + part;
            }
        }

        /// <summary>
        /// Looks up the formula for the integer codes and evaluates it with every user variable
        /// that has a value, plus the reference values. An evaluation error throws with the
        /// evaluator's message.
        /// </summary>
        private void CalculateValueFloor(double[] variablecodes, PricingTable table, IConjointExerciseSimulationInfo exercise, Dictionary<string, double> referencevalues, CultureInfo locale, out double value)
        {
             int[] codes = new int[table.ParticipatingAttributes.Length];
            for (int i = 0; i < table.ParticipatingAttributes.Length; i++)
            {
                if (variablecodes[table.ParticipatingAttributes[i]] == double.Epsilon)
                {
                    codes[i] = -1;
                }
                else
                {
                    // Inputs here are whole numbers (from Floor, Ceiling or the all-whole check),
                    // so the conversion is exact.
                    codes[i] = Convert.ToInt32(variablecodes[table.ParticipatingAttributes[i]]);
                }
            }

            string formula = table.GetValue(codes);

            var currentvalues = _symbols.Where(s => s.Value.HasValue).ToDictionary(k => k.Key, v => v.Value.Value);
            if (referencevalues != null)
            {
                // Reference names must differ from the names of user variables that have values,
                // because Dictionary.Add throws on a duplicate key.
                referencevalues.ToList().ForEach(x => currentvalues.Add(x.Key, x.Value));
            }

            var result = ExcelScriptExpressionEvaluator.Evaluate(formula, currentvalues, locale);
            if (result.HasValue)
            {
                value = result.Value;
            }
            else
            {
                throw new Exception(result.Error);
            }
        }
        /// <summary>
        /// Rounds each participating attribute down or up as roundingvector says, then does a
        /// direct lookup. It works on a copy so the caller's codes stay fractional for the other
        /// corners.
        /// </summary>
        private void CalculateValueWithRoundingVector(double[] variables, PricingTable table, IConjointExerciseSimulationInfo exercise, Dictionary<string, double> referencevalues, int[] roundingvector, CultureInfo locale, out double value)
        {
            value = 0;
            double[] variablecodes = variables.Copy();

            for (int i = 0; i < table.ParticipatingAttributes.Length; i++)
            {
                if (roundingvector[i] == 0)
                {
                    variablecodes[table.ParticipatingAttributes[i]] = Math.Floor(variablecodes[table.ParticipatingAttributes[i]]);
                }
                else
                {
                    variablecodes[table.ParticipatingAttributes[i]] = Math.Ceiling(variablecodes[table.ParticipatingAttributes[i]]);
                }
            }
            CalculateValueFloor(variablecodes, table, exercise, referencevalues, locale, out value);
        }
    }
}
