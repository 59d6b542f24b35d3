/*
 * Builds the overload table for functions. Each name, compared without case, maps to a set holding
 * one symbol per registered signature. Registering a name that already exists adds to its set, so
 * overloads accumulate.
 */
using System.Collections.Generic;
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Core
{
    public class TypeCheckFunctionSymbolTable
    {
        /// <summary>
        /// Maps the name of a function to a set of TypeCheckFunctionSymbols representing function overloading of the same name.
        /// </summary>
        internal Dictionary<string, ISet<TypeCheckFunctionSymbol>> SymbolTable =
            new Dictionary<string, ISet<TypeCheckFunctionSymbol>>(TokenUtilities.StringComparer);
        
        /// <summary>
        /// argumentTypes may be empty, which gives a symbol matching only calls with no arguments.
        /// Whether an identical signature is stored twice depends on TypeCheckFunctionSymbol's
        /// equality.
        /// </summary>
        public void AddFunctionSymbol(string name, CalvaVelType functionType, params CalvaVelType[] argumentTypes)
        {
            ISet<TypeCheckFunctionSymbol> overloadedSymbolsSet;
            if (SymbolTable.ContainsKey(name))
            {
                overloadedSymbolsSet = SymbolTable[name];
            }
            else
            {
                overloadedSymbolsSet = new HashSet<TypeCheckFunctionSymbol>();
                SymbolTable[name] = overloadedSymbolsSet;
            }

            overloadedSymbolsSet.Add(new TypeCheckFunctionSymbol(name, functionType, argumentTypes));
        }
    }
}
