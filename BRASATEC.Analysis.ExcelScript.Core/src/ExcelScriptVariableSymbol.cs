using System;

namespace BRASATEC.Analysis.ExcelScript.Core
{
    /// <summary>
    /// Represents a variable in the symbol table that can be passed into the expression evaluation or built in to the expression itself.
    /// </summary>
    public class ExcelScriptVariableSymbol
    {
        public const string RESERVED_SHARE_VALUE = "Reserved_Share_Value";
        public const string RESERVED_NETTED_SHARE_VALUE = "Reserved_Netted_Share_Value";
        public const string RESERVED_RESP_COUNT_VALUE = "Reserved_Respcount_Value";
        public const string RESERVED_MARKET_SIZE_VALUE = "Reserved_Market_Size";

        /// <summary>
        /// F, Q01, Aware, etc.
        /// </summary>
        public string Name { get; private set; }

        public ExcelScriptValueType Type { get; private set; }

        /// <summary>
        /// Defines a Name (F, Q01, Aware, etc) and a Type (Number, Text, Flag).
        /// </summary>
        public ExcelScriptVariableSymbol(string name, ExcelScriptValueType type)
        {
            this.Name = name;
            this.Type = type;
        }
    }
}
