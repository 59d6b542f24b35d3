/*
 * Describes a strip annotation by adding start and end settings to the inherited shape-annotation
 * properties. Each end has a numeric value, a label string, three color strings for label text,
 * background and border, and its own value display mode. As in the base class, each setter writes
 * its field and then calls MarkDirty with the C# property name. That name is also the key in
 * UserStripAnnotationDescriptionMetadata.
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Windows;
    using Synetors;
    using System;
    [DontObfuscate, DontHide]
    public class UserStripAnnotationDescription : UserShapeAnnotationDescription
    {
        /// <summary>
        /// This description reports "UserStripAnnotation", the same name its metadata class
        /// registers a constructor under.
        /// </summary>
        public override string Type{ get { return "UserStripAnnotation"; } }
        /// <summary>
        /// StartValue and EndValue are independent doubles with no ordering check, so a start of 10
        /// and an end of 5 are stored as given. Both are 0 until assigned.
        /// </summary>
        private double _startValue;
        [ClientName("startValue")]
        public double StartValue
        {
            get
            {
                return this._startValue;
            }
            set
            {
                this._startValue = value;
                // MarkDirty is called on each assignment even when the value does not change;
                // setting StartValue to 3 twice calls MarkDirty twice.
                MarkDirty("StartValue");
            }
        }
        private string _startLabel;
        [ClientName("startLabel")]
        public string StartLabel
        {
            get
            {
                return this._startLabel;
            }
            set
            {
                this._startLabel = value;
                MarkDirty("StartLabel");
            }
        }
        /// <summary>
        /// The three start label colors are strings here but Brush in the metadata. The end side
        /// mirrors them with EndLabelColor, EndLabelBackground and EndLabelBorderColor.
        /// </summary>
        private string _startLabelColor;
        [ClientName("startLabelColor")]
        public string StartLabelColor
        {
            get
            {
                return this._startLabelColor;
            }
            set
            {
                this._startLabelColor = value;
                MarkDirty("StartLabelColor");
            }
        }
        private string _startLabelBackground;
        [ClientName("startLabelBackground")]
        public string StartLabelBackground
        {
            get
            {
                return this._startLabelBackground;
            }
            set
            {
                this._startLabelBackground = value;
                MarkDirty("StartLabelBackground");
            }
        }
        private string _startLabelBorderColor;
        [ClientName("startLabelBorderColor")]
        public string StartLabelBorderColor
        {
            get
            {
                return this._startLabelBorderColor;
            }
            set
            {
                this._startLabelBorderColor = value;
                MarkDirty("StartLabelBorderColor");
            }
        }
        private double _endValue;
        [ClientName("endValue")]
        public double EndValue
        {
            get
            {
                return this._endValue;
            }
            set
            {
                this._endValue = value;
                MarkDirty("EndValue");
            }
        }
        private string _endLabel;
        [ClientName("endLabel")]
        public string EndLabel
        {
            get
            {
                return this._endLabel;
            }
            set
            {
                this._endLabel = value;
                MarkDirty("EndLabel");
            }
        }
        private string _endLabelColor;
        [ClientName("endLabelColor")]
        public string EndLabelColor
        {
            get
            {
                return this._endLabelColor;
            }
            set
            {
                this._endLabelColor = value;
                MarkDirty("EndLabelColor");
            }
        }
        private string _endLabelBackground;
        [ClientName("endLabelBackground")]
        public string EndLabelBackground
        {
            get
            {
                return this._endLabelBackground;
            }
            set
            {
                this._endLabelBackground = value;
                MarkDirty("EndLabelBackground");
            }
        }
        private string _endLabelBorderColor;
        [ClientName("endLabelBorderColor")]
        public string EndLabelBorderColor
        {
            get
            {
                return this._endLabelBorderColor;
            }
            set
            {
                this._endLabelBorderColor = value;
                MarkDirty("EndLabelBorderColor");
            }
        }
        /// <summary>
        /// Start and end each take their own display mode, with the same seven allowed names as the
        /// inherited ValueDisplayMode, which stays available alongside them.
        /// </summary>
        private string _startValueDisplayMode;
        [ClientName("startValueDisplayMode")]
        public string StartValueDisplayMode
        {
            get
            {
                return this._startValueDisplayMode;
            }
            set
            {
                this._startValueDisplayMode = value;
                // Marked under its own name, so a change here is reported apart from the inherited
                // ValueDisplayMode.
                MarkDirty("StartValueDisplayMode");
            }
        }
        private string _endValueDisplayMode;
        [ClientName("endValueDisplayMode")]
        public string EndValueDisplayMode
        {
            get
            {
                return this._endValueDisplayMode;
            }
            set
            {
                this._endValueDisplayMode = value;
                MarkDirty("EndValueDisplayMode");
            }
        }
        /// <summary>
        /// The same static pair as in the base class, with the alias matching this class's Type
        /// string.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "UserStripAnnotation";
    }
}
#pragma warning restore 1591
