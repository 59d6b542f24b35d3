using System;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Data Annotation built-in Point Info Object.
    /// </summary>
	[System.Runtime.CompilerServices.SwiftWidget]
	[System.Runtime.CompilerServices.JAVADontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.XamWidget]
	[System.Runtime.CompilerServices.UwpWidget]
	[System.Runtime.CompilerServices.WFWidget]
	public class DataAnnotationInfo
    {
        #region Constructor(s)

        /// <summary>
        /// Creates a new instance of a DataAnnotationInfo class.
        /// </summary>
        public DataAnnotationInfo()
        {
            // NaN border values mean no border thickness or radius has been given.
            BorderThickness = Double.NaN;
            BorderRadius = Double.NaN;
            XAxisLabel = null;
            YAxisLabel = null;
            // Both axis labels start hidden; XAxisLabelVisible and YAxisLabelVisible stay false
            // until a display mode other than Hidden is set.
            XAxisDisplayMode = DataAnnotationDisplayMode.Hidden ;
            YAxisDisplayMode = DataAnnotationDisplayMode.Hidden;
            IsStartLabel = false;
            IsEndLabel = false;
            IsCenterLabel = false;
        }

        #endregion Constructor(s)

        #region Properties

        #region Internal

        /// <summary>
        /// Gets the X Axis Pixel Coordinate value.
        /// </summary>
        internal Double ShapePointX
        {
            get;
            set;
        }


        /// <summary>
        /// Gets the Y Axis Pixel Coordinate value.
        /// </summary>
        internal Double ShapePointY
        {
            get;
            set;
        }
        
        #endregion Internal
        /// <summary>
        /// Gets the X Axis Pixel Coordinate value.
        /// </summary>
        public Double XAxisPixel
        {
            get; internal set;
        }


        /// <summary>
        /// Gets the Y Axis Pixel Coordinate value.
        /// </summary>
        public Double YAxisPixel
        {
            get; internal set;
        }        


        /// <summary>
        /// Gets the X window coordinate value.
        /// </summary>
        public Double XAxisWindow
        {
            get; internal set;
        }


        /// <summary>
        /// Gets the Y window coordinate value.
        /// </summary>
        public Double YAxisWindow
        {
            get; internal set;
        }
               
   
        /// <summary>
        /// Gets the X Axis value.
        /// </summary>
        public Double XAxisValue
        {
            get; internal set;
        }


        /// <summary>
        /// Gets the Y Axis value.
        /// </summary>
        public Double YAxisValue
        {
            get; internal set;
        }


        /// <summary>
        /// Gets the value of the data index.
        /// </summary>
        public Double DataIndex
        {
            // Stored as Double, unlike the Int32 DataIndex on DataAnnotationItem.
            get;
            internal set;
        }

        /// <summary>
        /// Gets the X-axis value of the data annotation.
        /// </summary>
        public Double DataValueX
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the Y-axis value of the data annotation.
        /// </summary>
        public Double DataValueY
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the label based on the data annotation's X-axis label member path.
        /// </summary>
        public String DataLabelX
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the label based on the data annotation's Y-axis label member path.
        /// </summary>
        public String DataLabelY
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the Axis Label value. If null, axis label will be hidden.
        /// </summary>
        public String XAxisLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Axis Label value. If null, axis label will be hidden.
        /// </summary>
        public String YAxisLabel
        {
            get;
            set;
        }


        /// <summary>
        /// Gets the display mode of the X axis label.
        /// </summary>
        internal DataAnnotationDisplayMode XAxisDisplayMode
        {
            get;
            set;
        }


        /// <summary>
        /// Gets the display mode of the Y axis label.
        /// </summary>
        internal DataAnnotationDisplayMode YAxisDisplayMode
        {
            get;
            set;
        }


        /// <summary>
        /// Gets whether or not the X-axis associated label is visible or not.
        /// </summary>
        internal Boolean XAxisLabelVisible
        {
            // Visibility depends only on the display mode; a non-null XAxisLabel alone does not
            // make the label visible.
            get { return (XAxisDisplayMode != DataAnnotationDisplayMode.Hidden); }
        }

        /// <summary>
        /// Gets whether or not the Y-axis associated label is visible or not.
        /// </summary>
        internal Boolean YAxisLabelVisible
        {
            // Like the X label, visibility comes only from YAxisDisplayMode.
            get { return (YAxisDisplayMode != DataAnnotationDisplayMode.Hidden); }
        }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether or not this is a Label point for the start of a shape.
        /// </summary>
        public Boolean IsStartLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether or not this is a Label point for the end of a shape.
        /// </summary>
        public Boolean IsEndLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether or not this is a Label point for the center of a shape. 
        /// </summary>
        public Boolean IsCenterLabel
        {
            get;
            set;
        }
        

        /// <summary>
        /// Gets or sets the text color for being used to render text in the data annotation blocks.
        /// </summary>
        public Brush TextColor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the background brush for being used to fill the data annotation blocks.
        /// </summary>
        public Brush Background
        {
            get;
            set;
        }  

        /// <summary>
        /// Gets or sets the outline brush for being used to border the data annotation blocks.
        /// </summary>
        public Brush BorderColor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the border radius for being used to border the data annotation blocks.
        /// </summary>
        public Double BorderRadius
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the border thickness for being used to border the data annotation blocks.
        /// </summary>
        public Double BorderThickness
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or set the Background for X Axis Badge
        /// </summary>
        public Brush XAxisBadgeBackground
        {
            get;
            set;
        }



        /// <summary>
        /// Gets or set the Background for Y Axis Badge
        /// </summary>
        public Brush YAxisBadgeBackground
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or set the Outline for X Axis Badge
        /// </summary>
        public Brush XAxisBadgeOutline
        {
            get;
            set;
        }



        /// <summary>
        /// Gets or set the Outline for Y Axis Badge
        /// </summary>
        public Brush YAxisBadgeOutline
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the Border Radius for X Axis Badge
        /// </summary>
        public Double XAxisBadgeRadius
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the Border Radius for Y Axis Badge
        /// </summary>
        public Double YAxisBadgeRadius
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Outline Thickness for X Axis Badge
        /// </summary>
        public Double XAxisBadgeOutlineThickness
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Outline Thickness for Y Axis Badge
        /// </summary>
        public Double YAxisBadgeOutlineThickness
        {
            get;
            set;
        }



        /// <summary>
        /// Gets or sets the Margin for X Axis Badge
        /// </summary>
        public Double XAxisBadgeMargin
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the Margin for Y Axis Badge
        /// </summary>
        public Double YAxisBadgeMargin
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the Size for X Axis Badge
        /// </summary>
        public Double XAxisBadgeSize
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the Size for Y Axis Badge
        /// </summary>
        public Double YAxisBadgeSize
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Image Path for X Axis Badge
        /// </summary>
        public String XAxisBadgeImagePath
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the Image Path for Y Axis Badge
        /// </summary>
        public String YAxisBadgeImagePath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether the X Axis Badge is enabled.
        /// </summary>
        public Boolean IsXAxisBadgeEnabled
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets whether the Y Axis Badge is enabled.
        /// </summary>
        public Boolean IsYAxisBadgeEnabled
        {
            get;
            set;
        }


        /// <summary>
        /// Gets the user annotation associated with the X axis.
        /// </summary>
        public UserBaseAnnotation XAxisUserAnnotation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the user annotation associated with the Y axis.
        /// </summary>
        public UserBaseAnnotation YAxisUserAnnotation
        {
            get;
            set;
        }

        #endregion Properties

        #region Helper Methods

        /// <summary>
        /// Creates a new Point from the internal shape coordinates on each read.
        /// </summary>
        internal Point ShapePoint
        {
            get { return new Point(ShapePointX, ShapePointY); }
        }

        #endregion Helper Methods
    }
}
