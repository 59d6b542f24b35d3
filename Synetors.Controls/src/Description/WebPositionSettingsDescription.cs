/*
 * Holds position settings as a description: two directions, two start points, a minimum size and
 * an offset. Each setter stores the value and passes the property name to MarkDirty, so changes
 * are tracked per property. The ClientName attributes give the camel-case client names. Unlike the
 * pivot value types, this class declares no marshal-by-value flag.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;
    using Synetors;

    [DontHide]
    [DontObfuscate]
    public class WebPositionSettingsDescription : Description
    {
        #region Constructor

        public WebPositionSettingsDescription()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns WebPositionSettings, the name under which this description is identified.
        /// </summary>
        public virtual string Type
        {
            get { return "WebPositionSettings"; }
        }

        #region HorizontalDirection

        /// <summary>
        /// Directions and start points are plain strings with no validation; null and empty strings
        /// are stored and marked dirty.
        /// </summary>
        private string _horizontalDirection;

        [ClientName("horizontalDirection")]
        public string HorizontalDirection
        {
            get
            {
                return _horizontalDirection;
            }

            set
            {
                _horizontalDirection = value;
                MarkDirty("HorizontalDirection");
            }
        }

        #endregion // HorizontalDirection

        #region VerticalDirection

        private string _verticalDirection;

        [ClientName("verticalDirection")]
        public string VerticalDirection
        {
            get
            {
                return _verticalDirection;
            }

            set
            {
                _verticalDirection = value;
                MarkDirty("VerticalDirection");
            }
        }

        #endregion // VerticalDirection

        #region HorizontalStartPoint

        private string _horizontalStartPoint;

        [ClientName("horizontalStartPoint")]
        public string HorizontalStartPoint
        {
            get
            {
                return _horizontalStartPoint;
            }

            set
            {
                _horizontalStartPoint = value;
                MarkDirty("HorizontalStartPoint");
            }
        }

        #endregion // HorizontalStartPoint

        #region VerticalStartPoint

        private string _verticalStartPoint;

        [ClientName("verticalStartPoint")]
        public string VerticalStartPoint
        {
            get
            {
                return _verticalStartPoint;
            }

            set
            {
                _verticalStartPoint = value;
                MarkDirty("VerticalStartPoint");
            }
        }

        #endregion // VerticalStartPoint

        #region MinSize

        /// <summary>
        /// MinSize holds a nested size description by reference. Changes made inside it go through
        /// that object's own setters, not this one, so only assigning a new size marks MinSize
        /// dirty here.
        /// </summary>
        private WebSizeDescription _minSize;

        [ClientName("minSize")]
        public WebSizeDescription MinSize
        {
            get
            {
                return _minSize;
            }

            set
            {
                _minSize = value;
                MarkDirty("MinSize");
            }
        }

        #endregion // MinSize

        #region Offset

        /// <summary>
        /// Defaults to 0 in a new instance. The setter accepts any double, including negative
        /// values, and always calls MarkDirty, even when the value is unchanged.
        /// </summary>
        private double _offset;

        [ClientName("offset")]
        public double Offset
        {
            get
            {
                return _offset;
            }

            set
            {
                _offset = value;
                MarkDirty("Offset");
            }
        }

        #endregion // Offset

        #endregion
    }
}
