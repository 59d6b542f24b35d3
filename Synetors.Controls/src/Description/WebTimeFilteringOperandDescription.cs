/*
 * A filtering operand description that inherits all its properties from
 * WebBaseDateTimeFilteringOperandDescription. It only overrides Type, returning the key its
 * metadata class uses to register the factory.
 */
using System;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(SkipSuffix=true, MarshalByValueAlias="FilteringExpressionNode")]
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebTimeFilteringOperandDescription : WebBaseDateTimeFilteringOperandDescription
    {
        public override string Type
        {
            get
            {
               return "WebTimeFilteringOperand";
            }
        }
        public WebTimeFilteringOperandDescription() { }
    }
}
