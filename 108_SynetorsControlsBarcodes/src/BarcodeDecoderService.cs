/*
 * Keeps a requested set of symbology flags, a symbol limit and a zoom flag, and builds decoders
 * only when they are first asked for. IsRequested checks a symbology against the requested flags.
 * GetDecoder creates one decoder per single symbology and caches it, so every later request for
 * that symbology gets the same instance.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Barcodes
{
    internal class BarcodeDecoderService
    {
        protected const int NotFound = -1;
        protected const int NoLimit = -1;

        /// <summary>
        /// Instantiates a new <see cref="BarcodeDecoderService"/> instance for copy purposes only.
        /// </summary>
        public BarcodeDecoderService()
        {
            // The parameterless constructor requests Linear only; MaxNumberOfSymbolsToRead keeps
            // its default of 0 and IsImageZoomed stays false.
            this.Symbology = Symbology.Linear;
            this.Decoders = new Dictionary<Symbology, BarcodeDecoder>();
        }

        public BarcodeDecoderService(Symbology symbologyTypes, int maxNumberOfSymbolsToRead, bool isImageZoomed)
        {
            this.Symbology = symbologyTypes;
            this.MaxNumberOfSymbolsToRead = maxNumberOfSymbolsToRead;
            this.Decoders = new Dictionary<Symbology, BarcodeDecoder>();
            this.IsImageZoomed = isImageZoomed;
        }

        #region Properties


        /// <summary>
        /// A cache holding one decoder per symbology value, filled only by GetDecoder.
        /// </summary>
        private Dictionary<Symbology, BarcodeDecoder> Decoders
        {
            get;
            set;
        }

        protected Symbology Symbology
        {
            get;
            set;
        }

        protected int MaxNumberOfSymbolsToRead
        {
            get;
            set;
        }

        internal bool IsImageZoomed
        {
            get;
            set;
        }

        #endregion Properties

        #region Methods

        protected bool IsRequested(Symbology symbologyType)
        {
            // A bitwise AND of the flag sets, so a combined argument counts as requested when any
            // one of its flags is set.
            return (this.Symbology & symbologyType) == 0 ? false : true;
        }

        protected BarcodeDecoder GetDecoder(Symbology symbologyType)
        {
            // None and All are not single symbologies, so they return null and are never cached.
            if (symbologyType == Symbology.None || symbologyType == Symbology.All)
            {
                return null;
            }

            if (this.Decoders.ContainsKey(symbologyType))
            {
                return this.Decoders[symbologyType];
            }

            BarcodeDecoder result = null;
            // A value with no case below leaves result null. That null is still cached, so later
            // calls for it return null straight from the dictionary.
            switch (symbologyType)
            {
                case Symbology.Code39:
                    result = new Code39Decoder();
                    break;

                case Symbology.Code39Ext:
                    result = new Code39ExtDecoder();
                    break;

                case Symbology.Code128:
                    result = new Code128Decoder();
                    break;

                case Symbology.Ean13:
                    result = new Ean13Decoder();
                    break;

                case Symbology.Ean8:
                    result = new Ean8Decoder();
                    break;

                case Symbology.UpcA:
                    result = new UpcADecoder();
                    break;

                case Symbology.UpcE:
                    result = new UpcEDecoder();
                    break;

                case Symbology.Interleaved2Of5:
                    result = new Interleaved2Of5Decoder();
                    break;

                case Symbology.QRCode:
                    result = new QRCodeDecoder();
                    break;
            }
            // The ContainsKey check above ensures this Add never meets an existing key.
            this.Decoders.Add(symbologyType, result);
            return result;
        }

        #endregion Methods
    }
}
