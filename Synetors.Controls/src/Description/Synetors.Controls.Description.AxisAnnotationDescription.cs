/*
 * Holds the settable state of one axis annotation as a flat set of properties that a
 * TypeDescriptionContext can create and fill by name. Each setter stores the value in its backing
 * field and then calls the base class's MarkDirty with the property's C# name. That name is also
 * the key AxisAnnotationDescriptionMetadata uses for the property's type string, so the two files
 * must change together when a property is added or renamed. Setters do no validation and no
 * equality check, so assigning the same value again still marks the property dirty. Each property
 * also carries a ClientName attribute with its camel-case form.
 */
using Synetors.HummingbirdWrapper;
using Synetors.Controls.Charts;
using Synetors.WebHummingbird.Controls.Charts;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide()]
    [DontObfuscate()]
    public class AxisAnnotationDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Fields start at the CLR defaults: null for the strings, the array and the value, 0 for
        /// the doubles and false for the flags. They change only through the matching setter.
        /// </summary>
        object _value;
        string _text;
        double _backgroundCornerRadius;
        string _labelFormat;
        FormatSpecifierDescription[] _labelFormatSpecifiers;
        string _formatLabelRef;
        string _textColor;
        string _background;
        string _outline;
        double _strokeThickness;
        double _backgroundPaddingLeft;
        double _backgroundPaddingTop;
        double _backgroundPaddingRight;
        double _backgroundPaddingBottom;
        bool _isPillShaped;
        bool _isBadgeEnabled;
        string _badgeBackground;
        string _badgeOutline;
        double _badgeOutlineThickness;
        double _badgeCornerRadius;
        double _badgeMargin;
        double _badgeSize;
        string _badgeImagePath;
        /// <summary>
        /// Returns the fixed string "AxisAnnotation", the same name
        /// AxisAnnotationDescriptionMetadata.Register uses for the factory and the metadata map. An
        /// override changes the name this object reports but not the key it was registered under.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "AxisAnnotation";
            }
        }
            
        /// <summary>
        /// Sets nothing and calls no MarkDirty, so a new instance has no dirty properties until a
        /// setter runs. The factory lambda in the metadata class calls this parameterless form.
        /// </summary>
        public AxisAnnotationDescription()
        {
        }
        
        /// <summary>
        /// Typed as object, so any boxed value, string or null can be assigned. The metadata
        /// records its type only as "Unknown", plus per-platform primitive hints.
        /// </summary>
        [ClientName("value")]
        public object Value
        {
            get
            {
                return this._value;
            }
            set
            { 
                this._value = value;
                // The string passed here must match the property name exactly, because "Value" is
                // also the metadata key. A typo would mark a name that has no metadata entry.
                MarkDirty("Value");
            }
        }
        
        [ClientName("text")]
        public string Text
        {
            get
            {
                return this._text;
            }
            set
            { 
                this._text = value;
                MarkDirty("Text");
            }
        }
        
        [ClientName("backgroundCornerRadius")]
        public double BackgroundCornerRadius
        {
            get
            {
                return this._backgroundCornerRadius;
            }
            set
            { 
                this._backgroundCornerRadius = value;
                MarkDirty("BackgroundCornerRadius");
            }
        }
        
        [ClientName("labelFormat")]
        public string LabelFormat
        {
            get
            {
                return this._labelFormat;
            }
            set
            { 
                this._labelFormat = value;
                MarkDirty("LabelFormat");
            }
        }
        
        /// <summary>
        /// Only assigning a new array goes through this setter. Changing elements of the stored
        /// array in place does not call MarkDirty, so reassign the array to have the change
        /// recorded.
        /// </summary>
        [ClientName("labelFormatSpecifiers")]
        public FormatSpecifierDescription[] LabelFormatSpecifiers
        {
            get
            {
                return this._labelFormatSpecifiers;
            }
            set
            { 
                this._labelFormatSpecifiers = value;
                MarkDirty("LabelFormatSpecifiers");
            }
        }
        
        /// <summary>
        /// Held as a plain string, while the metadata types it as a MethodRef, so the value names a
        /// method rather than holding a delegate.
        /// </summary>
        [ClientName("formatLabelRef")]
        public string FormatLabelRef
        {
            get
            {
                return this._formatLabelRef;
            }
            set
            { 
                this._formatLabelRef = value;
                MarkDirty("FormatLabelRef");
            }
        }
        
        /// <summary>
        /// Colors are kept as strings, and the metadata marks TextColor, Background and Outline as
        /// Brush. Any conversion from the text happens outside this class.
        /// </summary>
        [ClientName("textColor")]
        public string TextColor
        {
            get
            {
                return this._textColor;
            }
            set
            { 
                this._textColor = value;
                MarkDirty("TextColor");
            }
        }
        
        [ClientName("background")]
        public string Background
        {
            get
            {
                return this._background;
            }
            set
            { 
                this._background = value;
                MarkDirty("Background");
            }
        }
        
        [ClientName("outline")]
        public string Outline
        {
            get
            {
                return this._outline;
            }
            set
            { 
                this._outline = value;
                MarkDirty("Outline");
            }
        }
        
        [ClientName("strokeThickness")]
        public double StrokeThickness
        {
            get
            {
                return this._strokeThickness;
            }
            set
            { 
                this._strokeThickness = value;
                MarkDirty("StrokeThickness");
            }
        }

        /// <summary>
        /// The four padding sides are independent doubles, each with its own dirty mark. Setting
        /// only one side leaves the other three at 0 and unmarked.
        /// </summary>
        [ClientName("backgroundPaddingLeft")]
        public double BackgroundPaddingLeft
        {
            get
            {
                return this._backgroundPaddingLeft;
            }
            set
            {
                this._backgroundPaddingLeft = value;
                MarkDirty("BackgroundPaddingLeft");
            }
        }

        [ClientName("backgroundPaddingTop")]
        public double BackgroundPaddingTop
        {
            get
            {
                return this._backgroundPaddingTop;
            }
            set
            {
                this._backgroundPaddingTop = value;
                MarkDirty("BackgroundPaddingTop");
            }
        }

        [ClientName("backgroundPaddingRight")]
        public double BackgroundPaddingRight
        {
            get
            {
                return this._backgroundPaddingRight;
            }
            set
            {
                this._backgroundPaddingRight = value;
                MarkDirty("BackgroundPaddingRight");
            }
        }

        [ClientName("backgroundPaddingBottom")]
        public double BackgroundPaddingBottom
        {
            get
            {
                return this._backgroundPaddingBottom;
            }
            set
            {
                this._backgroundPaddingBottom = value;
                MarkDirty("BackgroundPaddingBottom");
            }
        }

        [ClientName("isPillShaped")]
        public bool IsPillShaped
        {
            get
            {
                return this._isPillShaped;
            }
            set
            {
                this._isPillShaped = value;
                MarkDirty("IsPillShaped");
            }
        }

        /// <summary>
        /// Only stores the flag. The badge properties below keep and mark their own values whether
        /// this is true or false.
        /// </summary>
        [ClientName("isBadgeEnabled")]
        public bool IsBadgeEnabled
        {
            get
            {
                return this._isBadgeEnabled;
            }
            set
            {
                this._isBadgeEnabled = value;
                MarkDirty("IsBadgeEnabled");
            }
        }

        [ClientName("badgeBackground")]
        public string BadgeBackground
        {
            get
            {
                return this._badgeBackground;
            }
            set
            {
                this._badgeBackground = value;
                MarkDirty("BadgeBackground");
            }
        }

        [ClientName("badgeOutline")]
        public string BadgeOutline
        {
            get
            {
                return this._badgeOutline;
            }
            set
            {
                this._badgeOutline = value;
                MarkDirty("BadgeOutline");
            }
        }

        [ClientName("badgeOutlineThickness")]
        public double BadgeOutlineThickness
        {
            get
            {
                return this._badgeOutlineThickness;
            }
            set
            {
                this._badgeOutlineThickness = value;
                MarkDirty("BadgeOutlineThickness");
            }
        }

        [ClientName("badgeCornerRadius")]
        public double BadgeCornerRadius
        {
            get
            {
                return this._badgeCornerRadius;
            }
            set
            {
                this._badgeCornerRadius = value;
                MarkDirty("BadgeCornerRadius");
            }
        }

        [ClientName("badgeMargin")]
        public double BadgeMargin
        {
            get
            {
                return this._badgeMargin;
            }
            set
            {
                this._badgeMargin = value;
                MarkDirty("BadgeMargin");
            }
        }

        [ClientName("badgeSize")]
        public double BadgeSize
        {
            get
            {
                return this._badgeSize;
            }
            set
            {
                this._badgeSize = value;
                MarkDirty("BadgeSize");
            }
        }

        /// <summary>
        /// Stored as given, with no check that the path exists or is well formed.
        /// </summary>
        [ClientName("badgeImagePath")]
        public string BadgeImagePath
        {
            get
            {
                return this._badgeImagePath;
            }
            set
            {
                this._badgeImagePath = value;
                MarkDirty("BadgeImagePath");
            }
        }
    }
}
