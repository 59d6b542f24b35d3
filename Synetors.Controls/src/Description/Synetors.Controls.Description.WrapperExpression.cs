/*
 * Abstract base for filter expressions that wrap another expression, built on
 * FilterExpressionDescription and reporting the type name "WrapperExpression". It holds two filter
 * expressions and a property name. As in other descriptions, each setter stores its value and
 * calls MarkDirty with the matching metadata key. The shown subclasses add no state and only
 * override Type.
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
    public abstract class WrapperExpressionDescription : FilterExpressionDescription
    {
        [DontObfuscate()]
        private static bool __marshalByValue = true;
        [DontObfuscate()]
        private static string __marshalByValueAlias = "WrapperExpression";
        /// <summary>
        /// InnerExpression and Expression are separate slots that both start null. Setting one
        /// neither reads nor changes the other.
        /// </summary>
        FilterExpressionDescription _innerExpression;
        FilterExpressionDescription _expression;
        string _propertyName;
        /// <summary>
        /// The shown subclasses override this again with their own names. Because the class is
        /// abstract, it has no instances of its own.
        /// </summary>
        public override string Type
        {
            get
            {
                return "WrapperExpression";
            }
        }
            
        public WrapperExpressionDescription()
        {
        }
        
        [ClientName("innerExpression")]
        public FilterExpressionDescription InnerExpression
        {
            get
            {
                return this._innerExpression;
            }
            set
            { 
                this._innerExpression = value;
                MarkDirty("InnerExpression");
            }
        }
        
        [ClientName("expression")]
        public FilterExpressionDescription Expression
        {
            get
            {
                return this._expression;
            }
            set
            { 
                this._expression = value;
                MarkDirty("Expression");
            }
        }
        
        [ClientName("propertyName")]
        public string PropertyName
        {
            get
            {
                return this._propertyName;
            }
            set
            { 
                this._propertyName = value;
                MarkDirty("PropertyName");
            }
        }
    }
}
