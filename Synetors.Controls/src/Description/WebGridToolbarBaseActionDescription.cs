/*
 * Abstract root for toolbar actions; it adds no properties and reports WebGridToolbarBaseAction
 * unless a subclass such as WebGridToolbarAdvancedFilteringDescription overrides Type.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public abstract class WebGridToolbarBaseActionDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type
        {
            get
            {
                return "WebGridToolbarBaseAction";
            }
        }

        public WebGridToolbarBaseActionDescription()
        {
        }
    }
}
