using System;

namespace Synetors.Documents.OfficeOpenXml.Word
{
    /// <summary>
    /// The kind of a formatting switch: \@ (date and time), \# (numeric) or \* (general).
    /// </summary>
    internal enum FormattingCategory
    {
        General,
        DateAndTime,
        Numeric
    }

    /// <summary>
    /// How a field's result keeps its formatting when the field is updated.
    /// </summary>
    internal enum FormattingType
    {
        None,
        /// <summary>
        /// \* MERGEFORMAT: the formatting of the previous result is kept.
        /// </summary>
        PreserveFormattingDuringFieldUpdates
    }

    /// <summary>
    /// A Word field read from its instruction text by FieldParser. The parser hands each switch
    /// it reads to the field in the order written.
    /// </summary>
    internal abstract class Field
    {
        public FormattingType FormattingType { get; set; }

        /// <summary>
        /// A switch of the field's own (its name without the backslash, and its argument or null).
        /// Switches the field does not know are ignored.
        /// </summary>
        public virtual void ApplyFieldSpecificSwitch(string switchType, string argument)
        {
        }

        public void ApplyFormattingSwitch(FormattingCategory category, string argument)
        {
            if (category == FormattingCategory.General && string.Equals(argument, "MERGEFORMAT", StringComparison.OrdinalIgnoreCase))
                this.FormattingType = FormattingType.PreserveFormattingDuringFieldUpdates;
        }
    }

    /// <summary>
    /// HYPERLINK "target" [\o "screen tip"].
    /// </summary>
    internal class HyperlinkField : Field
    {
        public HyperlinkField(string uri)
        {
            this.Uri = uri;
        }

        public string Uri { get; set; }

        public string ScreenTip { get; set; }

        public override void ApplyFieldSpecificSwitch(string switchType, string argument)
        {
            if (switchType == "o")
                this.ScreenTip = argument;
        }
    }

    /// <summary>
    /// INCLUDEPICTURE "file" [\d: the picture data is not stored in the document].
    /// </summary>
    internal class IncludePictureField : Field
    {
        public IncludePictureField(string pictureLocation)
        {
            this.PictureLocation = pictureLocation;
        }

        public string PictureLocation { get; set; }

        public bool ExcludeGraphicsData { get; set; }

        public override void ApplyFieldSpecificSwitch(string switchType, string argument)
        {
            if (switchType == "d")
                this.ExcludeGraphicsData = true;
        }
    }

    /// <summary>
    /// SHAPE, which takes no argument.
    /// </summary>
    internal class ShapeField : Field
    {
    }
}
