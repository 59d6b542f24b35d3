/*
 * Builds a static, case-insensitive table of built-in function signatures, where each name maps to
 * a set of symbols holding a return type and argument types. The static constructor fills the
 * table once, on first use of the class, by calling AddFunctionSymbol for each entry.
 * AddFunctionSymbol creates a set for a new name and appends to the existing set for a known one,
 * so one name can hold several signatures. Functions exposes the finished dictionary through a
 * read-only interface.
 */
using System;
using System.Collections.Generic;

namespace BRASATEC.Analysis.ExcelScript.Core
{
    internal class ExcelScriptFunctionSymbol
    {
        public string Name { get; private set; }
        public ExcelScriptValueType ReturnType { get; private set; }
        /// <summary>
        /// A single list type such as NumberList stands for a variable-length argument list, and an
        /// empty array means the function takes no arguments.
        /// </summary>
        public ExcelScriptValueType[] ArgumentTypes { get; private set; }

        /// <summary>
        /// Calling this with no argument types yields an empty array, not null, because of params.
        /// </summary>
        public ExcelScriptFunctionSymbol(string name, ExcelScriptValueType returntype, params ExcelScriptValueType[] argumenttypes)
        {
            Name = name;
            ReturnType = returntype;
            ArgumentTypes = argumenttypes;
        }
    }

    internal static class ExcelScriptFunctionSymbolTable
    {
        #region Properties

        /// <summary>
        /// Gets a list of all the functions defined for ExcelScript.
        /// </summary>
        public static IReadOnlyDictionary<string, ISet<ExcelScriptFunctionSymbol>> Functions { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the <see cref="ExcelScriptFunctionSymbolTable"/> class.
        /// </summary>
        static ExcelScriptFunctionSymbolTable()
        {
            InitializeFunctionSymbolTable();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the FunctionSymbols instance and adds the defined ExcelScript function names and types.
        /// </summary>
        private static void InitializeFunctionSymbolTable()
        {
            // The comparer makes "abs", "Abs" and "ABS" reach the same entry.
            var functions = new Dictionary<string, ISet<ExcelScriptFunctionSymbol>>(StringComparer.InvariantCultureIgnoreCase);

            AddFunctionSymbol(functions, "Abs", ExcelScriptValueType.Number, ExcelScriptValueType.Number);
            AddFunctionSymbol(functions, "Average", ExcelScriptValueType.Number, ExcelScriptValueType.NumberList);
            // E and Pi take no arguments and return constants.
            AddFunctionSymbol(functions, "E", ExcelScriptValueType.Number);
            AddFunctionSymbol(functions, "Exp", ExcelScriptValueType.Number, ExcelScriptValueType.Number);
            AddFunctionSymbol(functions, "Log", ExcelScriptValueType.Number, ExcelScriptValueType.Number, ExcelScriptValueType.Number);
            AddFunctionSymbol(functions, "Ln", ExcelScriptValueType.Number, ExcelScriptValueType.Number);
            AddFunctionSymbol(functions, "Max", ExcelScriptValueType.Number, ExcelScriptValueType.NumberList);
            AddFunctionSymbol(functions, "Min", ExcelScriptValueType.Number, ExcelScriptValueType.NumberList);
            AddFunctionSymbol(functions, "Pi", ExcelScriptValueType.Number);
            AddFunctionSymbol(functions, "Product", ExcelScriptValueType.Number, ExcelScriptValueType.NumberList);
            AddFunctionSymbol(functions, "Sum", ExcelScriptValueType.Number, ExcelScriptValueType.NumberList);
            AddFunctionSymbol(functions, "Sqrt", ExcelScriptValueType.Number, ExcelScriptValueType.Number);

            // These entries are typed Boolean, which the evaluator represents as the numbers 1.0
            // and 0.0.
            AddFunctionSymbol(functions, "And", ExcelScriptValueType.Boolean, ExcelScriptValueType.BooleanList);
            AddFunctionSymbol(functions, "Or", ExcelScriptValueType.Boolean, ExcelScriptValueType.BooleanList);
            AddFunctionSymbol(functions, "Not", ExcelScriptValueType.Boolean, ExcelScriptValueType.Boolean);
            // If takes a Boolean condition followed by the values for true and false, and returns
            // a Number.
            AddFunctionSymbol(functions, "If", ExcelScriptValueType.Number, ExcelScriptValueType.Boolean, ExcelScriptValueType.Number, ExcelScriptValueType.Number);

            // The reserved functions take no arguments and return a Number that the caller
            // supplies under a reserved key at evaluation time.
            AddFunctionSymbol(functions, "Share", ExcelScriptValueType.Number);
            AddFunctionSymbol(functions, "MarketSize", ExcelScriptValueType.Number);
            AddFunctionSymbol(functions, "RespCount", ExcelScriptValueType.Number);
            AddFunctionSymbol(functions, "NetShare", ExcelScriptValueType.Number);

            // The property is set only once, after every entry has been added.
            Functions = functions;
        }

        private static void AddFunctionSymbol(
            Dictionary<string, ISet<ExcelScriptFunctionSymbol>> functions,
            string name, 
            ExcelScriptValueType returntype,
            params ExcelScriptValueType[] argumenttypes)
        {
            ISet<ExcelScriptFunctionSymbol> symbols;

            // A name that is already known reuses its set, so a second call with that name adds
            // another signature instead of replacing the first one.
            if (functions.ContainsKey(name))
            {
                symbols = functions[name];
            }
            else
            {
                symbols = new HashSet<ExcelScriptFunctionSymbol>();
                functions[name] = symbols;
            }

            // ExcelScriptFunctionSymbol does not override equality, so the set compares by
            // reference and two identical signatures become two entries.
            symbols.Add(new ExcelScriptFunctionSymbol(name, returntype, argumenttypes));
        }
        #endregion
    }
}
