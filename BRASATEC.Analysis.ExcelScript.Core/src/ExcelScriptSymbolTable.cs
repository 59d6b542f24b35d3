/*
 * Holds one expression's variable symbols, keyed case-insensitively, beside the function overloads
 * shared by every table; both lookups throw ExcelScriptException for an unknown name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.ExcelScript.Core
{
    /// <summary>
    /// An analysis-phase symbol table that holds the symbols used by the given Expression.
    /// </summary>
    internal class ExcelScriptSymbolTable
    {
        protected IDictionary<string, ExcelScriptVariableSymbol> VariableSymbols;
        /// <summary>
        /// This assigns the shared ExcelScriptFunctionSymbolTable.Functions, so every table sees
        /// the same function overloads.
        /// </summary>
        protected IReadOnlyDictionary<string, ISet<ExcelScriptFunctionSymbol>> FunctionSymbols = ExcelScriptFunctionSymbolTable.Functions;

        public ExcelScriptSymbolTable(IEnumerable<ExcelScriptVariableSymbol> symbols = null)
        {
            // A null sequence gives an empty table; names differing only by case, such as "Q01"
            // and "q01", make ToDictionary throw.
            this.VariableSymbols = symbols?.ToDictionary(k => k.Name, v => v, StringComparer.InvariantCultureIgnoreCase) ?? new Dictionary<string, ExcelScriptVariableSymbol>(StringComparer.InvariantCultureIgnoreCase);
        }

        public ExcelScriptSymbolTable(IEnumerable<string> symbols)
        {
            // Every name becomes a Number variable; duplicate names throw as above.
            this.VariableSymbols = symbols.ToDictionary(k => k, v => new ExcelScriptVariableSymbol(v, ExcelScriptValueType.Number), StringComparer.InvariantCultureIgnoreCase);
        }

        public void AddVariableSymbol(string name, ExcelScriptValueType type)
        {
            // The indexer replaces any existing symbol with the same case-insensitive name instead
            // of throwing.
            this.VariableSymbols[name] = new ExcelScriptVariableSymbol(name, type);
        }

        public ExcelScriptVariableSymbol GetVariableSymbol(string name)
        {
            if (!this.VariableSymbols.ContainsKey(name))
            {
                throw new ExcelScriptException($"{name} is not a recognized variable.", null);
            }

            return this.VariableSymbols[name];
        }

        public IEnumerable<ExcelScriptFunctionSymbol> GetFunctionSymbols(string name)
        {
            if (!this.FunctionSymbols.ContainsKey(name))
            {
                throw new ExcelScriptException($"{name} is not a recognized function.", null);
            }

            return this.FunctionSymbols[name];
        }
    }
}
