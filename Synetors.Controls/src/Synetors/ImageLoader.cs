/*
 * Downloads images by URL, keeps one cached result per URL and reports every outcome through the
 * LoadCompleted event. Request checks the cache first. Finished or failed entries are reported
 * again at once, canceled or not-executed ones are dropped and fetched anew, and an entry still
 * loading is left alone. Fetch starts an asynchronous WebClient download tagged with the URL.
 * OnLoadCompleted uses that tag to find the entry, stores the bytes or the error message in it and
 * raises the event unless the entry was canceled.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors
{
    [System.Runtime.CompilerServices.JAVADontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.WidgetModuleAttribute("Core")]
    [System.Runtime.CompilerServices.HybridJavaSuppressWidgetAttribute]
    public class ImageLoader
    {
        internal string TestUrl = "https://images.flags.example/x/img/flags/png/S/3/USA.png";

        internal List<string> TestImages = new List<string>(new string[]{
            "https://images.flags.example/x/img/flags/USA.png",
            "https://images.flags.example/x/img/flags/CHN.png",
            "https://images.flags.example/x/img/flags/MEX.png",
            "https://images.flags.example/x/img/flags/FRA.png",
            "https://images.flags.example/x/img/flags/BROKEN.png",
          });

        /// <summary>
        /// Keyed by the exact URL string passed to Request or Cancel; each entry's Status decides
        /// what a later Request does and whether a finishing download is reported.
        /// </summary>
        internal Dictionary<string, ImageLoadResult> Cache = new Dictionary<string, ImageLoadResult>();

        public ImageLoader()
        {

        }

        internal void Test()
        {
            var urlPath = TestUrl;
            Request(urlPath);

        }


        /// <summary>
        /// Starts at most one download per URL at a time: a repeat Request while the entry is
        /// Loading returns silently, and the single pending download raises the event when it ends.
        /// </summary>
        public void Request(string urlPath)
        {
            if (Cache.ContainsKey(urlPath))
            {
                var item = Cache[urlPath];
                // Failed and completed entries are reported from the cache without a new download,
                // so a failed URL is retried only after Clear or Cancel removes or resets its
                // entry.
                if (item.Status == ImageLoadStatus.Failed)
                {
                    RaiseLoadCompleted(urlPath, item);
                    return;
                }
                else if (item.Status == ImageLoadStatus.Completed)
                {
                    RaiseLoadCompleted(urlPath, item);
                    return;
                }
                else if (item.Status == ImageLoadStatus.Canceled || item.Status == ImageLoadStatus.NotExecuted)
                {
                    // Evicting lets the block below create a fresh Loading entry and fetch again.
                    Cache.Remove(urlPath);
                }
                else
                {
                    return;
                }
            }

            // The entry is marked Loading before Fetch runs, so a Request arriving mid-download
            // takes the early return above.
            if (!Cache.ContainsKey(urlPath))
            {
                var info = new ImageLoadResult();
                info.Path = urlPath;
                info.Status = ImageLoadStatus.Loading;
                Cache.Add(urlPath, info);
                Fetch(urlPath);
            }
        }

        /// <summary>
        /// Does not stop a running download: OnLoadCompleted discards its result, and the next
        /// Request for the URL evicts the Canceled entry and downloads again.
        /// </summary>
        public void Cancel(string urlPath)
        {
            if (!Cache.ContainsKey(urlPath))
            {
                var info = new ImageLoadResult();
                info.Path = urlPath;
                Cache.Add(urlPath, info);
            }

            Cache[urlPath].Status = ImageLoadStatus.Canceled;
        }


        /// <summary>
        /// Downloads still running afterwards find no entry in OnLoadCompleted and raise nothing.
        /// </summary>
        public void Clear()
        {
            Cache.Clear();
        }




        /// <summary>
        /// The URL is passed as the user token; it returns as UserState in OnLoadCompleted and is
        /// the only link from the finished download back to its cache entry.
        /// </summary>
        internal void Fetch(string urlPath)
        {
            var uRI = new Uri(urlPath, UriKind.RelativeOrAbsolute);
            var request = new System.Net.WebClient();
            request.DownloadDataCompleted += OnLoadCompleted;
            request.DownloadDataAsync(uRI, urlPath);
        }

        /// <summary>
        /// Returns silently when the token is missing or empty, the URL is no longer cached, or the
        /// entry was canceled; otherwise it fills the entry in and raises LoadCompleted once.
        /// </summary>
        internal void OnLoadCompleted(object sender, System.Net.DownloadDataCompletedEventArgs e)
        {
            var urlPath = "";
            if (e.UserState != null)
            {
                urlPath = (System.String)e.UserState;
            }

            if (string.IsNullOrEmpty(urlPath))
            {
                return;
            }

            if (!Cache.ContainsKey(urlPath))
            {
                return;
            }

            if (Cache[urlPath].Status == ImageLoadStatus.Canceled)
            {
                return;
            }

            var data = Cache[urlPath];

            // On failure Data is cleared and only the exception's message is kept; on success Data
            // holds the byte array from e.Result.
            if (e.Error != null)
            {
                data.Status = ImageLoadStatus.Failed;
                data.Data = null;
                data.Error = e.Error.Message;
            }
            else
            {
                data.Status = ImageLoadStatus.Completed;
                data.Data = e.Result;
            }

            Cache[urlPath] = data;
            RaiseLoadCompleted(urlPath, data);
        }

        /// <summary>
        /// Handlers receive new arguments holding the entry's values as they are at this moment.
        /// </summary>
        internal void RaiseLoadCompleted(string urlPath, ImageLoadResult info)
        {
            if (this.LoadCompleted != null)
            {
                var args = new ImageLoadEventArgs(info);
                LoadCompleted(this, args);
            }
        }

        public event ImageLoadEventHandler LoadCompleted;
    }

    [System.Runtime.CompilerServices.JAVADontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.WidgetModuleAttribute("Core")]
    [System.Runtime.CompilerServices.HybridJavaSuppressWidgetAttribute]
    public class ImageLoadResult
    {
        public ImageLoadStatus Status { get; internal set; }
        public string Path { get; internal set; }
        public string Error { get; internal set; }
        public object Data { get; internal set; }

        public ImageLoadResult()
        {

        }
    }

    [System.Runtime.CompilerServices.JAVADontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.WidgetModuleAttribute("Core")]
    [System.Runtime.CompilerServices.HybridJavaSuppressWidgetAttribute]
    public class ImageLoadParam
    {
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string Value { get; set; }
        public ImageLoadParam()
        {
            this.Value = "";
            this.Suffix = "";
            this.Prefix = "";
        }

        /// <summary>
        /// Splits parseString around a start and an end marker, stepping over one character of
        /// each. Example: From("img/{name}png", "{", "}") finds start 4 and end 9, giving length 4,
        /// Value "name", Suffix "png", Prefix "img/". An empty input leaves all three empty. A
        /// missing marker argument or an absent start marker puts the whole string in Value. A
        /// start marker without a later end marker leaves all three empty.
        /// </summary>
        internal static ImageLoadParam From(string parseString, string startString, string endString)
        {
            var result = new ImageLoadParam();
            if (string.IsNullOrEmpty(parseString))
            {
                return result;
            }
            if (string.IsNullOrEmpty(startString) || string.IsNullOrEmpty(endString))
            {
                result.Value = parseString;
                return result;
            }
            int start = parseString.IndexOf(startString);
            if (start != -1)
            {
                int end = parseString.IndexOf(endString, start + 1);
                if (end != -1)
                {
                    var length = end - start - 1;
                    result.Value = parseString.Substring(start + 1, length);
                    result.Suffix = parseString.Substring(end + 1);
                    result.Prefix = parseString.Substring(0, start);
                }
            }
            else
            {
                result.Value = parseString;
            }
            return result;
        }


        /// <summary>
        /// Adds "/" after the prefix only when a file name follows, and "." before the suffix when
        /// neither side has one. With Prefix "img/" and Suffix "png", GetPath("a") gives
        /// "img/a.png" and GetPath("") gives "img/.png".
        /// </summary>
        internal string GetPath(string fileName)
        {
            string path = "";
            if (!string.IsNullOrEmpty(this.Prefix))
            {
                path = this.Prefix;
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                if (!string.IsNullOrEmpty(this.Prefix) && !this.Prefix.EndsWith("/"))
                {
                    path += "/";
                }
                path += fileName;
            }

            if (!string.IsNullOrEmpty(this.Suffix))
            {
                if (!path.EndsWith(".") && !this.Suffix.StartsWith("."))
                {
                    path += ".";
                }
                path += this.Suffix;
            }
            return path;
        }
    }


    [System.Runtime.CompilerServices.JAVADontHideAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
    public class ImageLoadEventArgs
    {
        /// <summary>
        /// Copies the four values, so later reassignments in the cache entry do not show up in
        /// arguments already raised.
        /// </summary>
        internal ImageLoadEventArgs(ImageLoadResult info)
        {
            this.Data = info.Data;
            this.Path = info.Path;
            this.Error = info.Error;
            this.Status = info.Status;
        }

        public ImageLoadStatus Status { get; set; }
        public string Path { get; internal set; }
        public string Error { get; internal set; }
        public object Data { get; internal set; }
    }
}
