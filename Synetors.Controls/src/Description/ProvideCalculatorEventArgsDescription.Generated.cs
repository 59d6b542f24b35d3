/*
 * Describes the calculator-providing event args as a description with no properties; Type returns
 * a fixed string that matches its metadata registration key.
 */
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ProvideCalculatorEventArgsDescription : Description
    {
        public ProvideCalculatorEventArgsDescription()
        {}
    
        public virtual string Type
        {
            get { return "ProvideCalculatorEventArgs"; }
        }
    }
}
