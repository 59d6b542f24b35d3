/*
 * Describes a proportional category angle axis. It extends CategoryAngleAxisDescription with a
 * value member path and three settings for an others category: a numeric threshold, a type and a
 * text. Each setter writes its backing field and then calls MarkDirty with the C# property name,
 * so the base class records which members were assigned. The Type override replaces the base type
 * string with ProportionalCategoryAngleAxis, which matches the key its metadata class registers
 * under.
 */
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ProportionalCategoryAngleAxisDescription : CategoryAngleAxisDescription
    {
        private string _valueMemberPath;
        /// <summary>
        /// Defaults to 0.0 until set. The setter takes any double, negative values and NaN
        /// included, with no range check.
        /// </summary>
        private double _othersCategoryThreshold;
        /// <summary>
        /// Stored as a plain string; the metadata lists two names for it, Number and Percent.
        /// </summary>
        private string _othersCategoryType;
        private string _othersCategoryText;

        public ProportionalCategoryAngleAxisDescription()
        {}
    
        public override string Type
        {
            get { return "ProportionalCategoryAngleAxis"; }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("valueMemberPath")]
        public string ValueMemberPath
        {
            get
            {
                return _valueMemberPath;
            }
            set
            {
                _valueMemberPath = value;
                this.MarkDirty("ValueMemberPath");
            }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("othersCategoryThreshold")]
        public double OthersCategoryThreshold
        {
            get
            {
                return _othersCategoryThreshold;
            }
            set
            {
                // Like the other setters, this marks the property dirty even when the new value
                // equals the old one.
                _othersCategoryThreshold = value;
                this.MarkDirty("OthersCategoryThreshold");
            }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("othersCategoryType")]
        public string OthersCategoryType
        {
            get
            {
                return _othersCategoryType;
            }
            set
            {
                _othersCategoryType = value;
                this.MarkDirty("OthersCategoryType");
            }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("othersCategoryText")]
        public string OthersCategoryText
        {
            get
            {
                return _othersCategoryText;
            }
            set
            {
                _othersCategoryText = value;
                this.MarkDirty("OthersCategoryText");
            }
        }
    }
}
