namespace Synetors.Controls.Description
{
    using System;

    /// <summary>
    /// An object that has been described in Javascript.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public abstract class GeographicMapImageryDescription : Description
    {
        #region Members
        /// <summary>
        /// Fields start at their defaults until set; only assigned properties are marked dirty.
        /// </summary>
        private RectDescription _windowRect;
        private String _referer;
        private bool _isHorizontalWrappingEnabled;
        private String _userAgent;
        private double _opacity;
        /// <summary>
        /// The four event fields hold reference strings, one per NativeProperty below.
        /// </summary>
        private String _imageTilesReady;
        private String _imagesChanged;
        private String _cancellingImage;
        private String _downloadingImage;
        #endregion

        /// <summary>
        /// Abstract, so only derived imagery descriptions can be created from this.
        /// </summary>
        public GeographicMapImageryDescription()
        {
        }

        #region Properties
        /// <summary>
        /// Gets the Type of Description in Javascript.
        /// </summary>
        public virtual string Type { get { return "GeographicMapImagery"; } }


        /// <summary>
        /// Gets or sets the value of 'WindowRect' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("windowRect")]
        public RectDescription WindowRect
        {
            get
            {
                // May be null until set.
                return _windowRect;
            }

            set
            {
                _windowRect = value;
                // The dirty key must match the "WindowRect" property name.
                MarkDirty("WindowRect");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'Referer' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("referer")]
        public String Referer
        {
            get
            {
                // Plain read; the string is not validated.
                return _referer;
            }

            set
            {
                _referer = value;
                // The dirty key keeps the spelling "Referer" used by the property.
                MarkDirty("Referer");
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
                // Kept apart from the map's flag of the same name.
                return _isHorizontalWrappingEnabled;
            }

            set
            {
                _isHorizontalWrappingEnabled = value;
                // Marked dirty on every assignment.
                MarkDirty("IsHorizontalWrappingEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'UserAgent' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("userAgent")]
        public String UserAgent
        {
            get
            {
                return _userAgent;
            }

            set
            {
                _userAgent = value;
                // The dirty key must match the "UserAgent" property name.
                MarkDirty("UserAgent");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'Opacity' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("opacity")]
        public double Opacity
        {
            get
            {
                // Any double is accepted; nothing clamps it here.
                return _opacity;
            }

            set
            {
                _opacity = value;
                // Marked dirty even when the value is unchanged.
                MarkDirty("Opacity");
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
                // The key keeps the Ref suffix, the same as the event properties below.
                MarkDirty("ImageTilesReadyRef");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ImagesChanged' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("imagesChangedRef")]
        public String ImagesChangedRef
        {
            get
            {
                return _imagesChanged;
            }

            set
            {
                _imagesChanged = value;
                // The dirty key must match the "ImagesChangedRef" property name.
                MarkDirty("ImagesChangedRef");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'CancellingImage' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("cancellingImageRef")]
        public String CancellingImageRef
        {
            get
            {
                return _cancellingImage;
            }

            set
            {
                _cancellingImage = value;
                // The dirty key must match the "CancellingImageRef" property name.
                MarkDirty("CancellingImageRef");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'DownloadingImage' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("downloadingImageRef")]
        public String DownloadingImageRef
        {
            get
            {
                return _downloadingImage;
            }

            set
            {
                _downloadingImage = value;
                // The dirty key must match the "DownloadingImageRef" property name.
                MarkDirty("DownloadingImageRef");
            }
        }
        #endregion
    }
}
