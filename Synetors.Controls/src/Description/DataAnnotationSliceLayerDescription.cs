/*
 * Describes a DataAnnotationSliceLayer as a settable object that inherits the shape-layer
 * description and adds six string member paths, each backed by a private field. Every setter
 * stores the value and then calls MarkDirty with the property's own name, which is the same key
 * the slice metadata dictionary uses. ClientName supplies the camelCase name of each property.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class DataAnnotationSliceLayerDescription : DataAnnotationShapeLayerDescription
    {
        /// <summary>
        /// Member paths are plain strings and start null. No setter validates or trims them, and
        /// setting the same value again still marks the property dirty.
        /// </summary>
        private string _annotationValueMemberPath;
        private string _annotationLabelMemberPath;
        private string _annotationBadgeEnabledMemberPath;
        private string _annotationBadgeBackgroundMemberPath;
        private string _annotationBadgeOutlineMemberPath;
        private string _annotationBadgeImageMemberPath;
        /// <summary>
        /// Gets the string 'DataAnnotationSliceLayer'.
        /// </summary>
        public override string Type
        {
            // Returns the same name the slice metadata passes to RegisterDescriptionConstructor
            // and context.Register, which ties an instance to its registered metadata.
            get { return "DataAnnotationSliceLayer"; }
        }

        /// <summary>
        /// Instantiates an instance of <see cref="DataAnnotationSliceLayerDescription"/>.
        /// </summary>
        public DataAnnotationSliceLayerDescription()
            : base()
        {
        }

        #region Properties
        [ClientName("annotationValueMemberPath")]
        public string AnnotationValueMemberPath
        {
            get { return this._annotationValueMemberPath; }
            set
            {
                // For example, setting "Price" stores it and calls
                // MarkDirty("AnnotationValueMemberPath"). Renaming the property without changing
                // this string, the ClientName and the metadata key would put the four out of step.
                this._annotationValueMemberPath = value; MarkDirty("AnnotationValueMemberPath");
            }
        }

        [ClientName("annotationLabelMemberPath")]
        public string AnnotationLabelMemberPath
        {
            get { return this._annotationLabelMemberPath; }
            set
            {
                this._annotationLabelMemberPath = value; MarkDirty("AnnotationLabelMemberPath");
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
