using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Synetors.Windows.Helpers;
using Synetors.Collections;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Data annotation item holding the shape and label points of a data annotation.
    /// </summary>
	[System.Runtime.CompilerServices.SwiftWidget]
	[System.Runtime.CompilerServices.JAVADontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.XamWidget]
	[System.Runtime.CompilerServices.UwpWidget]
	[System.Runtime.CompilerServices.WFWidget]
	public class DataAnnotationItem
    {
        #region Constructor(s)

        /// <summary>
        /// Creates a new instance of a DataAnnotationItem class.
        /// </summary>
        public DataAnnotationItem()
        {
            // NaN marks coordinates that are not yet computed, so a check for NaN separates unset
            // points from a real 0 pixel position.
            ShapeStartX = Double.NaN;
            ShapeStartY = Double.NaN;            
            ShapeCenterX = Double.NaN;
            ShapeCenterY = Double.NaN;
            ShapeEndX = Double.NaN;
            ShapeEndY = Double.NaN;
            // NaN thickness means no explicit stroke thickness has been given.
            ShapeThickness = double.NaN;

            // New items start as closed shapes.
            IsShapeClosed = true;

            // Both lists start empty, not null, so callers can add points without a null check.
            LabelPoints = new List<DataAnnotationInfo>();
            ShapePoints = new List<DataAnnotationInfo>();

            DataIndex = 0;
        }

        #endregion Constructor(s)

        #region Properties

        /// <summary>
        /// Gets the data index associated with the data annotation.
        /// </summary>
        public Int32 DataIndex
        {
            get;
            // Only internal code assigns the index; the constructor sets it to 0, which is also a
            // valid index.
            internal set;
        }

        /// <summary>
        /// Gets or sets the Axis Label value for the start point of the data annotation item. If null, axis label will be hidden.
        /// </summary>
        public String StartLabelX
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Axis Label value for the start point of the data annotation item. If null, axis label will be hidden.
        /// </summary>
        public String StartLabelY
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Axis Label value for the end point of the data annotation item. If null, axis label will be hidden.
        /// </summary>
        public String EndLabelX
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Axis Label value for the end point of the data annotation item. If null, axis label will be hidden.
        /// </summary>
        public String EndLabelY
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Axis Label value for the center point of the data annotation item. If null, axis label will be hidden.
        /// </summary>
        public String CenterLabelY
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the Axis Label value for the center point of the data annotation item. If null, axis label will be hidden.
        /// </summary>
        public String CenterLabelX
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the start point X-coordinate pixel value for the data annotation item.
        /// </summary>
        public Double ShapeStartX
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the start point Y-coordinate pixel value for the data annotation item.
        /// </summary>
        public Double ShapeStartY
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the end point X-coordinate pixel value for the data annotation item.
        /// </summary>
        public Double ShapeEndX
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the end point Y-coordinate pixel value for the data annotation item.
        /// </summary>
        public Double ShapeEndY
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the center point X-coordinate pixel value for the data annotation item.
        /// </summary>
        public Double ShapeCenterX
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the center point Y-coordinate pixel value for the data annotation item.
        /// </summary>
        public Double ShapeCenterY
        {
            get; internal set;
        }

        /// <summary>
        /// A convenient Utility function used to convert a Double X and Y to a Point object.
        /// </summary>
        internal Point ShapeCenter
        {
            // Builds a new Point on each read, so changing the returned Point does not change the
            // item. Unset coordinates give a Point of NaN values.
            get { return new Point(ShapeCenterX, ShapeCenterY); }
        }

        /// <summary>
        /// A convenient Utility function used to convert a Double X and Y to a Point object.
        /// </summary>
        internal Point ShapeStart
        {
            get { return new Point(ShapeStartX, ShapeStartY); }
        }

        /// <summary>
        /// A convenient Utility function used to convert a Double X and Y to a Point object.
        /// </summary>
        internal Point ShapeEnd
        {
            get { return new Point(ShapeEndX, ShapeEndY); }
        }

        /// <summary>
        /// Gets or sets the background brush for being used to fill the shapes associated to the data annotation item.
        /// </summary>
        public Brush ShapeBrush
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the outline brush for being used to border the shapes associated to the data annotation item.
        /// </summary>
        public Brush ShapeOutline
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the stroke thickness for being used to border the shapes associated to the data annotation item.
        /// </summary>
        public Double ShapeThickness
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets a Boolean value indicating whether or not the shape is closed. True value indicates the shape is closed.
        /// </summary>
        internal Boolean IsShapeClosed
        {
            get;
            set;
        }

        /// <summary>
        /// A list of DataAnnotationInfo used for each label point associated with this item.
        /// </summary>
        internal List<DataAnnotationInfo> LabelPoints
        {
            get;
            set;
        }

        /// <summary>
        /// A list of DataAnnotationInfo used for each shape point associated with this item.
        /// </summary>
        internal List<DataAnnotationInfo> ShapePoints
        {
            get;
            set;
        }

        internal Double ShapeBoundsT
        {
            get;
            set;
        }

        internal Double ShapeBoundsL
        {
            get;
            set;
        }

        internal Double ShapeBoundsR
        {
            get;
            set;
        }

        internal Double ShapeBoundsB
        {
            get;
            set;
        }

        /// <summary>
        /// Width is right minus left. For example, L=10 and R=50 give 40; if R is less than L the
        /// width is negative.
        /// </summary>
        internal Double ShapeBoundsW
        {
            get
            {
                return (ShapeBoundsR-ShapeBoundsL);
            }
        }

        /// <summary>
        /// Height is bottom minus top, because Y pixel values grow downward. For example, T=20 and
        /// B=80 give 60.
        /// </summary>
        internal Double ShapeBoundsH
        {
            get
            {
                return (ShapeBoundsB - ShapeBoundsT);
            }
        }

        /// <summary>
        /// The Rect constructor throws ArgumentException for a negative width or height, so the
        /// bounds must have R &gt;= L and B &gt;= T before this is read.
        /// </summary>
        internal Rect ShapeBounds
        {
            get { return new Rect(ShapeBoundsL, ShapeBoundsT, ShapeBoundsW, ShapeBoundsH); }
        }		


        #endregion Properties

    }
}
