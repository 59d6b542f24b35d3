/*
 * Searches a bitmap for QR and linear barcodes and reports the decoded values through
 * DecodeComplete. Decode works on the calling thread and DecodeAsync works on a BackgroundWorker.
 * Both copy the image and the current property values, then call DecodeInternal. DecodeInternal
 * converts the image to luminances, runs RecognizeSymbols and, if nothing is found, retries once
 * on zoomed luminances. Results are passed around as object lists read by position, so the element
 * order written by DecodeInternal must match what its callers index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// A reader that searches the bitmap data for barcodes and decodes them.
    /// </summary>
    public class BarcodeReader : DependencyObject
    {
        #region Fields

        /// <summary>
        /// Default for MinSymbolSize, and the lowest value of the symbol limit that DecodeInternal
        /// still accepts.
        /// </summary>
        internal const int Undefined = -1;
        /// <summary>
        /// A symbol limit equal to this means "read every symbol found", and the limit is then
        /// never reduced.
        /// </summary>
        internal const int NoLimit = -1;
        /// <summary>
        /// Shared by every reader and reset at the start of each DecodeInternal call, so decodes
        /// on one reader or several take ZonesLock and run one at a time.
        /// </summary>
        internal static List<BarcodeZone> Zones;
        private static readonly object ZonesLock = new object();

        /// <summary>
        /// Replaced by a new worker on each DecodeAsync call.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Backing delegate for DecodeComplete, updated only by the lock-free add and remove
        /// accessors.
        /// </summary>
        private EventHandler<ReaderDecodeArgs> decodeCompleteHandler;

        #endregion Fields

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="BarcodeOrientation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BarcodeOrientationProperty = DependencyProperty.Register("BarcodeOrientation", typeof(SymbolOrientation),
            typeof(BarcodeReader), new PropertyMetadata(SymbolOrientation.Unspecified, OnBarcodeOrientationChanged));

        /// <summary>
        /// Identifies the <see cref="MaxNumberOfSymbolsToRead"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxNumberOfSymbolsToReadProperty = DependencyProperty.Register("MultipleSymbolsRead", typeof(int),
            typeof(BarcodeReader), new PropertyMetadata(1, OnMultipleSymbolsReadChanged));

        /// <summary>
        /// Identifies the <see cref="FilteredImage"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FilteredImageProperty = DependencyProperty.Register("FilteredImage", typeof(BitmapSource),
            typeof(BarcodeReader), new PropertyMetadata(null, OnFilteredImageChanged));

        /// <summary>
        /// Identifies the <see cref="MinSymbolSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinSymbolSizeProperty = DependencyProperty.Register("MinSymbolSize", typeof(int),
            typeof(BarcodeReader), new PropertyMetadata(Undefined, OnMinSymbolSizeChanged));

        /// <summary>
        /// Gets or sets an identifier of barcode orientation. 
        /// </summary>
        public SymbolOrientation BarcodeOrientation
        {
            get { return (SymbolOrientation)GetValue(BarcodeOrientationProperty); }
            set { SetValue(BarcodeOrientationProperty, value); }
        }

        /// <summary>
        /// Each static change callback casts the sender back to BarcodeReader and forwards the
        /// typed old and new values to a protected virtual hook. The hooks do nothing here, so
        /// subclasses can override them to react to property changes.
        /// </summary>
        private static void OnBarcodeOrientationChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            BarcodeReader target = (BarcodeReader)obj;
            SymbolOrientation oldValue = (SymbolOrientation)args.OldValue;
            SymbolOrientation newValue = (SymbolOrientation)args.NewValue;
            target.OnBarcodeOrientationChanged(oldValue, newValue);
        }

        protected virtual void OnBarcodeOrientationChanged(SymbolOrientation oldValue, SymbolOrientation newValue)
        {
        }

        /// <summary>
        /// Indicates the maximum number of symbols to be read.
        /// </summary>
        public int MaxNumberOfSymbolsToRead
        {
            // The registered default is 1, so without a setting reading stops after one symbol.
            get { return (int)GetValue(MaxNumberOfSymbolsToReadProperty); }
            set { SetValue(MaxNumberOfSymbolsToReadProperty, value); }
        }

        private static void OnMultipleSymbolsReadChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            BarcodeReader target = (BarcodeReader)obj;
            int oldValue = (int)args.OldValue;
            int newValue = (int)args.NewValue;
            target.OnMultipleSymbolsReadChanged(oldValue, newValue);
        }

        protected virtual void OnMultipleSymbolsReadChanged(int oldValue, int newValue)
        {
        }

        /// <summary>
        /// The image before the recognition.
        /// </summary>
        public BitmapSource FilteredImage
        {
            get { return (BitmapSource)GetValue(FilteredImageProperty); }
            set { SetValue(FilteredImageProperty, value); }
        }

        private static void OnFilteredImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            BarcodeReader target = (BarcodeReader)obj;
            BitmapSource oldValue = (BitmapSource)args.OldValue;
            BitmapSource newValue = (BitmapSource)args.NewValue;
            target.OnFilteredImageChanged(oldValue, newValue);
        }

        protected virtual void OnFilteredImageChanged(BitmapSource oldValue, BitmapSource newValue)
        {
        }

        /// <summary>
        /// Indicates the minimum size of the barcode.
        /// </summary>
        public int MinSymbolSize
        {
            get { return (int)GetValue(MinSymbolSizeProperty); }
            set { SetValue(MinSymbolSizeProperty, value); }
        }

        private static void OnMinSymbolSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            BarcodeReader target = (BarcodeReader)obj;
            int oldValue = (int)args.OldValue;
            int newValue = (int)args.NewValue;
            target.OnMinSymbolSizeChanged(oldValue, newValue);
        }

        protected virtual void OnMinSymbolSizeChanged(int oldValue, int newValue)
        {
        }

        #endregion Dependency Properties

        #region Methods

        /// <summary>
        /// Same as the overload below with every symbology requested.
        /// </summary>
        public void Decode(BitmapSource bitmap)
        {
            this.Decode(bitmap, Symbology.All);
        }

        /// <summary>
        /// Runs the whole decode on the calling thread.
        /// </summary>
        public void Decode(BitmapSource bitmap, Symbology symbologyTypes)
        {
            ImageProcessing p = new ImageProcessing();

            List<ResultData> result = new List<ResultData>();
            ImageData imageData = new ImageData();
            try
            {
                // If copying the bitmap or decoding throws, result stays empty and imageData stays
                // default. The handlers then still get one "not found" event with an image.
                WriteableBitmap input = new WriteableBitmap(bitmap);
                List<object> temp = DecodeInternal(p, input, symbologyTypes, this.MinSymbolSize, this.BarcodeOrientation, this.MaxNumberOfSymbolsToRead);
                // Index 0 of DecodeInternal's list holds the results and index 2 holds the
                // highlight data. A null result list is handled later as "nothing found".
                result = temp[0] as List<ResultData>;
                imageData = (ImageData)temp[2];
            }
            catch { }

            // FilteredImage is set before the event fires, so handlers can read it from the reader
            // as well as from the event args.
            this.FilteredImage = p.GetConvertedImage(imageData);
            this.FireDecodeComplete(result, this.FilteredImage);
        }

        public void DecodeAsync(BitmapSource bitmap)
        {
            this.DecodeAsync(bitmap, Symbology.All);
        }

        public void DecodeAsync(BitmapSource bitmap, Symbology symbologyTypes)
        {
            // A new worker is made for each call. The settings are copied now, so changing a
            // property during the run does not affect it.
            this.backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            WriteableBitmap image = null;
            try
            {
                image = new WriteableBitmap(bitmap);
                // Freezing makes the copy readable from the worker thread. If the copy fails, a
                // null image is passed on.
                image.Freeze();
            }
            catch { }
            // The order here is symbology, image, minimum size, orientation, limit. DoWork reads
            // by these same indexes.
            this.backgroundWorker.RunWorkerAsync(new List<object> { symbologyTypes, image, this.MinSymbolSize, this.BarcodeOrientation, this.MaxNumberOfSymbolsToRead });            
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            List<object> args = e.Argument as List<object>;
            if(args == null)
            {
                return;
            }

            Symbology symbologyTypes = (Symbology)args[0];
            WriteableBitmap image = args[1] as WriteableBitmap;
            int minSymbolSize = (int)args[2];
            SymbolOrientation orientation = (SymbolOrientation)args[3];
            int maxNumberOfSymbols = (int)args[4];

            ImageProcessing p = new ImageProcessing();

            List<object> result = DecodeInternal(p, image, symbologyTypes, minSymbolSize, orientation, maxNumberOfSymbols);
            e.Result = result;
            // Cancellation is only checked after decoding ends, so a cancelled run still does the
            // full work.
            if (((BackgroundWorker)sender).CancellationPending == true)
            {
                e.Cancel = true;
            }
        }

        private static List<object> DecodeInternal(ImageProcessing process, WriteableBitmap image, Symbology symbologyTypes, 
            int minSymbolSize, SymbolOrientation orientation, int maxNumberOfSymbols)
        {
            // Zones is static, so each decode holds the shared lock from the reset to the return.
            lock (ZonesLock)
            {
            Zones = new List<BarcodeZone>();
            List<ResultData> result = new List<ResultData>();

            byte[][] luminances = null;
            ImageData imageData = new ImageData();
            bool isZoomed = false;
            try
            {
                // The first pass uses unzoomed luminances. isZoomed records which pass made the
                // returned luminances.
                luminances = process.GetImageInfo(image, isZoomed);
                List<object> temp = new List<object>();
                // Only a limit of -1 (no limit) or a positive limit runs recognition. With 0 or
                // -2, the list holds the luminances but an empty result.
                if (maxNumberOfSymbols != 0 && maxNumberOfSymbols >= Undefined)
                {
                    temp = RecognizeSymbols(luminances, symbologyTypes, minSymbolSize, orientation, maxNumberOfSymbols, isZoomed);
                    // RecognizeSymbols returns exactly two elements (results and highlight data).
                    // Any other shape counts as no result.
                    result = temp != null && temp.Count == 2 ? temp[0] as List<ResultData> : null;
                    if (result == null || result.Count == 0)
                    {
                        // Second pass: only when the first found nothing, on zoomed luminances,
                        // which replace the first ones in the returned list.
                        isZoomed = true;
                        luminances = process.GetImageInfo(image, isZoomed);
                        temp = RecognizeSymbols(luminances, symbologyTypes, minSymbolSize, orientation, maxNumberOfSymbols, isZoomed);
                        result = temp != null && temp.Count == 2 ? temp[0] as List<ResultData> : null;
                    }
                    if (temp != null && temp.Count == 2)
                    {
                        // Highlight data is taken from whichever pass ran last.
                        imageData = (ImageData)temp[1];
                    }
                }
            }
            catch { }

            // Fixed order: results, luminances, highlight data, zoom flag. Decode reads 0 and 2.
            // Worker_RunWorkerCompleted needs all four.
            return new List<object> { result, luminances, imageData, isZoomed };  
            }
        }

        /// <summary>
        /// Through the BackgroundWorker, this runs where DecodeAsync was called.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<object> result = e.Result as List<object>;
            if (result != null && result.Count == 4 && e.Cancelled == false)
            {
                try
                {
                    // Rebuilds the filtered image from the raw luminance rows, the highlight data
                    // and the zoom flag. Decode instead uses only the highlight data.
                    BitmapSource filteredImage = ImageProcessing.GetConvertedImageByBytes(result[1] as byte[][], (ImageData)result[2], (bool)result[3]);
                    List<ResultData> uncheckResult = result[0] as List<ResultData>;
                    this.FireDecodeComplete(uncheckResult, filteredImage);
                }
                catch(Exception ex)
                {
                    // Failures whose message holds this exact E_UNEXPECTED text are dropped
                    // silently, with no event. Any other failure is rethrown.
                    if (!ex.Message.Contains(@"Catastrophic failure (Exception from HRESULT: 0x8000FFFF (E_UNEXPECTED))"))
                    {
                        throw ex;
                    }
                }
            }
        }

        private static List<object> RecognizeSymbols(byte[][] luminances, Symbology symbologyTypes, int minSymbolSize, SymbolOrientation orientation, int maxNumberOfSymbols, bool isZoomed)
        {
            List<Symbology> symbologies = new List<Symbology>();
            List<string> values = new List<string>();
            TwoDBarcodeRecognition tdbRecognition = null;
            // The 2D recognizer runs only when QRCode is requested.
            if ((symbologyTypes & Symbology.QRCode) != 0)
            {
                tdbRecognition = new TwoDBarcodeRecognition(isZoomed);
            }
            ImageData tdbImageData = new ImageData();
            if (tdbRecognition != null)
            {
                try
                {
                    tdbImageData = tdbRecognition.RecognizeBarcodeZones2(luminances, symbologyTypes, orientation, maxNumberOfSymbols, minSymbolSize);
                    values.AddRange(tdbRecognition.ScanDataValue);
                    symbologies.AddRange(tdbRecognition.ScanDataSymbology);
                }
                catch(Exception ex)
                {
                    // Only failures whose message contains " Synetors.Encoding " leave here. Any
                    // other 2D failure leaves the 2D values empty and linear decoding goes on.
                    if (ex.Message.Contains(" Synetors.Encoding "))
                    {
                        throw ex;
                    }
                }
            }

            BarcodeRecognition blRecognition = null;
            // Linear recognition runs when any Linear flag or Code39 is requested.
            if ((symbologyTypes & Symbology.Linear) != 0 || (symbologyTypes & Symbology.Code39) != 0)
            {
                blRecognition = new LinearBarcodeRecognition(isZoomed);
            }
            ImageData blImageData = new ImageData();
            if (blRecognition != null)
            {
                // Skipped when the 2D pass already reached the limit, unless there is no limit.
                if (values.Count < maxNumberOfSymbols || maxNumberOfSymbols == NoLimit)
                {
                    try
                    {
                        // The limit shrinks by the zones already recorded in the shared list. For
                        // example, a limit of 3 with one recorded zone leaves 2 for the linear
                        // pass.
                        maxNumberOfSymbols = maxNumberOfSymbols == NoLimit ? maxNumberOfSymbols : maxNumberOfSymbols - BarcodeReader.Zones.Count;
                        blImageData = blRecognition.RecognizeBarcodeZones2(luminances, symbologyTypes, orientation, maxNumberOfSymbols, minSymbolSize);
                        values.AddRange(blRecognition.ScanDataValue);
                        symbologies.AddRange(blRecognition.ScanDataSymbology);
                    }
                    catch { }
                }
            }

            // Each value must pair with one symbology by index. A mismatch throws, and
            // DecodeInternal catches it, giving no result.
            if (values.Count != symbologies.Count)
            {
                throw new ArgumentException("The found symbologies should be equal to the recognized data number.");
            }

            List<ResultData> results = new List<ResultData>();
            for (int i = 0; i < values.Count; i++)
            {
                results.Add(new ResultData(values[i], symbologies[i]));
            }
            // Both lists start empty, so a recognizer that gave no colors adds nothing. Linear
            // highlights come before 2D ones.
            ImageData imageData = new ImageData(new List<PointInt>(), new List<System.Windows.Media.Color>());
            if (blImageData.Colors != null)
            {
                imageData.Colors.AddRange(blImageData.Colors);
                imageData.Points.AddRange(blImageData.Points);
            }
            if (tdbImageData.Colors != null)
            {
                imageData.Colors.AddRange(tdbImageData.Colors);
                imageData.Points.AddRange(tdbImageData.Points);
            }

            return new List<object> { results, imageData };
        }

        /// <summary>
        /// Raises one event per decoded value, each with the same filtered image. With no results,
        /// it raises a single event with an empty string, Symbology.Unspecified and false. For
        /// example, two results give two events.
        /// </summary>
        private void FireDecodeComplete(List<ResultData> result, BitmapSource filteredImage)
        {
            if (this.decodeCompleteHandler != null)
            {
                if (result == null || result.Count == 0)
                {
                    this.decodeCompleteHandler(this, new ReaderDecodeArgs(string.Empty, Symbology.Unspecified, false, filteredImage));
                }
                else
                {
                    for (int i = 0; i < result.Count; i++)
                    {
                        this.decodeCompleteHandler(this, new ReaderDecodeArgs(result[i].Data, result[i].Symbology, true, filteredImage));
                    }
                }
            }
        }

        #endregion Methods

        #region Implement events

        public event EventHandler<ReaderDecodeArgs> DecodeComplete
        {
            // Lock-free add: combines with the delegate last read and swaps it in only if the
            // field is unchanged. If another thread changed it in between, it retries with the new
            // value.
            add
            {
                EventHandler<ReaderDecodeArgs> handler = this.decodeCompleteHandler;
                EventHandler<ReaderDecodeArgs> handler2;
                do
                {
                    handler2 = handler;
                    handler = Interlocked.CompareExchange(ref this.decodeCompleteHandler, (EventHandler<ReaderDecodeArgs>)Delegate.Combine(handler2, value), handler2);
                }
                while (handler != handler2);
            }
            // Same compare-and-swap retry as add, but removes the handler instead.
            remove
            {
                EventHandler<ReaderDecodeArgs> handler = this.decodeCompleteHandler;
                EventHandler<ReaderDecodeArgs> handler2;
                do
                {
                    handler2 = handler;
                    handler = Interlocked.CompareExchange(ref this.decodeCompleteHandler, (EventHandler<ReaderDecodeArgs>)Delegate.Remove(handler2, value), handler2);
                }
                while (handler != handler2);
            }
        }

        #endregion

        /// <summary>
        /// Pairs one decoded text with the symbology that produced it.
        /// </summary>
        private struct ResultData
        {
            internal readonly string Data;
            internal readonly Symbology Symbology;

            internal ResultData(string data, Symbology symbology)
            {
                this.Data = data;
                this.Symbology = symbology;
            }
        }
    }
}
