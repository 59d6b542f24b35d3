/*
 * Wraps a WPF BitmapImage that comes ready-made, from a URI or from a stream, and tracks whether
 * it is still loading, loaded or failed. Each loading path decodes right away; if the result
 * already has a size and is not downloading, it is frozen and marked Loaded at once. Otherwise
 * handlers on the image's download and decode events update the status later and then detach
 * themselves. Streams tagged as WMF or EMF are first re-saved through System.Drawing, falling back
 * to direct decoding if that throws. Status changes raise PropertyChanged, and ImageToDisplay
 * shows a placeholder loader's image until this one is Loaded.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Cache;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using Drawing = System.Drawing;
using DrawingImaging = System.Drawing.Imaging;
using Synetors.Documents.RichText;


namespace Synetors.Documents
{
    internal class BitmapImageLoader : INotifyPropertyChanged
    {
        #region Member Variables

        private BitmapImage _image;
        private BitmapImageLoader _placeholderImageLoader;
        private BitmapImageLoadStatus _status;
        private Exception _exception;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Takes the image as already usable: the status is set straight to Loaded without checking
        /// its size, and no events are wired.
        /// </summary>
        internal BitmapImageLoader( BitmapImage image )
        {
            _status = BitmapImageLoadStatus.Loaded;
            _image = image;
        }

        internal BitmapImageLoader( string uriString, BitmapCreateOptions options = BitmapCreateOptions.None )
        {
            var uri = new Uri( uriString, UriKind.RelativeOrAbsolute );
            LoadFromUri( uri, options );
        }

        internal BitmapImageLoader( Uri uri, BitmapCreateOptions options = BitmapCreateOptions.None )
        {
            LoadFromUri( uri, options );
        }

        internal BitmapImageLoader( Stream stream, BitmapCreateOptions options = BitmapCreateOptions.None, RichTextImageFormat? format = null )
        {
            try
            {
                _status = BitmapImageLoadStatus.Loading;

                _image = new BitmapImage();

                // Direct decoding runs unless the format is WMF or EMF and the System.Drawing path
                // succeeds; for example a null or Png format goes straight to decoding, while Emf
                // with a successful LoadUsingGdiPlus skips it.
                if(!format.HasValue || (format != RichTextImageFormat.Wmf && format != RichTextImageFormat.Emf) || !LoadUsingGdiPlus( stream ) )
                {
                    _image.BeginInit();
                    _image.CreateOptions = options;
                    _image.StreamSource = stream;
                    _image.EndInit();
                }

                // A non-downloading image with a positive width and height has finished decoding
                // synchronously, so no events are needed; anything else waits for
                // DownloadCompleted, DownloadFailed or DecodeFailed.
                if(_image.IsDownloading == false && _image.PixelHeight > 0 && _image.PixelWidth > 0)
                {
                    if(_image.CanFreeze)
                        _image.Freeze();
                    _status = BitmapImageLoadStatus.Loaded;
                    return;
                }

                WireEvents();
            }
            catch(Exception ex)
            {
                // Failures during setup are kept for the Exception property; unwiring covers the
                // case where WireEvents already ran before the throw.
                _exception = ex;
                _status = BitmapImageLoadStatus.LoadFailed;
                UnwireEvents();
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Keeping this method out of its callers means the System.Drawing types it uses are
        /// resolved only when the method first runs.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        private bool LoadUsingGdiPlus( Stream stream )
        {
            try
            {
                using(var workingStream = new MemoryStream())
                {
                    var bitmap = new Drawing.Bitmap( stream );
                    var format = bitmap.RawFormat;

                    // MemoryBmp names an in-memory bitmap with no encoder, so the copy is saved as
                    // Bmp instead.
                    if(DrawingImaging.ImageFormat.MemoryBmp.Guid == format.Guid)
                        format = DrawingImaging.ImageFormat.Bmp;

                    bitmap.Save( workingStream, format );
                    workingStream.Position = 0;

                    _image.BeginInit();
                    // OnLoad makes the image read all of its data during EndInit, which lets the
                    // working stream be disposed when the using block ends.
                    _image.CacheOption = BitmapCacheOption.OnLoad;
                    _image.StreamSource = workingStream;
                    _image.EndInit();
                    _image.Freeze();
                }

                return true;
            }
            catch
            {
                // Any failure reports false, and the constructor then tries to decode the original
                // stream directly.
                return false;
            }
        }

        private void LoadFromUri( Uri uri, BitmapCreateOptions options )
        {
            try
            {
                _status = BitmapImageLoadStatus.Loading;

                _image = new BitmapImage();
                _image.CreateOptions = options;
                _image.BeginInit();
                _image.UriSource = uri;
                _image.EndInit();

                // Same completion test as the stream constructor: a finished image is frozen and
                // marked Loaded now, otherwise completion arrives through the wired events.
                if(_image.IsDownloading == false && _image.PixelHeight > 0 && _image.PixelWidth > 0)
                {
                    if(_image.CanFreeze)
                        _image.Freeze();
                    _status = BitmapImageLoadStatus.Loaded;
                    return;
                }

                WireEvents();
            }
            catch(Exception ex)
            {
                _exception = ex;
                _status = BitmapImageLoadStatus.LoadFailed;
                UnwireEvents();
            }
        }

        private void OnDecodeFailed( object sender, System.Windows.Media.ExceptionEventArgs e )
        {
            // Unwiring first makes each image report its outcome only once; the exception is
            // stored before Status changes so listeners reacting to Status can already read it.
            UnwireEvents();
            _exception = e.ErrorException;
            this.Status = BitmapImageLoadStatus.LoadFailed;
        }

        private void OnDownloadCompleted( object sender, EventArgs e )
        {
            UnwireEvents();
            this.Status = BitmapImageLoadStatus.Loaded;
        }

        private void OnDownloadFailed( object sender, System.Windows.Media.ExceptionEventArgs e )
        {
            UnwireEvents();
            _exception = e.ErrorException;
            this.Status = BitmapImageLoadStatus.LoadFailed;
        }

        private void OnPlaceholderImageLoader_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Subscription is one-shot: the handler detaches on the placeholder's first Status
            // change, whatever the new value, and only announces a new ImageToDisplay if this
            // loader is still not Loaded while the placeholder now is.
            if(e.PropertyName == "Status")
            {
                _placeholderImageLoader.PropertyChanged -= this.OnPlaceholderImageLoader_PropertyChanged;

                if(_status != BitmapImageLoadStatus.Loaded &&
                    _placeholderImageLoader.Status == BitmapImageLoadStatus.Loaded)
                {
                    this.RaisePropertyChanged( "ImageToDisplay" );
                }
            }
        }

        private void RaisePropertyChanged( string prop )
        {
            if(this.PropertyChanged != null)
                this.PropertyChanged( this, new PropertyChangedEventArgs( prop ) );
        }

        private void UnwireEvents()
        {
            _image.DecodeFailed -= this.OnDecodeFailed;
            _image.DownloadFailed -= this.OnDownloadFailed;
            _image.DownloadCompleted -= this.OnDownloadCompleted;
        }

        private void WireEvents()
        {
            _image.DecodeFailed += this.OnDecodeFailed;
            _image.DownloadFailed += this.OnDownloadFailed;
            _image.DownloadCompleted += this.OnDownloadCompleted;
        }

        /// <summary>
        /// Only the stored exception is cleared; Status is left unchanged.
        /// </summary>
        internal void ClearException()
        {
            _exception = null;
        }

        #endregion Methods

        #region Properties

        #region Public Properties

        #region ImageToDisplay

        /// <summary>
        /// Falls back through the placeholder chain: this loader's image once Loaded, otherwise
        /// whatever the placeholder itself would display, and null when neither has one.
        /// </summary>
        public BitmapImage ImageToDisplay
        {
            get
            {
                if(_status == BitmapImageLoadStatus.Loaded && _image != null)
                    return _image;

                if(_placeholderImageLoader != null)
                    return _placeholderImageLoader.ImageToDisplay;

                return  null;
            }
        }

        #endregion ImageToDisplay

        #region Exception

        public Exception Exception
        {
            get
            {
                return _exception;
            }
        }

        #endregion Exception

        #region PlaceholderImageLoader

        /// <summary>
        /// Gets or sets the placeholder image loader.
        /// </summary>
        public BitmapImageLoader PlaceholderImageLoader
        {
            get
            {
                return _placeholderImageLoader;
            }

            set
            {
                // Detaches from the previous placeholder so its later status changes no longer
                // reach this loader.
                if(_placeholderImageLoader == value)
                    return;

                if(_placeholderImageLoader != null)
                {
                    _placeholderImageLoader.PropertyChanged -= this.OnPlaceholderImageLoader_PropertyChanged;
                }

                _placeholderImageLoader = value;

                this.RaisePropertyChanged( "PlaceholderImageLoader" );

                // A placeholder that is already Loaded needs no subscription, because its image is
                // available to ImageToDisplay right away.
                if(_placeholderImageLoader != null &&
                   _placeholderImageLoader.Status != BitmapImageLoadStatus.Loaded)
                {
                    _placeholderImageLoader.PropertyChanged += this.OnPlaceholderImageLoader_PropertyChanged;
                }

                // While this loader is not Loaded, the displayed image comes from the placeholder,
                // so swapping the placeholder changes ImageToDisplay.
                if(_status != BitmapImageLoadStatus.Loaded)
                    this.RaisePropertyChanged( "ImageToDisplay" );
            }
        }

        #endregion PlaceholderImageLoader

        #region Status

        public BitmapImageLoadStatus Status
        {
            get
            {
                return _status;
            }

            private set
            {
                // Notifies only on a real change; reaching Loaded also freezes the image when it
                // can be frozen, which covers images that finished through the download events.
                if(_status != value)
                {
                    _status = value;

                    this.RaisePropertyChanged( "Status" );

                    if(_status == BitmapImageLoadStatus.Loaded && _image.CanFreeze)
                    _image.Freeze();
                }
            }
        }
        #endregion Status

        #endregion Public Properties

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #endregion Properties
    }
}
