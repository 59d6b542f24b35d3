using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Synetors.Controls.Editors;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents.RichText;
using System.ComponentModel;
using Debug = System.Diagnostics.Debug;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Helper class responsible for synchronizing the state of an ImageLayoutNode instance and the visuals it's rendered with
    /// (via the handling of its PropertyChanged event).
    /// </summary>
    internal class ImageLayoutNodeBinder
    {
        #region Private Members

        private ImageLayoutNode _imageLayoutNode;
        private ImageContainer _imageClippingHost;
        private ImageContainer _imageOuterContainer;
        private Image _image;
        private RichDocumentView _documentView;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Constructs a new ImageLayoutNodeBinder instance.
        /// </summary>
        /// <param name="documentView">
        /// The document view the image corresponds to.
        /// </param>
        /// <param name="imageLayoutNode">
        /// The image node model representing the image to be rendered to the screen.
        /// </param>
        /// <param name="imageClippingHost">
        /// The host where the clipping of the image will occur.
        /// </param>
        /// <param name="imageOuterContainer">
        /// The container of the image that will act as the offset container needed for rotation.
        /// </param>
        /// <param name="image">
        /// The WPF Image element representing the image that will be rendered to the screen.
        /// </param>
        internal ImageLayoutNodeBinder(RichDocumentView documentView, ImageLayoutNode imageLayoutNode, 
            ImageContainer imageClippingHost, ImageContainer imageOuterContainer, Image image)
        {
            this._imageLayoutNode = imageLayoutNode;
            // The subscription keeps this binder reachable for as long as the node lives, so
            // Dispose must be called to detach it.
            imageLayoutNode.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(imageLayoutNode_PropertyChanged);
            this._imageClippingHost = imageClippingHost;
            this._imageOuterContainer = imageOuterContainer;
            this._image = image;
            this._documentView = documentView;

            // The fields must be assigned before this call, since it reads every one of them.
            this.InitializeElementProperties();
        }

        #endregion Constructor

        #region Internal Methods

        internal void Dispose()
        {
            // The handler is removed before the node reference is cleared; after this call the
            // binder must not be used again.
            _imageLayoutNode.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(imageLayoutNode_PropertyChanged);
            _imageLayoutNode = null;
            _imageClippingHost = null;
            _imageOuterContainer = null;
            _image = null;
            _documentView = null;
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Applies the current values of the ImageLayoutNode properties to the elements.
        /// </summary>
        private void InitializeElementProperties()
        {
            this._image.Width = this._imageLayoutNode.ImageWidth;
            this._image.Height = this._imageLayoutNode.ImageHeight;
            // The node exposes its source as an object, so this cast fails if it holds anything
            // that is not a WPF ImageSource.
            this._image.Source = (System.Windows.Media.ImageSource)this._imageLayoutNode.ImageSource;
            this._image.RenderTransform = this._imageLayoutNode.RenderTransform;

            // The outer container sets the offset area needed for rotation, while the clipping
            // host below holds the crop area size and transform.
            this._imageOuterContainer.Width = this._imageLayoutNode.ImageOuterAreaWidth;
            this._imageOuterContainer.Height = this._imageLayoutNode.ImageOuterAreaHeight;

            this._imageClippingHost.Width = this._imageLayoutNode.ImageCropAreaWidth;
            this._imageClippingHost.Height = this._imageLayoutNode.ImageCropAreaHeight;
            this._imageClippingHost.RenderTransform = this._imageLayoutNode.ImageCropAreaRenderTransform;
        }

        private void imageLayoutNode_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A null or empty property name is the standard INotifyPropertyChanged signal that
            // everything changed, so every property is re-applied.
            if (string.IsNullOrEmpty(e.PropertyName))
            {
                // No specific property was named, so force all properties to be re-applied to 
                // the image.
                this.InitializeElementProperties();
            }
            else
            {
                // Any property name not listed here changes no element, but the layers layout is
                // still refreshed.
                switch (e.PropertyName)
                {
                    case "ImageWidth":
                        this._image.Width = this._imageLayoutNode.ImageWidth; 
                        break;
                    case "ImageHeight":
                        this._image.Height = this._imageLayoutNode.ImageHeight;
                        break;
                    case "ImageSource":
                        this._image.Source = (System.Windows.Media.ImageSource)this._imageLayoutNode.ImageSource;
                        break;
                    case "RenderTransform":
                        this._image.RenderTransform = this._imageLayoutNode.RenderTransform;
                        break;
                    case "ImageOuterAreaWidth":
                        this._imageOuterContainer.Width = this._imageLayoutNode.ImageOuterAreaWidth;
                        break;
                    case "ImageOuterAreaHeight":
                        this._imageOuterContainer.Height = this._imageLayoutNode.ImageOuterAreaHeight;
                        break;
                    case "ImageCropAreaWidth":
                        this._imageClippingHost.Width = this._imageLayoutNode.ImageCropAreaWidth;
                        break;
                    case "ImageCropAreaHeight":
                        this._imageClippingHost.Height = this._imageLayoutNode.ImageCropAreaHeight;
                        break;
                    case "ImageCropAreaRenderTransform":
                        this._imageClippingHost.RenderTransform = this._imageLayoutNode.ImageCropAreaRenderTransform;
                        break;
                }
            }

            // This runs after every notification, including ones for unlisted properties, so
            // layered visuals follow any size or transform change.
            this._documentView.RefreshLayersLayout();
        }

        #endregion Private Methods
    } //ImageLayoutNodeBinder
}
