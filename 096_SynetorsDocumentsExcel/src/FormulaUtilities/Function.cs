/*
 * Describes one spreadsheet formula function: its numeric ID, name, parameter-count limits,
 * volatility, and the token classes expected for its result and each argument, including a
 * repeating tuple layout for variable argument lists. The private constructor turns any negative
 * ID into the shared add-in ID and sets the prefix flags, then caches invariant-culture lower and
 * upper forms of the name. GetExpectedParameterClass and GetMaxParams derive per-argument classes
 * and a format-dependent argument cap from the stored tuple fields. CompareTo orders functions by
 * ID, then name, then workbook path, and AddFunctionToMap buckets functions by name length.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using FN = Synetors.Documents.Excel.FormulaUtilities.Tokens;
using Synetors.Documents.Excel.FormulaUtilities.Tokens;

namespace Synetors.Documents.Excel.FormulaUtilities
{
    internal partial class Function : IComparable<Function>
    {
        #region Constructor

        private Function(string name, int functionID, byte minParameters, int maxParameters, bool isVolatile,
            bool isMacroFunction, int tuplesStart, int tuplesDegree, int[] forcedReferenceIndices, FN.TokenClass returnClass, params FN.TokenClass[] paramClasses)
        {
            this.name = name;
            this.IsMacroFunction = isMacroFunction;
            // Every negative ID is stored as AddInFunctionID and marks the function 2007-only; -2
            // and -3 add only the future-function prefix, -4 adds both prefixes, and any other
            // negative value adds neither.
            if (functionID < 0)
            {
                this.functionID = AddInFunctionID;
                this.isExcel2007OnlyFunction = true;
                if (functionID == -3 || functionID == -2)
                {
                    this.needsFutureFunctionPrefix = true;
                }
                else if (functionID == -4)
                {
                    this.needsFutureFunctionPrefix = true;
                    this.needsConflictPrefix = true;
                }

                this.workbookPath = "<AddInFunctions>";
            }
            else
            {
                this.functionID = functionID;
            }
            this.minParams = minParameters;
            this.maxParams = maxParameters;
            this.isVolatile = isVolatile;
            this.tuplesStart = tuplesStart;
            this.tuplesDegree = tuplesDegree;
            this.forcedReferenceIndices = forcedReferenceIndices;
            this.returnClass = returnClass;
            this.paramClasses = paramClasses;
            // Name must be non-null here, since ToLower is called on it directly.
            this.nameLower = this.name.ToLower(CultureInfo.InvariantCulture);
            this.nameUpper = this.name.ToUpper(CultureInfo.InvariantCulture);
        }

        #endregion //Constructor

        #region CompareTo

        public int CompareTo(Function other)
        {
            // ID decides first; all add-in functions share one ID, so they are then told apart by
            // case-insensitive name and finally by workbook path.
            int difference = functionID - other.functionID;
            if (difference != 0)
                return difference;

            difference = String.Compare(name, other.name, Synetors.Documents.Core.StringUtilities.StringComparisonInvariantCultureIgnoreCase);
            if (difference != 0)
                return difference;

            difference = String.Compare(workbookPath, other.workbookPath, Synetors.Documents.Core.StringUtilities.StringComparisonInvariantCultureIgnoreCase);
            return difference;
        }

        #endregion //CompareTo

        #region Methods

        #region AddFunctionToMap (STATIC)

        private static void AddFunctionToMap(Function function, Dictionary<Int32, List<Function>> map)
        {
            List<Function> list;
            // Each bucket is keyed by name length and starts with capacity one; a function with a
            // duplicate name is appended, not rejected.
            if (!map.TryGetValue(function.Name.Length, out list))
            {
                list = new List<Function>(1);
                map.Add(function.Name.Length, list);
            }

            list.Add(function);
        }

        #endregion //AddFunctionToMap (STATIC)

        #region GetExpectedParameterClass

        public virtual FN.TokenClass GetExpectedParameterClass(int index)
        {
            if (index < this.paramClasses.Length)
            {
                return paramClasses[index];
            }
            // The cycling rule applies only when paramClasses ends exactly one tuple past tuplesStart.
            // Otherwise every extra argument reuses the last class.
            if (this.tuplesDegree > 1 && this.paramClasses.Length == this.tuplesStart + this.tuplesDegree)
            {
                // Example: tuplesStart 1, tuplesDegree 2, three classes; index 4 gives 3 - 2 + (3
                // % 2) = 2, and index 5 gives 1 + (4 % 2) = 1, so the last two classes alternate.
                return this.paramClasses[this.paramClasses.Length - this.tuplesDegree + ((index - this.tuplesStart) % this.tuplesDegree)];
            }
            return this.paramClasses[this.paramClasses.Length - 1];
        }

        #endregion //GetExpectedParameterClass

        #region GetMaxParams

        public byte GetMaxParams(WorkbookFormat format)
        {
            // The cap is REPTFunctionID for 2003 formats and AddInFunctionID for the others, both
            // read as byte counts.
            byte realMaxParams = Utilities.Is2003Format(format) ? (byte)REPTFunctionID : (byte)AddInFunctionID;

            // A maxParams of -1 marks an open-ended tuple list, so the limit is computed from the
            // format cap instead of stored.
            if (this.maxParams == -1)
            {
                // Resolve tuples
                Debug.Assert(this.IsFuncV, "Function does not have tuples");
                // Count starts at the cap minus TuplesStart and is lowered to the nearest multiple
                // of TuplesDegree; with a cap of 30, TuplesStart 1 and TuplesDegree 2 it goes 29
                // to 28.
                int count = realMaxParams - this.TuplesStart;
                while ((count % this.TuplesDegree) != 0) count--;
                return (byte)count;
            }

            // A fixed maximum is clamped to the format cap.
            return (byte)Math.Min(realMaxParams, this.maxParams);
        }

        #endregion //GetMaxParams

        #endregion //Methods

        #region Properties

        public int ID
        {
            get { return this.functionID; }
        }

        public bool IsAddIn
        {
            get { return this.functionID == AddInFunctionID; }
        }

        public bool IsExcel2007OnlyFunction
        {
            get { return this.isExcel2007OnlyFunction; }
        }

        public bool IsFuncV
        {
            get
            {
                // True for every add-in and for any function whose minimum and maximum differ,
                // which includes the open-ended maxParams of -1.
                return this.functionID == AddInFunctionID || this.minParams != this.maxParams;
            }
        }

        public bool IsOptimizableSelector
        {
            // Only ID 1 and CHOOSEFunctionID qualify.
            get { return this.functionID == 1 || this.functionID == CHOOSEFunctionID; }
        }

        internal bool IsUnknownAddInFunction
        {
            get { return this.isUnknownAddInFunction; }
        }

        public bool IsVolatile
        {
            get { return this.isVolatile; }
        }

        public int[] ForcedReferenceIndices
        {
            get { return this.forcedReferenceIndices; }
        }

        internal bool MayUseDynamicReferences
        {
            get
            {
                // Only the listed IDs return true; every other ID, including the add-in ID,
                // returns false.
                switch (this.functionID)
                {
                    case 1:   // IF
                    case 28:  // LOOKUP
                    case 64:  // MATCH
                    case 100: // CHOOSE
                    case 101: // HLOOKUP
                    case 102: // VLOOKUP
                    case 345: // SUMIF
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Minimum number of parameters for this function.
        /// </summary>
        public byte MinParams
        {
            get { return this.minParams; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public bool NeedsConflictFunctionPrefix
        {
            // Set only for constructor ID -4.
            get { return this.needsConflictPrefix; }
        }

        public bool NeedsFutureFunctionPrefix
        {
            // Set for constructor IDs -2, -3 and -4.
            get { return this.needsFutureFunctionPrefix; }
        }

        public FN.TokenClass ReturnClass
        {
            get { return this.returnClass; }
        }

        public int TuplesDegree
        {
            get { return this.tuplesDegree; }
        }

        public int TuplesStart
        {
            get { return this.tuplesStart; }
        }

        public string WorkbookPath
        {
            // Holds "<AddInFunctions>" for functions built with a negative ID, and is the last key
            // CompareTo uses.
            get { return this.workbookPath; }
        }

        #endregion //Properties
    }
}
