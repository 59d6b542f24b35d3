/*
 * Answers type-checking lookups for variables and functions. Variables are added one at a time
 * into a map that ignores case. The function table is assigned whole from outside and must be set
 * before any function lookup. A call is resolved by keeping the overloads whose argument count
 * matches, then those whose every parameter type is among the types its argument can have, and by
 * returning the union of their return types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Core
{
    public class SymbolTable : ISymbolTable, IAddOnlySymbolTable
    {
        protected readonly IDictionary<string,VariableDeclaration> VariableSymbolTable;
        public IDictionary<string, ISet<TypeCheckFunctionSymbol>> FunctionSymbolTable { get; set; }

        public SymbolTable()
        {
            VariableSymbolTable = new Dictionary<string,VariableDeclaration>(TokenUtilities.StringComparer);
        }

        public void AddVariableSymbol(VariableDeclaration declaration)
        {
            // When a name repeats, ignoring case, the first declaration is kept and later ones are
            // dropped without error.
            if (!VariableSymbolTable.ContainsKey(declaration.Name))
            {
                VariableSymbolTable.Add(declaration.Name, declaration);
            }
        }

        public void ClearVariableSymbols()
        {
          this.VariableSymbolTable.Clear();
        }

        public IEnumerable<TypeCheckFunctionSymbol> GetFunctionSymbols(string name, int numArguments)
        {
            if (!FunctionSymbolTable.TryGetValue(name, out var table))
            {
                return Array.Empty<TypeCheckFunctionSymbol>();
            }
            // The filter runs lazily, only when the caller enumerates the result.
            return table.Where(s => s.ArgumentTypeList.Length == numArguments);
        }

        public IEnumerable<VariableDeclaration> GetAllVariables()
        {
            return VariableSymbolTable.Values;
        }

        public VariableDeclaration TypeCheckVariableSymbol(string name)
        {
            if (!VariableSymbolTable.ContainsKey(name))
            {
                throw new TypeCheckException(string.Format(TypeCheckException.InvalidIdentifierFormat, name));
            }
            return VariableSymbolTable[name];
        }

        public ExpressionTypeCheckResult TypeCheckFunctionSymbol(string name, ExpressionTypeCheckResult[] typesOfArguments)
        {
            if (!FunctionSymbolTable.ContainsKey(name))
            {
                throw new TypeCheckException(string.Format(TypeCheckException.FunctionNotFoundFormat, name));
            }
            int numArguments = typesOfArguments.Length;
            var foundSymbols = new HashSet<CalvaVelType>();

            var candidateFunctionSymbolsList = FunctionSymbolTable[name]
                .Where(s => s.ArgumentTypeList.Length == numArguments);
            foreach (var symbol in candidateFunctionSymbolsList)
            {
                bool match = true;
                for (int i = 0; i < numArguments; i++)
                {
                    if (!typesOfArguments[i].Contains(symbol.ArgumentTypeList[i]))
                    {
                        match = false;
                        break;
                    }
                }
                if (match)
                {
                    // Several overloads can match and give several return types. For example,
                    // overloads (Number)->Number and (String)->String, called with an argument
                    // that may be either type, yield a result holding both Number and String.
                    foundSymbols.Add(symbol.Type);
                }
            }
            
            if (foundSymbols.Count == 0)
            {
                // A wrong argument count and wrong argument types both end here with the same
                // message, because both leave no candidate.
                throw new TypeCheckException(string.Format(TypeCheckException.FunctionWrongTypesFormat, name));
            }
            return new ExpressionTypeCheckResult(foundSymbols);
        }
    }
}
