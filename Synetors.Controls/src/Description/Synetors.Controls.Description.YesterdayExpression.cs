/*
 * A concrete wrapper expression that adds no fields. It only reports "YesterdayExpression" as its
 * type, the name its metadata class registers the factory under, and keeps a public parameterless
 * constructor for that factory.
 */
using Synetors.HummingbirdWrapper;
using Synetors.Controls.Grids;
using Synetors.WebHummingbird.Controls.Grids;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide()]
    [DontObfuscate()]
    public class YesterdayExpressionDescription : WrapperExpressionDescription
    {
        [DontObfuscate()]
        private static bool __marshalByValue = true;
        [DontObfuscate()]
        private static string __marshalByValueAlias = "YesterdayExpression";
        public override string Type
        {
            get
            {
                return "YesterdayExpression";
            }
        }
            
        public YesterdayExpressionDescription()
        {
        }
    }
}
