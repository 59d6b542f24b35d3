/*
 * Fetches a BinaryReader for each of several URIs and reports them all together in one completion
 * event. GetBinaryReadersAsync starts one UriProcessor per URI, and each one's handler writes its
 * reader and error into variables shared through the closure. A ProgressMonitor keeps one
 * completion flag per URI. When the last flag turns true, its Completed event raises
 * GetBinaryReadersCompleted with the shared dictionary. Subscribers must attach before calling,
 * because some reads finish synchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.IO;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Processes multiple uris and retrieves a BinaryReader for each uri asynchronously.
    /// </summary>
    internal class MultiUriProcessor
    {
        internal MultiUriProcessor(params Uri[] uris)
        {
            if (uris == null)
            {
                throw new ArgumentNullException("uris");
            }

            // The array is copied, so later changes to the caller's array do not change which URIs
            // are fetched.
            this.Uris = new List<Uri>(uris);
        }

        private List<Uri> Uris
        {
            get;
            set;
        }

        internal void GetBinaryReadersAsync()
        {
            Dictionary<Uri, BinaryReader> readers = new Dictionary<Uri, BinaryReader>(this.Uris.Count);

            // Built before any fetch starts, so every URI's flag exists before the first handler
            // registers. Uri compares by value, so two equal URIs make its constructor throw here
            // before anything is fetched.
            ProgressMonitor monitor = new ProgressMonitor(this.Uris);
            Exception error = null;
            monitor.Completed += (sender, e) =>
            {
                this.OnGetBinaryReadersCompleted(new MultiUriProcessor.GetBinaryReadersCompletedEventArgs(readers, error, false, null));
            };

            // With an empty list no handler ever runs, so GetBinaryReadersCompleted is not raised.
            foreach (Uri uri in this.Uris)
            {
                // Declared inside the loop, so each handler below captures its own processor.
                UriProcessor processor = new UriProcessor(uri);

                processor.GetBinaryReaderCompleted += (sender, e) =>
                {
                    readers.Add(processor.Uri, e.Result);
                    error = error ?? e.Error;

                    // A failed read still registers as complete, so the completed notice is raised
                    // once every part has finished, with its reader null and the first error.
                    monitor.RegisterComplete(processor.Uri, true);
                };

                // The handler is attached first because resource and site-of-origin reads complete
                // before this call returns.
                processor.GetBinaryReaderAsync();
            }
        }

        private void OnGetBinaryReadersCompleted(GetBinaryReadersCompletedEventArgs e)
        {
            if (GetBinaryReadersCompleted != null)
            {
                GetBinaryReadersCompleted(this, e);
            }
        }

        internal event EventHandler<GetBinaryReadersCompletedEventArgs> GetBinaryReadersCompleted;

        /// <summary>
        /// Tracks parts by equality and raises Completed whenever a registration leaves every part
        /// marked complete.
        /// </summary>
        internal class ProgressMonitor
        {
            internal ProgressMonitor(IEnumerable parts)
            {
                if (parts == null)
                {
                    throw new ArgumentNullException("parts");
                }

                this.PartsCompleted = new Dictionary<object, bool>();

                foreach (object part in parts)
                {
                    // Null parts are skipped because a dictionary key cannot be null; equal parts
                    // make Add throw.
                    if (part != null)
                    {
                        this.PartsCompleted.Add(part, false);
                    }
                }
            }

            internal void RegisterComplete(object part, bool complete)
            {
                // An unknown part is ignored but still triggers a completion check.
                if (this.PartsCompleted.ContainsKey(part))
                {
                    this.PartsCompleted[part] = complete;
                }

                this.CheckComplete();
            }

            /// <summary>
            /// Returns at the first false flag; for {a: true, b: false} nothing is raised until b
            /// registers.
            /// </summary>
            private void CheckComplete()
            {
                foreach (KeyValuePair<object, bool> entry in this.PartsCompleted)
                {
                    if (!entry.Value)
                    {
                        return;
                    }
                }

                this.OnCompleted();
            }

            private Dictionary<object, bool> PartsCompleted
            {
                get;
                set;
            }

            internal event EventHandler Completed;

            private void OnCompleted()
            {
                if (this.Completed != null)
                {
                    this.Completed(this, new EventArgs());
                }
            }
        }

        internal class GetBinaryReadersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
        {
            internal GetBinaryReadersCompletedEventArgs(Dictionary<Uri, BinaryReader> result, Exception error, bool cancelled, object userState)
                : base(error, cancelled, userState)
            {
                // This is the same dictionary the handlers filled, not a copy.
                this.Result = result;
            }

            internal Dictionary<Uri, BinaryReader> Result
            {
                get;
                private set;
            }
        }
    }
}
