/*
 * Describes the Q2Expression as a WrapperExpressionDescription with no properties of its own,
 * adding only two static marshal-by-value fields and a Type override.
 */
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class Q2ExpressionDescription : WrapperExpressionDescription
    {
        
        /// <summary>
        /// A static marker set to true; the alias field below repeats the Type string,
        /// Q2Expression.
        /// </summary>
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;
        
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "Q2Expression";
        
        public Q2ExpressionDescription()
        {}
    
        public override string Type
        {
            get { return "Q2Expression"; }
        }
    }
}
