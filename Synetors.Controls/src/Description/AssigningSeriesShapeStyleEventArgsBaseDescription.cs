/*
 * Adds stroke thickness, a dash array and two corner radii to the series style event description.
 * Each setter stores the value and then calls MarkDirty with the property's own name, the same key
 * that AssigningSeriesShapeStyleEventArgsBaseDescriptionMetadata adds on top of the series style
 * entries. The class is abstract, and AssigningShapeStyleEventArgsDescription is the concrete
 * subclass shown.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract partial class AssigningSeriesShapeStyleEventArgsBaseDescription : AssigningSeriesStyleEventArgsBaseDescription
        {
        private double _strokeThickness;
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
                this.MarkDirty("StrokeThickness");
                }
            }
        /// <summary>
        /// The setter keeps the array reference it is given. Writing StrokeDashArray[0] = 4
        /// afterwards changes the stored array without running the setter or MarkDirty, so assign a
        /// new array to report a change.
        /// </summary>
        private double[] _strokeDashArray;
        [ClientName("strokeDashArray")]
        public double[] StrokeDashArray
            {
            get
                {
                return this._strokeDashArray;
                }
            set
                {
                this._strokeDashArray = value;
                this.MarkDirty("StrokeDashArray");
                }
            }
        private double _radiusX;
        [ClientName("radiusX")]
        public double RadiusX
            {
            get
                {
                return this._radiusX;
                }
            set
                {
                this._radiusX = value;
                this.MarkDirty("RadiusX");
                }
            }
        private double _radiusY;
        [ClientName("radiusY")]
        public double RadiusY
            {
            get
                {
                return this._radiusY;
                }
            set
                {
                this._radiusY = value;
                this.MarkDirty("RadiusY");
                }
            }
        /// <summary>
        /// Returns the same name that the metadata class passes to context.Register.
        /// </summary>
        public override string Type
            {
            get { return "AssigningSeriesShapeStyleEventArgsBase"; }
            }
        }
}
