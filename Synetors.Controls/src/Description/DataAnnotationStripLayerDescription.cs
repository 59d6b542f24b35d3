/*
 * Describes a DataAnnotationStripLayer as a settable object derived from the range-layer
 * description. It adds twelve string properties: start and end value and label member paths, a
 * center label member path, a display mode for each of the three labels, and four badge member
 * paths. Each setter stores its value in the matching field, then calls MarkDirty with the
 * property name, the same string the strip metadata uses as a key. ClientName supplies the
 * camelCase name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class DataAnnotationStripLayerDescription : DataAnnotationRangeLayerDescription
    {
        /// <summary>
        /// All twelve fields are strings that start null until set, and this class does not check
        /// them against any list.
        /// </summary>
        private string _startValueMemberPath;
        private string _startLabelMemberPath;
        /// <summary>
        /// Held as a string even though the metadata declares a DataAnnotationDisplayMode with
        /// seven names; a value such as "DataValue" is stored exactly as given.
        /// </summary>
        private string _startLabelDisplayMode;
        private string _endValueMemberPath;
        private string _endLabelMemberPath;
        private string _endLabelDisplayMode;
        /// <summary>
        /// The center has a label path and a display mode but no value path, which matches the
        /// metadata: it has no CenterValueMemberPath key.
        /// </summary>
        private string _centerLabelMemberPath;
        private string _centerLabelDisplayMode;
        /// <summary>
        /// These four badge paths are declared separately here and in the slice description, so a
        /// change to one class does not reach the other.
        /// </summary>
        private string _annotationBadgeEnabledMemberPath;
        private string _annotationBadgeBackgroundMemberPath;
        private string _annotationBadgeOutlineMemberPath;
        private string _annotationBadgeImageMemberPath;
        /// <summary>
        /// Gets the string 'DataAnnotationStripLayer'.
        /// </summary>
        public override string Type
        {
            // Must stay equal to the name the strip metadata registers, so that the instance
            // matches its registered constructor and metadata.
            get { return "DataAnnotationStripLayer"; }
        }

        /// <summary>
        /// Instantiates an instance of <see cref="DataAnnotationStripLayerDescription"/>.
        /// </summary>
        public DataAnnotationStripLayerDescription()
            : base()
        {
        }

        #region Properties
        [ClientName("startValueMemberPath")]
        public string StartValueMemberPath
        {
            get { return this._startValueMemberPath; }
            set
            {
                // For example, assigning "Start" stores it and calls
                // MarkDirty("StartValueMemberPath"). MarkDirty runs on every set, even when the
                // value is unchanged.
                this._startValueMemberPath = value; MarkDirty("StartValueMemberPath");
            }
        }

        [ClientName("startLabelMemberPath")]
        public string StartLabelMemberPath
        {
            get { return this._startLabelMemberPath; }
            set
            {
                this._startLabelMemberPath = value; MarkDirty("StartLabelMemberPath");
            }
        }

        [ClientName("startLabelDisplayMode")]
        public string StartLabelDisplayMode
        {
            get { return this._startLabelDisplayMode; }
            set
            {
                // As with the other mode setters, nothing is parsed here: "Hidden" and a
                // misspelled name are both stored and marked dirty alike.
                this._startLabelDisplayMode = value; MarkDirty("StartLabelDisplayMode");
            }
        }

        [ClientName("endValueMemberPath")]
        public string EndValueMemberPath
        {
            get { return this._endValueMemberPath; }
            set
            {
                this._endValueMemberPath = value; MarkDirty("EndValueMemberPath");
            }
        }

        [ClientName("endLabelMemberPath")]
        public string EndLabelMemberPath
        {
            get { return this._endLabelMemberPath; }
            set
            {
                this._endLabelMemberPath = value; MarkDirty("EndLabelMemberPath");
            }
        }

        [ClientName("endLabelDisplayMode")]
        public string EndLabelDisplayMode
        {
            get { return this._endLabelDisplayMode; }
            set
            {
                this._endLabelDisplayMode = value; MarkDirty("EndLabelDisplayMode");
            }
        }

        [ClientName("centerLabelMemberPath")]
        public string CenterLabelMemberPath
        {
            get { return this._centerLabelMemberPath; }
            set
            {
                this._centerLabelMemberPath = value; MarkDirty("CenterLabelMemberPath");
            }
        }

        [ClientName("centerLabelDisplayMode")]
        public string CenterLabelDisplayMode
        {
            get { return this._centerLabelDisplayMode; }
            set
            {
                this._centerLabelDisplayMode = value; MarkDirty("CenterLabelDisplayMode");
            }
        }

        [ClientName("annotationBadgeEnabledMemberPath")]
        public string AnnotationBadgeEnabledMemberPath
        {
            get { return this._annotationBadgeEnabledMemberPath; }
            set
            {
                this._annotationBadgeEnabledMemberPath = value; MarkDirty("AnnotationBadgeEnabledMemberPath");
            }
        }

        [ClientName("annotationBadgeBackgroundMemberPath")]
        public string AnnotationBadgeBackgroundMemberPath
        {
            get { return this._annotationBadgeBackgroundMemberPath; }
            set
            {
                this._annotationBadgeBackgroundMemberPath = value; MarkDirty("AnnotationBadgeBackgroundMemberPath");
            }
        }

        [ClientName("annotationBadgeOutlineMemberPath")]
        public string AnnotationBadgeOutlineMemberPath
        {
            get { return this._annotationBadgeOutlineMemberPath; }
            set
            {
                this._annotationBadgeOutlineMemberPath = value; MarkDirty("AnnotationBadgeOutlineMemberPath");
            }
        }

        [ClientName("annotationBadgeImageMemberPath")]
        public string AnnotationBadgeImageMemberPath
        {
            get { return this._annotationBadgeImageMemberPath; }
            set
            {
                this._annotationBadgeImageMemberPath = value; MarkDirty("AnnotationBadgeImageMemberPath");
            }
        }




        #endregion // Properties
    }
}
