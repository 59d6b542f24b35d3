namespace Synetors.Controls.Description
{
    using System;

    /// <summary>
    /// An object that has been described in Javascript.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GeographicMapDescription : SeriesViewerDescription
    {
        #region Members
        /// <summary>
        /// Fields start at their defaults until set; only assigned properties are marked dirty.
        /// </summary>
        private bool _zoomable;
        /// <summary>
        /// ResizeBehavior and BackgroundTilingMode are strings holding enum member names listed in
        /// the metadata.
        /// </summary>
        private String _resizeBehavior;
        private bool _isHorizontalWrappingEnabled;
        private String _backgroundTilingMode;
        private bool _useWorldRectForZoomBounds;
        private bool _suppressZoomResetOnWorldRectChange;
        private RectDescription _worldRect;
        private RectDescription _actualWorldRect;
        private GeographicMapImageryDescription _backgroundContent;
        private double _windowScale;
        private double _actualWindowScale;
        private String _imageTilesReady;
        /// <summary>
        /// Width and Height are plain strings with no ClientName attribute; their metadata maps
        /// them through a DimensionTransform.
        /// </summary>
        private string _width;
        private string _height;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Type of Description in Javascript.
        /// </summary>
        public override string Type { get { return "GeographicMap"; } }


        /// <summary>
        /// Gets or sets the value of 'Zoomable' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("zoomable")]
        public bool Zoomable
        {
            get
            {
                // Plain read of the stored flag.
                return _zoomable;
            }

            set
            {
                _zoomable = value;
                // The dirty key must match the "Zoomable" metadata entry.
                MarkDirty("Zoomable");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ResizeBehavior' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("resizeBehavior")]
        public String ResizeBehavior
        {
            get
            {
                // Expected to be one of Auto, MaintainTopLeftPosition or MaintainCenterPosition;
                // the setter does not check this.
                return _resizeBehavior;
            }

            set
            {
                _resizeBehavior = value;
                // The dirty key must match the "ResizeBehavior" metadata entry.
                MarkDirty("ResizeBehavior");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'IsHorizontalWrappingEnabled' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("isHorizontalWrappingEnabled")]
        public bool IsHorizontalWrappingEnabled
        {
            get
            {
                // The imagery description keeps its own flag with the same name; the two are
                // separate values.
                return _isHorizontalWrappingEnabled;
            }

            set
            {
                _isHorizontalWrappingEnabled = value;
                // The dirty key must match the "IsHorizontalWrappingEnabled" metadata entry.
                MarkDirty("IsHorizontalWrappingEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'BackgroundTilingMode' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("backgroundTilingMode")]
        public String BackgroundTilingMode
        {
            get
            {
                // Expected to be one of Auto, NonWrapped or Wrapped; the setter does not check
                // this.
                return _backgroundTilingMode;
            }

            set
            {
                _backgroundTilingMode = value;
                // The dirty key must match the "BackgroundTilingMode" metadata entry.
                MarkDirty("BackgroundTilingMode");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'UseWorldRectForZoomBounds' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("useWorldRectForZoomBounds")]
        public bool UseWorldRectForZoomBounds
        {
            get
            {
                // Plain read of the stored flag.
                return _useWorldRectForZoomBounds;
            }

            set
            {
                _useWorldRectForZoomBounds = value;
                // The dirty key must match the "UseWorldRectForZoomBounds" metadata entry.
                MarkDirty("UseWorldRectForZoomBounds");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'SuppressZoomResetOnWorldRectChange' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("suppressZoomResetOnWorldRectChange")]
        public bool SuppressZoomResetOnWorldRectChange
        {
            get
            {
                return _suppressZoomResetOnWorldRectChange;
            }

            set
            {
                _suppressZoomResetOnWorldRectChange = value;
                // The dirty key must match the "SuppressZoomResetOnWorldRectChange" metadata
                // entry.
                MarkDirty("SuppressZoomResetOnWorldRectChange");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'WorldRect' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("worldRect")]
        public RectDescription WorldRect
        {
            get
            {
                // May be null until set.
                return _worldRect;
            }

            set
            {
                _worldRect = value;
                // WorldRect and ActualWorldRect are separate fields; setting one never updates the
                // other.
                MarkDirty("WorldRect");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ActualWorldRect' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("actualWorldRect")]
        public RectDescription ActualWorldRect
        {
            get
            {
                return _actualWorldRect;
            }

            set
            {
                _actualWorldRect = value;
                // The dirty key must match the "ActualWorldRect" metadata entry.
                MarkDirty("ActualWorldRect");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'BackgroundContent' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("backgroundContent")]
        public GeographicMapImageryDescription BackgroundContent
        {
            get
            {
                // Typed as the abstract imagery description, so any derived imagery description
                // can be assigned.
                return _backgroundContent;
            }

            set
            {
                _backgroundContent = value;
                // The dirty key must match the "BackgroundContent" metadata entry.
                MarkDirty("BackgroundContent");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'WindowScale' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("windowScale")]
        public double WindowScale
        {
            get
            {
                // Any double is accepted; no range is enforced here.
                return _windowScale;
            }

            set
            {
                _windowScale = value;
                // WindowScale and ActualWindowScale are stored apart and marked dirty apart.
                MarkDirty("WindowScale");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ActualWindowScale' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("actualWindowScale")]
        public double ActualWindowScale
        {
            get
            {
                return _actualWindowScale;
            }

            set
            {
                _actualWindowScale = value;
                // The dirty key must match the "ActualWindowScale" metadata entry.
                MarkDirty("ActualWindowScale");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ImageTilesReady' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("imageTilesReadyRef")]
        public String ImageTilesReadyRef
        {
            get
            {
                return _imageTilesReady;
            }

            set
            {
                _imageTilesReady = value;
                // The key keeps the Ref suffix to match the "ImageTilesReadyRef" metadata entry.
                MarkDirty("ImageTilesReadyRef");
            }
        }

        /// <summary>
        /// No ClientName attribute; the per-platform mapping comes from the "Width" metadata entry.
        /// </summary>
        public string Width
        {
            get
            {
                return _width;
            }

            set
            {
                _width = value;
                MarkDirty("Width");
            }
        }

        /// <summary>
        /// Same handling as Width, through its own "Height" metadata entry.
        /// </summary>
        public string Height
        {
            get
            {
                return _height;
            }

            set
            {
                _height = value;
                MarkDirty("Height");
            }
        }
        #endregion
    }
}
