using System;
using System.Linq;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Specifies options to align the bars of EanUpc barcodes.
    /// </summary>
    public enum BarsFillMode
    {
        /// <summary>
        /// Fills the full available space.
        /// </summary>
        FillSpace,
        /// <summary>
        /// Makes the sizes of the bars as close as possible.
        /// </summary>
        EnsureEqualSize,
    }

    /// <summary>
    /// Specifies options to determine Code128 barcode type.
    /// </summary>
    public enum Code128CodeType
    {
        /// <summary>
        /// Standard Code128 barcode type.
        /// </summary>
        Standard,
        /// <summary>
        /// Ucc Code128 barcode type.
        /// </summary>
        Ucc,
    }

    /// <summary>
    /// The member values are the letter characters themselves. Casting a member to char yields its
    /// name, for example (char)CodeSet.C is 'C'.
    /// </summary>
    internal enum CodeSet
    {
        A = 'A',
        B = 'B',
        C = 'C',
        D = 'D',
        E = 'E',
    }

    /// <summary>
    /// Specifies options related with compaction mode for PDF417.
    /// </summary>
    public enum CompactionMode
    {
        /// <summary>
        /// Determines the compaction mode based on the data specified.
        /// </summary>
        Unspecified,
        /// <summary>
        /// Force the compaction to always be byte compression.
        /// </summary>
        Byte,
        /// <summary>
        /// Forces the compaction mode to always be Text.
        /// </summary>
        Text,
        /// <summary>
        /// Forces the compaction mode to always be numeric.
        /// </summary>
        Numeric,
    }

    /// <summary>
    /// Specifies options to determine EanUpc barcode type.
    /// </summary>
    public enum EanUpcCodeType
    {
        /// <summary>
        /// Ean13 barcode type.
        /// </summary>
        Ean13,
        /// <summary>
        /// Ean8 barcode type.
        /// </summary>
        Ean8,
        /// <summary>
        /// UpcA barcode type.
        /// </summary>
        UpcA,
        /// <summary>
        /// UpcE barcode type.
        /// </summary>
        UpcE,
    }

    /// <summary>
    /// Specifies Encoding Modes for Qr codes.
    /// </summary>
    public enum EncodingMode
    {
        /// <summary>
        /// This is used to tell application to determine appropriate encoding mode, 
        /// and application will determine encoding mode by examining the input data. 
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Helps to store data that contains only the digits 0 through 9
        /// </summary>
        Numeric,
        /// <summary>
        /// Helps to store data that contains digits 0 through 9, 
        /// upper-case letters A through Z, space, and the nine symbols: $ % * + - . / :  .
        /// </summary>
        Alphanumeric,
        /// <summary>
        /// Helps to store data using 8-bit encoding for the Latin alphabet and kana characters 
        /// or standard ECI character set for multi-language encoding. 
        /// </summary>
        Byte,
        /// <summary>
        /// Helps to support two-byte kanji characters using 78236 cells to map from double-byte 
        /// Shift-JIS characters range 0x8140 to 0x9FFC and 0xE040 to 0xEBBF to 8191 QR code-points.
        /// </summary>
        Kanji,
    }


    /// <summary>
    /// Specifies Fnc1 modes for QR codes.
    /// </summary>
    public enum Fnc1Mode
    {
        /// <summary>
        /// No Fnc1 used. 
        /// </summary>
        None,
        /// <summary>
        /// Used for GS1 application to identify data format. 
        /// </summary>
        Gs1,
        /// <summary>
        /// Used for industry applications to identify data format. 
        /// </summary>
        Industry,
    }

    /// <summary>
    ///  Specifies options to determine GS1 barcode type.
    /// </summary>
    public enum GS1CodeType
    {
        /// <summary>
        /// A general purpose barcode symbol that can only encode numerical data.
        /// </summary>
        Omnidirectional,
        /// <summary>
        /// A general purpose, linear symbol composed of linear component barcode sub-segments with a separator item bar of a height completely independent of the rest of the symbol.
        /// </summary>
        StackedOmnidirectional,
        /// <summary>
        /// A general purpose barcode symbol that can encode numerical data and GS1 data element strings where numerical data are compressed in accordance with the alphanumeric compression
        /// specification and GS1 data element strings are compressed in accordance with the associated algorithms.
        /// </summary>
        Expanded,
        /// <summary>
        /// A general purpose barcode symbol that can encode numerical data and the GS1 data element types "76" and "96" where numerical data are compressed in accordance with the alphanumeric
        /// compression specification.
        /// </summary>
        Truncated,
        /// <summary>
        /// A general purpose linear symbol composed of linear component barcode sub-segments with a separator item bar of a height completely independent of the rest of the symbol.
        /// </summary>
        Stacked,
        /// <summary>
        /// A limited purpose barcode symbol that can encode only the identification component ("01" plus 13-digit extension) data element following GS1 conventions
        /// where numerical data are compressed in accordance with the alphanumeric compression specification.
        /// </summary>
        Limited,
    }

    /// <summary>
    /// Specifies display modes of the headers 
    /// </summary>
    public enum HeaderDisplayMode
    {
        /// <summary>
        /// Hides headers.
        /// </summary>
        Hide,
        /// <summary>
        /// Shows headers.
        /// </summary>
        Show,
    }

    /// <summary>
    /// The values 0 and 1 let the level be used directly as a flag bit. Standard is 0, the default
    /// value of this enum.
    /// </summary>
    internal enum MaxiCodeErrorCorrectionLevel
    {
        Standard = 0x0000,
        Enhanced = 0x0001
    }

    /// <summary>
    /// Specifies options of mode signumbers for MaxiCode.
    /// </summary>
    public enum ModeIndicator
    {
        /// <summary>
        /// This mode signumber can be used to store structured information that is dependent on the requirements 
        /// of the intended application. All the information for routing the package is encoded in Code word 1 through 9
        /// except for the postcode which is encoded in the Primary message using mode 2 or mode 3 character sets.
        /// </summary>
        Mode2 = 2,
        /// <summary>
        /// This mode signumber is also known as the Japan Post Mode.
        /// All the information for routing the package is encoded in Code word 1 through 9 
        /// except for the postcode which is encoded in the Primary message using Mode 2 or Mode 3 character sets.
        /// </summary>
        Mode3,
        /// <summary>
        /// This mode signumber is intended for additional encoding capability outside the UPU S42 agreed message format.
        /// Code words 1 to 9 need not contain specific structured information, and all data to be decoded is located 
        /// in the secondary message which can be appended to the end of a Mode 4 primary message.
        /// </summary>
        Mode4,
        /// <summary>
        /// This mode signumber is intended for additional encoding capability outside the UPU S42 agreed message format.
        /// Code words 1 to 9 need not contain specific structured information, and all data to be decoded is located 
        /// in the secondary message which can be appended to the end of a Mode 5 primary message.
        /// </summary>
        Mode5,
        /// <summary>
        /// This special mode signumber indicates that all of the MaxiCode data, from position 1 through 144, encodes 
        /// the message in a format unknown to the reader. User applications must provide means to determine how to 
        /// interpret the data bits.
        /// </summary>
        Mode6
    }

    /// <summary>
    /// Specifies options to determine error correction level for QR Codes.
    /// </summary>
    public enum QRCodeErrorCorrectionLevel
    {
        /// <summary>
        /// QR Code Error Correction Level Low.
        /// </summary>
        Low = 0x01,
        /// <summary>
        /// QR Code Error Correction Level Medium.
        /// </summary>
        Medium = 0x00,
        /// <summary>
        /// QR Code Error Correction Level Quartil.
        /// </summary>
        Quartil = 0x03,
        /// <summary>
        /// QR Code Error Correction Level High.
        /// </summary>
        High = 0x02,
    }

    /// <summary>
    /// The values are written as binary digit strings in decimal form. For example, Kanji = 1000
    /// reads as the four bits 1000, and Alphanumeric = 10 reads as 0010. They are not the numeric
    /// values of those bit patterns.
    /// </summary>
    internal enum QRModeIndicator
    {
        /// <summary>
        /// Eci = 111 reads as the bits 0111. StructuredAppend = 11 reads as 0011.
        /// </summary>
        Eci = 111,
        Numeric = 1,
        Alphanumeric = 10,
        Byte = 100,
        Kanji = 1000,
        StructuredAppend = 11,
        /// <summary>
        /// Fnc1First = 101 reads as 0101, and Fnc1Second = 1001 reads as 1001. The readers must
        /// supply the leading zeros, which a decimal value cannot keep.
        /// </summary>
        Fnc1First = 101,
        Fnc1Second = 1001,
        /// <summary>
        /// Terminator = 0 reads as the four-bit pattern 0000.
        /// </summary>
        Terminator = 0,
    };

    /// <summary>
    /// Each submode is a separate single bit above the low 16 bits, from 0x10000 to 0x80000. This
    /// lets a submode be combined with a 16-bit value by OR and tested by AND without collisions.
    /// </summary>
    internal enum TextSubmode
    {
        /// <summary>
        /// Alpha is the lowest submode bit, 0x10000, which is 1 &lt;&lt; 16.
        /// </summary>
        Alpha = 0x10000,
        Lower = 0x20000,
        Mixed = 0x40000,
        /// <summary>
        /// Punctuation is 0x80000, which is 1 &lt;&lt; 19. A new submode would need 1 &lt;&lt; 20
        /// to stay distinct from the others.
        /// </summary>
        Punctuation = 0x80000,
    }
}
