/*
 * Describes the two-number value of a range slider, Lower and Upper. Each is stored in a backing
 * field and marked dirty under its property name when set. Either value may be set in any order
 * and to any double, because the setters never compare the two.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows.Markup;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.Description;
    
    
    [DontObfuscate()]
    [DontHide()]
    public class WebRangeSliderValueDescription : Synetors.Controls.Description.Description
    {
        
        /// <summary>
        /// These fields mirror the __marshalByValue entry in
        /// WebRangeSliderValueDescriptionMetadata. The alias equals that metadata's qualified name,
        /// RangeSliderValue.
        /// </summary>
        [DontObfuscate()]
        private static bool __marshalByValue = true;
        
        [DontObfuscate()]
        private static string __marshalByValueAlias = "RangeSliderValue";
        
        /* Type 'RangeSliderValue' */
        public virtual string Type
        { 
            get
            {
                return "WebRangeSliderValue";
            }
        }
        
        private double _lower;
        private double _upper;
        public WebRangeSliderValueDescription()
        {
        }
        
        [ClientName("lower")]
        public double Lower
        {
            get
            {
                return _lower;
            }
            set
            {
                // Stored as given, with no equality check, so every assignment marks Lower dirty.
                _lower = value;
                this.MarkDirty("Lower");
            }
        }
        
        [ClientName("upper")]
        public double Upper
        {
            get
            {
                return _upper;
            }
            set
            {
                _upper = value;
                this.MarkDirty("Upper");
            }
        }
    }
}
