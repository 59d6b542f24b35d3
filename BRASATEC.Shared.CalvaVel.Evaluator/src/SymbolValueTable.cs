/*
 * Holds named variable values for evaluation alongside a type-check symbol table. Each
 * AddVariableValue overload first declares the name in SymbolTable with the matching CalvaVel
 * type, then stores the wrapped value, so declarations and values stay in step.
 */
using BRASATEC.Shared.CalvaVel.Abstractions;
using BRASATEC.Shared.CalvaVel.Core;
using System;
using System.Collections.Generic;

namespace BRASATEC.Shared.CalvaVel.Evaluator
{
    public class SymbolValueTable
    {
        private readonly Dictionary<string, ICalvaVelValue> _symbolValues;

        internal ISymbolTable SymbolTable { get; }

        public SymbolValueTable()
        {
            // Names ignore case, so adding "Rate" after "rate" makes Dictionary.Add throw
            // ArgumentException.
            _symbolValues = new Dictionary<string, ICalvaVelValue>(StringComparer.InvariantCultureIgnoreCase);
            SymbolTable = new SymbolTable
            {
                FunctionSymbolTable = new Dictionary<string, ISet<TypeCheckFunctionSymbol>>(TokenUtilities.StringComparer)
            };
        }

        public void AddVariableValue(string name, double value)
        {
            SymbolTable.AddVariableSymbol(new VariableDeclaration(name, CalvaVelType.Number));
            _symbolValues.Add(name, new NumberValue { Value = value });
        }

        public void AddVariableValue(string name, string value)
        {
            SymbolTable.AddVariableSymbol(new VariableDeclaration(name, CalvaVelType.String));
            _symbolValues.Add(name, new StringValue { Value = value });
        }

        public void AddVariableValue(string name, bool value)
        {
            SymbolTable.AddVariableSymbol(new VariableDeclaration(name, CalvaVelType.Boolean));
            _symbolValues.Add(name, new BooleanValue { Value = value });
        }

        /// <summary>
        /// Throws KeyNotFoundException for a name never added; case is ignored.
        /// </summary>
        public ICalvaVelValue this[string variableName] => _symbolValues[variableName];
    }
}
