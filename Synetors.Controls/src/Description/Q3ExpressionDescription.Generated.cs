/*
 * Describes the Q3Expression as a WrapperExpressionDescription with no properties of its own,
 * adding only two static marshal-by-value fields and a Type override.
 */
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class Q3ExpressionDescription : WrapperExpressionDescription
    {
        
        /// <summary>
        /// A static marker set to true; the alias field below holds Q3Expression, the same string
        /// Type returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;
        
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "Q3Expression";
        
        public Q3ExpressionDescription()
        {}
    
        public override string Type
        {
            get { return "Q3Expression"; }
        }
    }
}
