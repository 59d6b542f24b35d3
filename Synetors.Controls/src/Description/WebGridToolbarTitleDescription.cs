/*
 * Describes the grid toolbar title. It adds no properties to WebGridToolbarContentDescription and
 * only overrides Type with "WebGridToolbarTitle", the key its metadata class registers under.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridToolbarTitleDescription : WebGridToolbarContentDescription 
    {
        public override string Type 
        {
            get 
            {
                return "WebGridToolbarTitle";
            }
        }
        public WebGridToolbarTitleDescription() : base () 
        {
        }
    }
}
