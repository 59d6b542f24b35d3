/*
 * Describes the rating symbol, which has no properties of its own. Only its Type string, the key
 * WebRatingSymbolDescriptionMetadata registers it under, sets it apart.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows.Markup;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.Description;
    
    
    [DontObfuscate()]
    [DontHide()]
    public class WebRatingSymbolDescription : Synetors.Controls.Description.Description
    {
        
        /* Type 'RatingSymbol' */
        public virtual string Type
        { 
            get
            {
                return "WebRatingSymbol";
            }
        }
        
        public WebRatingSymbolDescription()
        {
        }
    }
}
