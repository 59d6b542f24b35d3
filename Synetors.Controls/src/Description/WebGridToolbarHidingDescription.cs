/*
 * Describes the grid toolbar hiding directive. It adds no properties to
 * WebBaseToolbarColumnActionsDirectiveDescription and only overrides Type with the key its
 * metadata registers under.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridToolbarHidingDescription : WebBaseToolbarColumnActionsDirectiveDescription 
    {
        public override string Type 
        {
            get 
            {
                return "WebGridToolbarHiding";
            }
        }
        public WebGridToolbarHidingDescription() : base () 
        {
        }
    }
}
