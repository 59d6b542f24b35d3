/*
 * Describes the grid toolbar pinning directive. It adds no properties to
 * WebBaseToolbarColumnActionsDirectiveDescription and only overrides Type with the key its
 * metadata registers under.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridToolbarPinningDescription : WebBaseToolbarColumnActionsDirectiveDescription 
    {
        public override string Type 
        {
            get 
            {
                return "WebGridToolbarPinning";
            }
        }
        public WebGridToolbarPinningDescription() : base () 
        {
        }
    }
}
