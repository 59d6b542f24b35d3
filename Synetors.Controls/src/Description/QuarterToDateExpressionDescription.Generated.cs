/*
 * Describes the QuarterToDateExpression as a WrapperExpressionDescription with no properties of
 * its own, adding only two static marshal-by-value fields and a Type override.
 */
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class QuarterToDateExpressionDescription : WrapperExpressionDescription
    {
        
        /// <summary>
        /// A static marker set to true; the alias field below holds QuarterToDateExpression, the
        /// same string Type returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;
        
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "QuarterToDateExpression";
        
        public QuarterToDateExpressionDescription()
        {}
    
        public override string Type
        {
            get { return "QuarterToDateExpression"; }
        }
    }
}
