/*
 * Abstract base for toolbar content items with no properties of its own; it reports
 * WebGridToolbarContent unless a subclass such as WebGridToolbarActionsDescription overrides Type.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public abstract class WebGridToolbarContentDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type
        {
            get
            {
                return "WebGridToolbarContent";
            }
        }

        public WebGridToolbarContentDescription()
        {
        }
    }
}
