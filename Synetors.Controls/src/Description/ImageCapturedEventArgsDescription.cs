/*
 * Describes an image-captured event payload that has no properties; its one member returns
 * "ImageCapturedEventArgs", the key its metadata class registers under.
 */
namespace Synetors.Controls.Description
{
    using System;
    using Synetors;
    using System.ComponentModel;
    
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ImageCapturedEventArgsDescription : Description
    {
        public virtual string Type
        {
            get
            {
                return "ImageCapturedEventArgs";
            }
        }
        
    }
}
