/*
 * Describes the arguments of a data annotation styling event as a settable object that derives
 * directly from Description. It carries the shape brush and outline as strings, three doubles for
 * opacities and thickness, two visibility flags, start, end and center label strings, and a nested
 * overlay-text description. Each setter stores the value and calls MarkDirty with the property
 * name, matching the keys in the style-event metadata.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class DataAnnotationStyleEventArgsDescription : Description
    {
        /// <summary>
        /// Brushes are kept as strings while the metadata types these keys as Brush; this class
        /// does no conversion.
        /// </summary>
        private string _shapeBrush;
        private string _shapeOutline;
        /// <summary>
        /// Numeric fields default to 0 and the flags to false, so a new instance reports
        /// ShapeVisible and AnnotationVisible as false until they are set.
        /// </summary>
        private double _shapeBrushOpacity;
        private double _shapeOutlineOpacity;
        private double _shapeThickness;
        private bool _shapeVisible;
        private bool _annotationVisible;
        private string _labelStart;
        private string _labelEnd;
        private string _labelCenter;
        /// <summary>
        /// Holds a reference to a separate description. Overlay's setter marks only "Overlay"
        /// dirty, so this class does not flag later changes made inside the nested object.
        /// </summary>
        private OverlayTextUpdatingEventArgsDescription _overlay;
        /// <summary>
        /// Gets the string 'DataAnnotationStyleEventArgs'.
        /// </summary>
        public virtual string Type
        {
            // Returns the name under which the style-event metadata registers this description's
            // constructor and dictionary.
            get { return "DataAnnotationStyleEventArgs"; }
        }

        /// <summary>
        /// Instantiates an instance of <see cref="DataAnnotationStyleEventArgsDescription"/>.
        /// </summary>
        public DataAnnotationStyleEventArgsDescription()
            : base()
        {
        }

        #region Properties
        [ClientName("shapeBrush")]
        public string ShapeBrush
        {
            get { return this._shapeBrush; }
            set
            {
                this._shapeBrush = value; MarkDirty("ShapeBrush");
            }
        }

        [ClientName("shapeOutline")]
        public string ShapeOutline
        {
            get { return this._shapeOutline; }
            set
            {
                this._shapeOutline = value; MarkDirty("ShapeOutline");
            }
        }

        [ClientName("shapeBrushOpacity")]
        public double ShapeBrushOpacity
        {
            get { return this._shapeBrushOpacity; }
            set
            {
                // No range is enforced: 1.5 or -1 is stored as given and marked dirty.
                this._shapeBrushOpacity = value; MarkDirty("ShapeBrushOpacity");
            }
        }

        [ClientName("shapeOutlineOpacity")]
        public double ShapeOutlineOpacity
        {
            get { return this._shapeOutlineOpacity; }
            set
            {
                this._shapeOutlineOpacity = value; MarkDirty("ShapeOutlineOpacity");
            }
        }

        [ClientName("shapeThickness")]
        public double ShapeThickness
        {
            get { return this._shapeThickness; }
            set
            {
                this._shapeThickness = value; MarkDirty("ShapeThickness");
            }
        }

        [ClientName("shapeVisible")]
        public bool ShapeVisible
        {
            get { return this._shapeVisible; }
            set
            {
                this._shapeVisible = value; MarkDirty("ShapeVisible");
            }
        }

        [ClientName("annotationVisible")]
        public bool AnnotationVisible
        {
            get { return this._annotationVisible; }
            set
            {
                this._annotationVisible = value; MarkDirty("AnnotationVisible");
            }
        }

        [ClientName("labelStart")]
        public string LabelStart
        {
            get { return this._labelStart; }
            set
            {
                this._labelStart = value; MarkDirty("LabelStart");
            }
        }

        [ClientName("labelEnd")]
        public string LabelEnd
        {
            get { return this._labelEnd; }
            set
            {
                this._labelEnd = value; MarkDirty("LabelEnd");
            }
        }

        [ClientName("labelCenter")]
        public string LabelCenter
        {
            get { return this._labelCenter; }
            set
            {
                this._labelCenter = value; MarkDirty("LabelCenter");
            }
        }

        [ClientName("overlay")]
        public OverlayTextUpdatingEventArgsDescription Overlay
        {
            get { return this._overlay; }
            set
            {
                // Null is accepted and marked dirty like any other value.
                this._overlay = value; MarkDirty("Overlay");
            }
        }




        #endregion // Properties
    }
}
