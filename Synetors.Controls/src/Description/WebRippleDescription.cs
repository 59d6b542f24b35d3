/*
 * Describes the ripple, a type with no properties. Its Type string is the key
 * WebRippleDescriptionMetadata uses for the constructor delegate and metadata.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows.Markup;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.Description;
    
    
    [DontObfuscate()]
    [DontHide()]
    public class WebRippleDescription : Synetors.Controls.Description.Description
    {
        
        /* Type 'Ripple' */
        public virtual string Type
        { 
            get
            {
                return "WebRipple";
            }
        }
        
        public WebRippleDescription()
        {
        }
    }
}
