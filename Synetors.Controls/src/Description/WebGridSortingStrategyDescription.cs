/*
 * Has no properties and only reports WebGridSortingStrategy as its type name, the key its
 * registered constructor is stored under.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public class WebGridSortingStrategyDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type
        {
            get
            {
                return "WebGridSortingStrategy";
            }
        }

        public WebGridSortingStrategyDescription()
        {
        }
    }
}
