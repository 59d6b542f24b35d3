/*
 * Describes an images-changed event payload that has no properties; its only member returns the
 * type string "ImagesChangedEventArgs".
 */
namespace Synetors.Controls.Description
{
    using System;
    using Synetors;
    using System.ComponentModel;
    
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ImagesChangedEventArgsDescription : Description
    {
        public virtual string Type
        {
            get
            {
                return "ImagesChangedEventArgs";
            }
        }
        
    }
}
