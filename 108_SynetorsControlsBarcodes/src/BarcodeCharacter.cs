using System;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// A representation of barcode char as a sequence
    /// of bytes with +/- 1 value.
    /// </summary>
    internal class BarcodeCharacter
    {
        /// <summary>
        /// Always exactly SymbologyCharLength bytes long; the DataSequence setter enforces this.
        /// </summary>
        private byte[] _data;

        public BarcodeCharacter(byte[] data, int pixelLength, int symbologyCharLength)
        {
            // Must be assigned before DataSequence, because the setter checks the data length
            // against it.
            this.SymbologyCharLength = symbologyCharLength;
            this.DataSequence = data;
            this.PixelsCount = pixelLength;
        }

        /// <summary>
        /// A sequence of bytes with +/- 1 value. Represents
        /// characters width in module widths. "+ 1" indicates
        /// black space with module width = 1, "-1" white space.
        /// </summary>
        public byte[] DataSequence
        {
            get
            {
                return _data;
            }
            set
            {
                // A null value throws NullReferenceException here instead of the range exception.
                if (value.Length == this.SymbologyCharLength)
                {
                    _data = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Data must have length == "
                        + this.SymbologyCharLength.ToString());
                }
            }
        }

        /// <summary>
        /// The intensity tuned number of character pixels.
        /// </summary>
        public int PixelsCount
        {
            get;
            set;
        }

        /// <summary>
        /// The number of bars + spaces in char.
        /// </summary>
        public int SymbologyCharLength
        {
            get;
            set;
        }

    }
}
