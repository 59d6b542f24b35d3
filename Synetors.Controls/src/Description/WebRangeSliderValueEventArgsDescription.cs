/*
 * Describes the event arguments that carry a range slider value. The single Detail property holds
 * a WebRangeSliderValueDescription and is marked dirty under "Detail" when assigned.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows.Markup;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.Description;
    
    
    [DontObfuscate()]
    [DontHide()]
    public class WebRangeSliderValueEventArgsDescription : Synetors.Controls.Description.Description
    {
        
        /* Type 'RangeSliderValueEventArgs' */
        public virtual string Type
        { 
            get
            {
                return "WebRangeSliderValueEventArgs";
            }
        }
        
        private WebRangeSliderValueDescription _detail;
        public WebRangeSliderValueEventArgsDescription()
        {
        }
        
        [ClientName("detail")]
        public WebRangeSliderValueDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                // The reference is stored as given. A null Detail is accepted and still marks the
                // property dirty.
                _detail = value;
                this.MarkDirty("Detail");
            }
        }
    }
}
