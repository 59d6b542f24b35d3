/*
 * Extends the filter expression description with a literal value of any type and a flag that
 * leaves the value unquoted. Each setter stores its value and then calls MarkDirty.
 */
using System;

namespace Synetors.Controls.Description
{
    /// <summary>The description for LiteralFilterExpression.</summary>
    [global::System.Runtime.CompilerServices.DontHide]
    [global::System.Runtime.CompilerServices.DontObfuscate]
    public class LiteralFilterExpressionDescription : FilterExpressionDescription
    {
        /// <summary>
        /// Typed as object, so numbers, strings and null are all stored as given; the metadata tags
        /// it as Unknown.
        /// </summary>
        private object _literalValue;
        private Boolean _leaveUnquoted;

        public override String Type { get { return "LiteralFilterExpression"; } }

        /// <summary>The literalValue.</summary>
        [global::System.Runtime.CompilerServices.ClientName("literalValue")]
        public object LiteralValue { get { return _literalValue; } set { _literalValue = value; MarkDirty("LiteralValue"); } }

        /// <summary>The leaveUnquoted.</summary>
        [global::System.Runtime.CompilerServices.ClientName("leaveUnquoted")]
        public Boolean LeaveUnquoted { get { return _leaveUnquoted; } set { _leaveUnquoted = value; MarkDirty("LeaveUnquoted"); } }

    
        [global::System.Runtime.CompilerServices.DontObfuscate] private static bool __marshalByValue = true;
        [global::System.Runtime.CompilerServices.DontObfuscate] private static string  __marshalByValueAlias = "LiteralFilterExpression";
    }
}
