/*
 * Gets a BinaryReader for one URI and reports it through GetBinaryReaderCompleted, drawing on one
 * of three sources. A relative URI is first tried as an application resource, and a found stream
 * completes at once. Otherwise, URIs whose host contains the site-of-origin marker are read
 * synchronously with Application.GetRemoteStream. Any other URI is downloaded with WebClient, and
 * the event is raised from its callback. The event can fire before GetBinaryReaderAsync returns,
 * so handlers must be attached first.
 */
using System;
using System.Windows;
using System.Net;
using System.IO;
using System.Windows.Resources;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Processes uri and retrieves a BinaryReader asynchronously.
    /// </summary>
    internal class UriProcessor
    {
        internal UriProcessor(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            this.Uri = uri;
        }

        internal Uri Uri
        {
            get;
            private set;
        }

        internal void GetBinaryReaderAsync()
        {
            // this first check tries to find the embedded resource stream
            try
            {
                // Any exception in the resource lookup is swallowed, so control falls through to
                // the remote paths.
                if (this.Uri.IsAbsoluteUri == false)
                {
                    Uri relativeUri = new Uri(this.Uri.OriginalString, UriKind.Relative);
                    StreamResourceInfo info = Application.GetResourceStream(relativeUri);
                    // A null result means no such resource exists, so the remote paths are tried
                    // next.
                    if (info != null)
                    {
                        Stream stream = info.Stream;
                        OnGetBinaryReaderCompleted(new GetBinaryReaderCompletedEventArgs(new BinaryReader(stream), null, false, null));
                        return;
                    }
                }
            }
            catch (Exception)
            {
            }

            if (this.Uri.Host.Contains("siteoforigin:"))
            {
                // Only FileNotFoundException becomes a failed completion; any other exception
                // propagates to the caller.
                try
                {
                    StreamResourceInfo info = Application.GetRemoteStream(this.Uri);
                    BinaryReader reader = new BinaryReader(info.Stream);
                    this.OnGetBinaryReaderCompleted(new GetBinaryReaderCompletedEventArgs(reader, null, false, null));
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    this.OnGetBinaryReaderCompleted(new GetBinaryReaderCompletedEventArgs(null, fileNotFoundException, false, null));
                }
            }
            else
            {
                WebClient webClient = new WebClient();
                webClient.OpenReadCompleted += (sender, e) =>
                {
                    BinaryReader reader;
                    // A reader is built only for a successful, non-null result. Otherwise Result
                    // is null, and the error, the cancellation flag and the user state are passed
                    // through unchanged.
                    if (e.Error == null && e.Result != null)
                    {
                        reader = new BinaryReader(e.Result); // do not dispose the binary reader, webrequest takes care of closing the stream
                    }
                    else
                    {
                        reader = null;
                    }

                    this.OnGetBinaryReaderCompleted(new GetBinaryReaderCompletedEventArgs(reader, e.Error, e.Cancelled, e.UserState));
                };

                webClient.OpenReadAsync(this.Uri);
            }
        }

        private void OnGetBinaryReaderCompleted(GetBinaryReaderCompletedEventArgs e)
        {
            if (GetBinaryReaderCompleted != null)
            {
                GetBinaryReaderCompleted(this, e);
            }
        }

        internal event EventHandler<GetBinaryReaderCompletedEventArgs> GetBinaryReaderCompleted;

        /// <summary>
        /// Result is null whenever Error is set, on both the site-of-origin path and the download
        /// path.
        /// </summary>
        internal class GetBinaryReaderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
        {
            internal GetBinaryReaderCompletedEventArgs(BinaryReader result, Exception error, bool cancelled, object userState)
                : base(error, cancelled, userState)
            {
                this.Result = result;
            }

            internal BinaryReader Result
            {
                get;
                private set;
            }
        }
    }
}
