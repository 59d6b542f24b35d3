/*
 * Loads images for layout nodes on a background thread, one request at a time. Callers queue a
 * request with a priority and a callback, and the list is re-sorted with the requests' own
 * ordering whenever a priority or an entry changes. Each pass of the worker loop takes the first
 * pending request left alone for longer than the delay, drops finished or cancelled ones, and
 * loads the image outside the lock. The request list is shared across threads and guarded by
 * locking on itself; the worker starts when a request is queued and exits once the list is empty
 * and nothing has been queued for five seconds.
 */
using System;
using System.Windows.Media.Imaging;
using System.Collections.Generic;

namespace Synetors.Documents.RichText {
    internal class ImageLoaderBackgroundWorker : System.ComponentModel.BackgroundWorker {
        /// <summary>
        /// Read and changed by caller threads and the worker thread, so every access locks on this
        /// list.
        /// </summary>
        private List<ImageLoadRequest> _loadRequests = new List<ImageLoadRequest>();
        /// <summary>
        /// Milliseconds that must pass since a request's last queue call before the worker will
        /// take it.
        /// </summary>
        private const int LOAD_REQUEST_DELAY = 50;
        private const int THREAD_INACTIVITY_SLEEP = 300;
        /// <summary>
        /// Milliseconds without any queue call after which the worker exits, but only if the list
        /// is empty.
        /// </summary>
        private const int THREAD_INACTIVITY_TIMEOUT = 5000;
        /// <summary>
        /// Chosen under the lock, then processed outside it; ProcessCurrentLoadRequest sets it back
        /// to null.
        /// </summary>
        private ImageLoadRequest _currentLoadRequest;
        private DateTime _lastQueueTimestamp;
        protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e) {
            while (true) {
                lock (_loadRequests) {
                    _currentLoadRequest = null;
                    List<ImageLoadRequest> itemsToCleanup = null;
                    // The scan follows sorted order, so the first eligible request wins; a request
                    // queued 30 ms ago is skipped, and one behind it queued 80 ms ago is taken.
                    for (int i = 0, c = _loadRequests.Count; i < c; i++) {
                        ImageLoadRequest loadRequest = _loadRequests[i];
                        switch (loadRequest.Status) {
                            case ImageLoadRequestStatus.Completed:
                            case ImageLoadRequestStatus.Cancelled: {
                                    if (itemsToCleanup == null)
                                        itemsToCleanup = new List<ImageLoadRequest>();
                                    itemsToCleanup.Add(loadRequest);
                                } break;
                            case ImageLoadRequestStatus.Pending:
                                TimeSpan span = DateTime.Now - loadRequest.LastQueueRequestTimestamp;
                                // wait until delay specified before starting to load the image in case it is visible
                                if (span.TotalMilliseconds > LOAD_REQUEST_DELAY) {
                                    // The chosen request also leaves the list, so a later queue
                                    // call for the same node adds a new request and a cancel no
                                    // longer reaches this one.
                                    _currentLoadRequest = loadRequest;

                                    if (itemsToCleanup == null)
                                        itemsToCleanup = new List<ImageLoadRequest>();
                                    itemsToCleanup.Add(loadRequest);
                                } break;
                        }
                        if (_currentLoadRequest != null)
                            break;// out of the for loop
                    }
                    // Removal waits until the scan ends so the loop's indices stay valid.
                    if (itemsToCleanup != null) {
                        for (int i = 0, c = itemsToCleanup.Count; i < c; i++) {
                            _loadRequests.Remove(itemsToCleanup[i]);
                        }
                    }
                }
                
                // Loading runs outside the lock so callers can queue or cancel meanwhile.
                if (_currentLoadRequest == null) {
                    System.Threading.Thread.Sleep(THREAD_INACTIVITY_SLEEP);
                }
                else
                    ProcessCurrentLoadRequest();

                if ((DateTime.Now - _lastQueueTimestamp).TotalMilliseconds >= THREAD_INACTIVITY_TIMEOUT) {
                    lock (_loadRequests) {
                        if (_loadRequests.Count == 0)
                            break;// out of while loop
                    }
                }
            }
        }
        /// <summary>
        /// Only marks matching requests; the worker removes them on its next pass.
        /// </summary>
        internal void CancelLoadRequestForImageNode(ImageLayoutNode imageLayoutNode) {
            lock (_loadRequests) {
                for (int i = 0, c = _loadRequests.Count; i < c; i++) {
                    var loadRequest = _loadRequests[i];
                    if (loadRequest.ImageLayoutNode == imageLayoutNode)
                        loadRequest.Status = ImageLoadRequestStatus.Cancelled;
                }
            }
        }
        /// <summary>
        /// Re-queuing a node already in the list restarts its delay, sets it pending again and
        /// keeps its first callback.
        /// </summary>
        internal void QueueLoadRequest(ImageLayoutNode imageLayoutNode, int priority, System.Threading.SendOrPostCallback callback) {
            lock (_loadRequests) {
                bool found = false;
                bool orderChanged = false;
                DocumentNode documentNode = imageLayoutNode.DocumentNode;
                for (int i = 0, c = _loadRequests.Count; i < c; i++) {
                    ImageLoadRequest loadRequest = _loadRequests[i];
                    if (loadRequest.ImageLayoutNode == imageLayoutNode) {
                        loadRequest.LastQueueRequestTimestamp = DateTime.Now;
                        loadRequest.Status = ImageLoadRequestStatus.Pending;
                        if (priority != loadRequest.Priority) {
                            loadRequest.Priority = priority;
                            orderChanged = true;
                        }
                        found = true;
                        break;
                    }
                }
                if (!found) {
                    _loadRequests.Add(new ImageLoadRequest(imageLayoutNode, priority, callback));
                    orderChanged = true;
                }
                // The list is sorted only when its order may have changed; a single entry needs no
                // sort.
                if (orderChanged && _loadRequests.Count > 1)
                    _loadRequests.Sort();

                // Pushes back the worker's idle exit.
                _lastQueueTimestamp = DateTime.Now;
                // Starts the worker if it has not run yet or has already exited.
                if (!this.IsBusy)
                    this.RunWorkerAsync();
            }
        }
        private void ProcessCurrentLoadRequest() {
            _currentLoadRequest.Status = ImageLoadRequestStatus.Processing;
            _currentLoadRequest.CacheImageSettings();
            Synetors.Documents.RichText.RichTextImage image = _currentLoadRequest.ImageSetting;
            string imageUri = _currentLoadRequest.ImageUriSetting;
            // A cached image skips loading and is returned to the caller at once.
            BitmapImageLoader res = _currentLoadRequest.GetCachedImage(image, imageUri);
            if (res == null) {
                try {
                    System.Windows.Media.Imaging.BitmapSource bitmap = null;
                    if (image != null) {
                        System.IO.MemoryStream stream = image.GetData();
                        res = new BitmapImageLoader(stream, BitmapCreateOptions.None);
                    } else if (!string.IsNullOrEmpty(imageUri)) {
                        res = new BitmapImageLoader(imageUri, BitmapCreateOptions.None);
                    }
                    if (res == null && bitmap is System.Windows.Media.Imaging.BitmapImage)
                        res = new BitmapImageLoader(bitmap as System.Windows.Media.Imaging.BitmapImage);
                } catch (Exception ex) {
                    // A failed load stores the exception and ends without invoking the callback.
                    _currentLoadRequest.Status = ImageLoadRequestStatus.Cancelled;
                    _currentLoadRequest.Exception = ex;
                    _currentLoadRequest = null;
                    return;
                }
                // With neither embedded data nor a URI there is no result, yet the request is
                // still marked completed.
                if (res != null) {
                    _currentLoadRequest.ReturnState(res);
                }
            } else
                _currentLoadRequest.ReturnState(res);
            _currentLoadRequest.Status = ImageLoadRequestStatus.Completed;
            _currentLoadRequest = null;
        }
    }
}
