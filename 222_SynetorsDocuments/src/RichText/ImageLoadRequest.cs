/*
 * Describes one queued request to load an image for a layout node, with its priority, request
 * time, status, any exception and a result state. The node's image and URI settings are copied
 * when the request is built. A loader can look up shared cached bitmap loaders under a common
 * lock. ReturnState hands the request to a callback on the context that created it. Requests order
 * by priority, then by age.
 */
using System;
using System.Threading;
using Synetors.Collections;

namespace Synetors.Documents.RichText
{
    internal enum ImageLoadRequestStatus
    {
        Pending,
        Cancelled,
        Processing,
        Completed
    }

    internal class ImageLoadRequest: IComparable<ImageLoadRequest>
    {
        #region Member Variables

        private ImageLayoutNode         _imageNode;
        private RichTextImage           _image;
        private string                  _imageUri;
        private DateTime                _lastQueueRequestTimestamp;
        private ImageLoadRequestStatus  _status;
        private Exception               _exception;
        private int                     _priority;

        private SynchronizationContext  _synchContext;
        private SendOrPostCallback      _callback;
        private WeakDictionary<RichTextImage, BitmapImageLoader> _cachedImages;
        private WeakDictionary<string, BitmapImageLoader> _cachedImagesFromUri;

        private object _state;
        #endregion // Member Variables    

        #region Constructor
        /// <summary>
        /// The synchronization context current at construction is kept, so ReturnState later
        /// delivers the callback on the creating thread's context.
        /// </summary>
        internal ImageLoadRequest(ImageLayoutNode imageNode, int priority, SendOrPostCallback callback)
        {
            _imageNode                  = imageNode;
            _priority                   = priority;
            _lastQueueRequestTimestamp  = DateTime.Now;
            _status                     = ImageLoadRequestStatus.Pending;

            _synchContext               = SynchronizationContext.Current;
            _callback                   = callback;

            // The node's settings are copied once here. Later changes to the document node are
            // seen only if CacheImageSettings is called again.
            this.CacheImageSettings();

            _cachedImages = ImageLayoutNode.CachedImages;
            _cachedImagesFromUri = ImageLayoutNode.CachedImagesFromUri;
        }
        #endregion //Constructor

        #region Properties

        internal Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        internal ImageLayoutNode ImageLayoutNode
        {
            get { return _imageNode; }
        }


        internal RichTextImage ImageSetting
        {
            get { return _image; }
        }

        internal string ImageUriSetting
        {
            get { return _imageUri; }
        }

        internal DateTime LastQueueRequestTimestamp
        {
            get { return _lastQueueRequestTimestamp; }
            set { _lastQueueRequestTimestamp = value; }
        }

        internal int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        /// <summary>
        /// Stores the result and invokes the callback with this request. On the captured context's
        /// own thread it uses Send, which runs before returning. From any other thread it uses
        /// Post, which queues the call. Without a callback the state is not stored at all.
        /// </summary>
        internal void ReturnState(object state)
        {
            if (_callback == null)
                return;

            _state = state;
            if (_synchContext == SynchronizationContext.Current)
                _synchContext.Send(_callback, this);
            else
                _synchContext.Post(_callback, this);

        }

        internal object State
        {
            get { return _state; }
        }

        internal ImageLoadRequestStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
        #endregion //Properties

        #region Methods

        /// <summary>
        /// Both fields stay as they were when the layout node's document node is not an ImageNode.
        /// </summary>
        internal void CacheImageSettings()
        {
            ImageNode node = _imageNode.DocumentNode as ImageNode;
            if (node != null)
            {
                _image = node.Image;
                _imageUri = node.ImageUri;
            }
        }

        /// <summary>
        /// Looks up by image object first; the URI is consulted only when the image is null. It
        /// returns null when neither key is usable or no entry matches.
        /// </summary>
        internal BitmapImageLoader GetCachedImage(RichTextImage image, string uri)
        {
            BitmapImageLoader result = null;
            bool lockTaken = false;

            // Wrap locks around the cache checking since the cache could be updated on another thread.
            //
            try
            {
                // The ref flag lets the finally block release the lock only when it was actually
                // acquired.
                Monitor.Enter(ImageLayoutNode._SyncRoot, ref lockTaken);

                if (image != null)
                {
                    _cachedImages.TryGetValue(image, out result);
                }
                else if (string.IsNullOrEmpty(uri) == false)
                {
                    _cachedImagesFromUri.TryGetValue(uri, out result);
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(ImageLayoutNode._SyncRoot);
            }

            return result;
        }
        #endregion //Methods

        #region IComparable<ImageLoadRequest> Members

        /// <summary>
        /// Sorts the smaller priority value first, and on equal priority the older request first.
        /// For example, priority 1 comes before priority 2. Two priority-2 requests compare by
        /// LastQueueRequestTimestamp, so resetting that timestamp moves a request behind its peers.
        /// </summary>
        int IComparable<ImageLoadRequest>.CompareTo(ImageLoadRequest other)
        {
            if (other == this)
                return 0;

            if (other._priority > _priority)
                return -1;

            if (other._priority < _priority)
                return 1;

            if (other._lastQueueRequestTimestamp > _lastQueueRequestTimestamp)
                return -1;

            if (other._lastQueueRequestTimestamp < _lastQueueRequestTimestamp)
                return 1;

            return 0;
        }

        #endregion
    }
}
