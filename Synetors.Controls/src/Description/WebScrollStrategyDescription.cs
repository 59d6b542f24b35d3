/*
 * Names the WebScrollStrategy type for description lookup; it has no properties of its own beyond
 * Type.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class WebScrollStrategyDescription : Description
    {
        virtual public string Type
        {
            get
            {
                return "WebScrollStrategy";
            }
        }
    }
}
