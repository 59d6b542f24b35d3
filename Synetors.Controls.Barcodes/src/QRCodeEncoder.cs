using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// <para class="benefit">The Encoder class provides a basic QR barcode encoder.
    /// It supports Byte, Alphanumeric, Numeric, Kanji and mixed encoding
    /// modes; standard and <a href="Synetors.Controls.Barcodes.QRCodeEncoder.html#eci_header">ECI</a>,
    /// as well as <a href="Synetors.Controls.Barcodes.QRCodeEncoder.html#fnc1_header">FNC1</a> encoding.
    /// Mixed, Byte, Extended and FNC1 modes are supported by the auto encoding capability which can be chosen by
    /// assigning <b>Undefined</b> value to the <a href="Synetors.Controls.Barcodes.XamQRCodeBarcode.html#EncodingMode">EncodingMode</a> property.</para>
    /// <para class="body">The QRCodeEncoder class provides a basic QR barcode encoder.
    /// It supports Byte, Alphanumeric, Numeric, Kanji and mixed encoding
    /// modes; standard and <a href="Synetors.Controls.Barcodes.QRCodeEncoder.html#eci_header">ECI</a>,
    /// as well as <a href="Synetors.Controls.Barcodes.QRCodeEncoder.html#fnc1_header">FNC1</a> encoding.
    /// Mixed, Byte, Extended and FNC1 modes are supported by the auto encoding capability which can be chosen by
    /// assigning <b>Undefined</b> value to the <a href="Synetors.Controls.Barcodes.XamQRCodeBarcode.html#EncodingMode">EncodingMode</a> property.</para>
    /// <para class="body">
    /// <table class="table-style0">
    /// <tr class="tr-style0"><th colspan="2">Encoding Mode</th></tr>
    /// <tr class="tr-style1"><td class="td-style0"><b>Numeric mode</b></td><td class="td-style1">character set 0-9</td></tr>
    /// <tr class="tr-style2"><td class="td-style2"><b>Alphanumeric mode</b></td><td class="td-style3">character set 0-9 A-Z  space \$%*+-./:</td></tr>
    /// <tr class="tr-style1"><td class="td-style0"><b>Byte (ISO/IEC 8859-1) mode</b></td><td class="td-style1">Binary data</td></tr>
    /// <tr class="tr-style2"><td class="td-style2"><b>Japanese Kanji mode</b></td><td class="td-style3">JIS X 0208</td></tr>
    /// </table></para>
    /// <para class="body">In Alphanumeric and Numeric mode Control characters are not supported.</para>
    /// <para class="body">In Byte mode control characters are supported, except ASCII FNC1 which must be only encoded as FNC1.</para>
    /// <para class="body">The Kanji characters are a subset of Hankaku characters for Japanese Language, the valid Kanji characters are in
    /// the ranges from 0x8100 to 0x9FFF and 0xE040 to 0xEBBF.</para>
    /// <para class="body">The Control characters include ASCII 0-31 and ASCII FNC1.</para>
    /// <para class="body"><b>Control characters:</b></para>
    /// <para class="body">ASCII 0-31 are control characters only valid for byte encoded data.</para>
    /// <para class="body">ASCII 29 encodes a group separator (GS) that may be used either as data (e.g. in an AIM Application Identifier message field) or as a mode switching character for FNC1 based encodation.</para>
    /// <para class="body">ASCII FNC1 consists of a single character value 29 which MUST be input for the Encoder to interpret the data as encoded data (This is the value defined in ISO/IEC 8859-1: “Latin-1” and ASCII and not the value defined in AIM ISS Uniform Symbology Specification.)</para>
    /// <para class="body"><b>Important!</b> ASCII FNC1 is valid for byte encoded data only.</para>
    /// <para class="body"><b>Characters valid in the Alphanumeric mode:</b></para>
    /// <para class="body">When byte encoded data is input for encoding, the encoder will interpret ASCII 0 – 31 as the control characters they represent. However, if interpreted as Alphanumeric data valid data is limited to ASCII 32 – 90 which are the uppercase alphanumeric characters.</para>
    /// <para class="body"><b>Characters valid in the Numeric mode:</b></para>
    /// <para class="body">ASCII 48 – 57 are valid in any encoding mode and are the only characters valid for the Numeric encoding mode. The remaining ASCII range ASCII 0 – 47 and ASCII 58 – 255 are invalid. The additional inclusions for Alphanumeric and Byte mode are ASCII 0 – 47 and ASCII 58 – 90 for Alphanumeric and 58 – 255 for byte. See the Encoding Mode ranges below for complete range details.</para>
    /// <para class="body">Numeric mode ranges</para>
    /// <para class="body">Character 30-39 (‘0’-’9’)</para>
    /// <para class="body">Alphanumeric mode ranges</para>
    /// <para class="body">Characters 30-39 (‘0’-’9’)</para>
    /// <para class="body">Character 32 (’ ‘)</para>
    /// <para class="body">Character 36 (‘$’)</para>
    /// <para class="body">Character 37 (‘%’)</para>
    /// <para class="body">Character 42 (‘*’)</para>
    /// <para class="body">Character 43 (‘+’)</para>
    /// <para class="body">Character 45 (‘-’)</para>
    /// <para class="body">Character 46 (‘.’)</para>
    /// <para class="body">Character 47 (‘/’)</para>
    /// <para class="body">Character 58 (‘:’)</para>
    /// <para class="body">Character 65-90 (‘A’-‘Z’)</para>
    /// <para class="body">Byte Mode ranges</para>
    /// <para class="body">Character 0-255</para>
    /// <para class="body"><b>Kanji mode ranges</b></para>
    /// <para class="body">Character 0x8140-0x9FFF and 0xe040-0xEBBF (double byte)</para>
    /// <para class="body">Character 0-127</para>
    /// <para class="body">Character 161-223</para>
    /// <para class="heading">
    /// <a id="eci_header" />
    /// ECI Encoding</para>
    /// <para class="body">The Encoder supports <a href="Synetors.Controls.Barcodes.XamQRCodeBarcode.html#EciHeaderDisplayMode">HeaderDisplayMode</a> and
    /// <a href="Synetors.Controls.Barcodes.XamQRCodeBarcode.html#EciNumber">EciNumber</a> properties for ECI encoding. An Extended Channel Interpretation (ECI) Designator
    /// identifies information that specifies and/or indicates a change to the data interpretation by means of a specified or recommended protocol (for example, to adapt the Reader to a different Ciient system Page), and/or indicates how a data stream can be parsed into message segments which are encoded in different modes.</para>
    /// <para class="body">ECI encoding uses different character sets with different encoding schemes. The default is no special character
    /// set so Latin character set and ISO/IEC 8859-1 encoding is used for encoding alphanumeric and byte data. When other than the
    /// default encoding should be used ECI designator must be inserted to mark the message segment with the new character encoding.</para>
    /// <para class="body">Please see the AIMur1997 documentation in the AIM ISS Uniform Symbology Specification for complete information regarding ECI encoding.</para>
    /// <para class="body">For full list of encoding names supported by the Synetors barcode take a look at
    /// <a href="Synetors.Controls.Barcodes.BarcodeAlgorithm~EncodingNameByEci.html">EncodingNameByEci</a> dictionary.</para>
    /// <para class="heading">
    /// <a id="fnc1_header" />
    /// FNC1 Data Reference</para>
    /// <para class="body">When the Encoder receives data, before it starts doing anything with the data, it will check the first 2 characters to see if it is an indication that the data needs to be FNC1 encoded. The following table shows the values that must be placed in the first 2 characters of the Data input to indicate the data needs to be FNC1 encoded.</para>
    /// <para class="body">Refer to the application standard for information regarding how FNC1 encoded should be interpreted or decoded.</para>
    /// <para class="body">These examples show how to set the properties of XamQRCodeBarcode object so that the FNC1 encoding is invoked when <a href="Synetors.Controls.Barcodes.XamQRCodeBarcode.html#Fnc1Mode">Fnc1Mode</a> is set to Industry:
    /// <code lang="xaml">
    /// <![CDATA[
    /// <ig:XamQRCodeBarcode 
    ///     ApplicationIndicator="11" 
    ///     Fnc1Mode="Industry" 
    ///     Data="666666" />
    /// ]]>
    /// </code>
    /// </para>
    /// <para class="body">Instead of setting the FNC1 position in properties and setting the 11 in the data you can set all properties and position in the data.
    /// This approach is shown in following example:
    /// <code lang="xaml">
    /// <![CDATA[
    /// <ig:XamQRCodeBarcode 
    ///     Data="%11666666" 
    ///     Fnc1Mode="Industry"/>
    /// ]]>
    /// </code></para>
    /// <para class="body">Exactly equal result as shown below allowed by the XamQRCodeBarcode class, is possible:
    /// <code lang="xaml">
    /// <![CDATA[
    /// <ig:XamQRCodeBarcode 
    ///     ApplicationIndicator="11" 
    ///     Fnc1Mode="Industry" 
    ///     Data="%666666" />
    /// ]]>
    /// </code>
    /// </para>
    /// <para class="body">These examples shows how to set the properties of XamQRCodeBarcode object so that the FNC1 encoding is invoked when <a href="Synetors.Controls.Barcodes.XamQRCodeBarcode.html#Fnc1Mode">Fnc1Mode</a> is set to Gs1:
    /// <code lang="xaml">
    /// <![CDATA[
    /// <ig:XamQRCodeBarcode 
    ///     Fnc1Mode="Gs1" 
    ///     Data="(12)666666" />
    /// ]]>
    /// </code>
    /// </para>
    /// <para class="body">Instead of setting the FNC1 position in properties and leaving the field separator in the data, you can use field separator in the data.
    /// This approach is shown in following example:
    /// <code lang="xaml">
    /// <![CDATA[
    /// <ig:XamQRCodeBarcode Data="(12)666666" Fnc1Mode="Gs1"/>
    /// ]]>
    /// </code></para>
    /// <para class="body">Another example:
    /// <code lang="xaml">
    /// <![CDATA[
    /// <ig:XamQRCodeBarcode
    ///     Data="(17)060621(10)ABC123(420)113456(21)123456789012345678(91)EF12(92)345678901234567890123456789012" 
    ///     EncodingMode="Alphanumeric" 
    ///     ErrorCorrectionLevel="QuarterHigh" 
    ///     Fnc1Mode="Gs1" 
    ///     QuietZoneMinThickness="3.8mm"
    ///     SizeVersion="Version6"/>
    /// ]]>
    /// </code>
    /// </para>
    /// </summary>
    internal class QRCodeEncoder : BarcodeEncodedAlgorithm
    {
        #region Members

        // invalid algorithm input ineteger value
        private const int InvalidValue = -2;

        // check all
        private const int AllInclusive = -1;

        // representation of empty cell.
        private const int EmptyCell = -1;

        // String - containing Kanji characters
        private System.Text.Encoding _kanjiEncoding;       // set to Shift-JIS (Microsoft CP932)

        // Fnc1 position list
        private List<int> Fnc1Positions;

        #endregion // Members

        #region Constructor

        /// <summary>
        /// Consturctor: QRCodeEncoder class
        /// </summary>
        /// <param name="barcode">QR barcode to use for encoding.</param>
        public QRCodeEncoder(IQRCodeBarcode barcode)
            : base(barcode)
        {
            Barcode = barcode;
        }

        #endregion  // Constructor

        #region Public Methods

        /// <summary>
        /// Encodes the data
        /// </summary>
        /// <returns>Encoded data.</returns>
        public int[][] EncodeData()
        {
            this.SetProperties();
            string data = Barcode.Data;
            SizeVersion version = Barcode.SizeVersion;
            QRCodeErrorCorrectionLevel level = Barcode.ErrorCorrectionLevel;

            StringBuilder sbHeader = new StringBuilder();

            if (Barcode.EciHeaderDisplayMode == HeaderDisplayMode.Show)
            {
                sbHeader.Append(GetEciHeader(Barcode.EciNumber));
            }

            Fnc1Mode mode = Barcode.Fnc1Mode;

            // fill Fnc1Mode
            sbHeader.Append(SetFnc1Mode(mode, Barcode.ApplicationIndicator));

            // The FNC1 character depends on the requested mode: 0x1D for byte and '%' for
            // everything else, including automatic.
            if (mode == Fnc1Mode.Gs1 || mode == Fnc1Mode.Industry)
            {
                char fnc1Char = GetFnc1Character(Barcode.EncodingMode);

                // "fnc1Data" will hold data with inserted field separators.
                string fnc1Data = data;

                if (mode == Fnc1Mode.Gs1)
                {
                    // verify the presence of application identifiers and their order
                    fnc1Data = Gs1Helper.VerifyApplicationIdentifier(fnc1Data, fnc1Char);

                    // check if properlty invoked
                    if (string.IsNullOrEmpty(fnc1Data))
                    {
                        string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidAI"));
                        Debug.Assert(false, message);
                        ArgumentException exception = new ArgumentException(message);
                        throw exception;
                    }
                }

                // We only want to save the positions of the Fnc1 translated to Field Seperators.
                // FNC1 positions are relative to the original input string.  So, we can only save
                // the position of the Fnc1 characters after we send it over to Gs1Helper.

                // if position 0 is set, then we don't need to worry about "data" since the byte
                // overload will take care of setting the FNC1 character.
                if (data.Equals(fnc1Data) == false)
                {
                    SaveFnc1Positions(data, fnc1Data, fnc1Char);
                    data = fnc1Data;
                }
            }

            // Encode data into codewords
            List<string> encodedData = this.ConvertData(data, version, Barcode.EncodingMode);
            string strEncodedData = GetStringDataOfList(encodedData);

            int versionNumber;

            // Choose version
            versionNumber = GetVersionNumber(version, (int)level, strEncodedData.Length + sbHeader.ToString().Length);

            // Fix length field to correct size if needed
            string strFixedEncodedData = this.FixEncodedData(encodedData, versionNumber);

            // if length needs to be changed again to new size, do it.
            while (strEncodedData.Length != strFixedEncodedData.Length)
            {
                strEncodedData = strFixedEncodedData;
                versionNumber = GetVersionNumber(version, (int)level, strFixedEncodedData.Length + sbHeader.ToString().Length);
                strFixedEncodedData = this.FixEncodedData(encodedData, versionNumber);
            }

            int dataBits = QRCodeAlgorithm.DataBitsCapacity[(int)level][versionNumber];

            sbHeader.Append(strFixedEncodedData);

            // Add terminator
            sbHeader.Append(GetTerminator(sbHeader.ToString(), (int)level, versionNumber));

            // Compensate for bits needed until width of codewords and create codewords
            string[] codewords = DivideIntoCodewords(sbHeader.ToString().ToCharArray(), dataBits);

            // Use PadCodewords to fill width limitation
            string[] widthPadCodewords = FillWidthPads(codewords, dataBits);

            int dataCodewordsNumber = QRCodeAlgorithm.DataCodewordsCapacity[versionNumber];

            byte[] rsEccCodewords;
            byte[] rsBlockOrderTemp;

            string file;
            MemoryStream stream;
            StreamReader reader;
            try
            {
                // generate Reed-Solomon cyclic polynomials
                file = level.ToString().Substring(0, 1);
                stream = new MemoryStream(ResourceHelper.GetResourceBytes("ecc" + versionNumber + file));
                reader = new StreamReader(stream);
                // The resource has two Base64 lines: the first holds the block order and the
                // second the ECC codeword count, with only element 0 of the second line used.
                // Swapping the reads would mix up the two.
                rsBlockOrderTemp = Convert.FromBase64String(reader.ReadLine());
                rsEccCodewords = Convert.FromBase64String(reader.ReadLine());
                reader.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                throw new ArgumentException(ex.Message);
            }

            string[] encodedDataCodewords = AddErrorCorrectionCodewords(widthPadCodewords, dataCodewordsNumber, rsEccCodewords, rsBlockOrderTemp);

            // Symbol side grows by 4 modules per version. Version 1 is 21 modules and version 40
            // is 177.
            int numberModulesPerSide = 17 + (versionNumber * 4);

            // Create final matrix
            int[][] barcodeMatrix = CreateMatrix(GetStringDataOfList(new List<string>(encodedDataCodewords)),
                                                  numberModulesPerSide, versionNumber, level);

            return barcodeMatrix;
        }

        #endregion // Public Methods

        /// <summary>
        /// Records the indexes in fnc1Data of the FNC1 characters that Gs1Helper inserted. It walks
        /// both strings together: in GS1 mode, a parenthesis in the original is skipped. A
        /// character that differs from the original and equals fnc1Char counts as inserted; any
        /// other character advances the original index. The walk stops when the original string
        /// runs out.
        /// </summary>
        private void SaveFnc1Positions(string data, string fnc1Data, char fnc1Char)
        {

            int j = 0;

            for (int i = 0; i < fnc1Data.Length; i++)
            {
                if (j == data.Length)
                {
                    return;
                }

                if (this.Fnc1Mode == Fnc1Mode.Gs1)
                {
                    // Only one parenthesis is skipped per step, so ")(" in a row is handled across
                    // two iterations.
                    if (data[j] == '(' || data[j] == ')')
                    {
                        j++;
                    }
                }

                char c = fnc1Data[i];
                // If we are here, either 1) we have a fnc1 character in our data or 2) we
                // have a field separator because of the Gs1 sequence. Determine that we
                // are in case 2 below.
                if (c.Equals(data[j]) == false && c.Equals(fnc1Char)) 
                {
                    Fnc1Positions.Add(i);
                }
                else
                {
                    j++;
                }
            }
        }

        #region Static methods

        /// <summary>
        /// Gets the terminator string
        /// </summary>
        /// <param name="data">Encoded data</param>
        /// <param name="level">Binary representation of EccLevel value</param>
        /// <param name="version">Binary representation of SymbolSize value</param>
        /// <returns>The 2-9 bits long string</returns>
        private static string GetTerminator(string data, int level, int version)
        {
            string strTerminator = string.Empty;

            // get length needed for terminator
            int terminatorLength = GetTerminatorLength(data.Length, level, version);

            if (terminatorLength > 0)
            {
                // if incomplete, fill to 8-bit limit
                strTerminator = 0.ToString().PadLeft(terminatorLength, '0');
            }

            return strTerminator;
        }

        /// <summary>
        /// Gets the length of terminator string
        /// </summary>
        /// <param name="dataLength">length of data string</param>
        /// <param name="level">error correction level</param>
        /// <param name="version">version number</param>
        /// <returns>Length of terminator string</returns>
        private static int GetTerminatorLength(int dataLength, int level, int version)
        {
            int remainderLength;
            // For automatic sizing (version 0), the capacity of version 40 is used as the upper
            // bound because no version has been chosen yet.
            int dataBits = (version == 0) ? QRCodeAlgorithm.DataBitsCapacity[level][40] : QRCodeAlgorithm.DataBitsCapacity[level][version];

            if (dataLength == dataBits)
            {
                return 0;
            }

            remainderLength = dataLength % 8;
            remainderLength = (remainderLength == 0) ? 0 : 8 - remainderLength;

            // if terminator can't be fully added
            if (remainderLength < 4 && version != 0)
            {
                // if additional 8 bits can be added
                if (dataBits - (remainderLength + dataLength) >= 8)
                {
                    remainderLength = remainderLength + 8;
                }
            }
            return remainderLength;
        }

        #endregion // Static methods

        #region Private methods

        /// <summary>
        /// Walks the list in steps of three (mode indicator, count field, data bits) and resizes
        /// each count field to the width required by the version group of the chosen version. The
        /// mode index comes from the 4-bit indicator: trimming leading zeros from "0001", "0010",
        /// "0100" or "1000" leaves 1 to 4 characters, giving indexes 0 to 3 (numeric, alphanumeric,
        /// byte, kanji). This relies on every entry at a multiple of three being a mode indicator,
        /// and on DataSize holding one count per segment in the same order.
        /// </summary>
        private string FixEncodedData(List<string> encodedData, int version)
        {
            // calculate new string data res
            string strEncodedData = GetStringDataOfList(encodedData);

            // select proper version number group
            int versionNumberIndex = (version < 10) ? 0 : (version < 27) ? 1 : 2;
            bool bFixed = false;

            // check lenght field bits size
            for (int i = 0; i < encodedData.Count; i += 3)
            {
                // get current length field size
                int length = encodedData[i].TrimStart(new char[] { '0', }).Length - 1;
                // get proper length field size
                int lengthBitSize = QRCodeAlgorithm.CharacterCountIndicatorBitsNumber[length][versionNumberIndex];

                if (encodedData[i + 1].Length != lengthBitSize)
                {
                    // set new size
                    encodedData[i + 1] = BaseConvert(2, DataSize[i / 3].ToString(), 10).PadLeft(lengthBitSize, '0');
                    bFixed = true;
                }

            }

            if (bFixed)
            {
                strEncodedData = GetStringDataOfList(encodedData);
            }

            return strEncodedData;
        }


        /// <summary>
        /// Performs QR code basic settings initialization
        /// </summary>
        private void SetProperties()
        {
            this.SetEncoding();

            this.Fnc1Positions = new List<int>();   // no FNC1 present 
            this.DataSize = new List<int>();  // no data encoded
        }

        /// <summary>
        /// Gets the Fnc1Mode code used for barcode composition.
        /// </summary>
        /// <param name="mode">Specifies the Fnc1Mode code to use for encoding.</param>
        /// <param name="applicationIndicator">Specifies an application indicator to use when Fnc1Mode is Industry.</param>
        /// <returns>
        /// FNC1 codeword as determined by Fnc1Mode
        /// </returns>
        private static string SetFnc1Mode(Fnc1Mode mode, string applicationIndicator)
        {
            StringBuilder fnc1ModeCode = new StringBuilder();

            switch (mode)
            {
                case Fnc1Mode.Gs1:
                    // Gs1 is decimal value 101 (binary 101 meaning 1011000...)
                    fnc1ModeCode.Append(101.ToString().PadLeft(4, '0'));
                    break;
                case Fnc1Mode.Industry:
                    // Industry is decimal value 1001 ( binary 1001 meaning 10011000...)
                    fnc1ModeCode.Append(1001.ToString().PadLeft(4, '0'));
                    string ai = GetApplicationIndicatorCodeword(applicationIndicator);
                    // An invalid application indicator in Industry mode stops the encoding instead
                    // of producing a header without the indicator byte.
                    if (string.IsNullOrEmpty(ai))
                    {
                        string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidPropertyValue"), "ApplicationIndicator", "{a-z, A-Z, 00", "99}");
                        Debug.Assert(false, message);
                        ArgumentException exception = new ArgumentException(message);
                        throw exception;
                    }
                    fnc1ModeCode.Append(ai);

                    break;
            }

            return fnc1ModeCode.ToString();
        }

        #region Encoding setting/translation methods

        /// <summary>
        /// Sets the QR encoding - Encoder Eci assignment values go from ECI_ISO_8859_1 = 3 through ECI_GB2312 = 25.
        /// </summary>
        private void SetEncoding()
        {

            Encoding qrEncoding;

            string encodingName = string.Empty;

            try
            {
                encodingName = BarcodeAlgorithm.EncodingNameByEci[Barcode.EciNumber];
            }
            catch
            {
                string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("NotSupportedEncoding"), "Eci number", Barcode.EciNumber);
                Debug.Assert(false, message);
                throw new ArgumentException(message);
            }

            qrEncoding = GetEncoding(encodingName);

            this.QrEncoding = qrEncoding;
        }

        #endregion // Encoding setting/translation methods

        /// <summary>
        /// Graph the previously encoded data into the proper matrix
        /// </summary>
        /// <param name="version">Desired format version</param>
        /// <param name="level">Wanted level of the error correction</param>
        /// <param name="encodedDataLength">Length of data string</param>
        /// <returns>QR format version number</returns>
        private static int GetVersionNumber(SizeVersion version, int level, int encodedDataLength)
        {
            int versionNumber = (int)version;
            // The terminator length is measured against the requested version, or against version
            // 40 when automatic. The search then looks for the smallest version whose capacity
            // holds data plus terminator.
            int terminatorLength = GetTerminatorLength(encodedDataLength, level, versionNumber);

            if (versionNumber == 0)
            {
                versionNumber = 1;
                // try to find the most suitable version
                for (int i = 1; i < 40; i++)
                {
                    if (QRCodeAlgorithm.DataBitsCapacity[level][versionNumber] >= encodedDataLength + terminatorLength)
                    {
                        break;
                    }

                    versionNumber++;
                }
            }

            return versionNumber;
        }

        /// <summary>
        /// Gets the string representation of the list.
        /// </summary>
        /// <param name="encodedData">list for string convertion</param>
        /// <returns>result of string</returns>
        private static string GetStringDataOfList(List<string> encodedData)
        {
            StringBuilder strEncodedData = new StringBuilder();

            foreach (string segment in encodedData)
            {
                strEncodedData.Append(segment);
            }

            return strEncodedData.ToString();
        }

        /// <summary>
        /// Create QR code from coded data
        /// </summary>
        /// <param name="dataBitsString">Encoded data string</param>
        /// <param name="modulesNumberPerSide">Determines the number of modules per symbol side - 21..177</param>
        /// <param name="versionNumber">Ranges from 1 to 40</param>
        /// <param name="level">Error correction level</param>
        /// <returns>Barcode matrix</returns>
        private static int[][] CreateMatrix(string dataBitsString, int modulesNumberPerSide, int versionNumber, QRCodeErrorCorrectionLevel level)
        {

            // The mask is chosen first because format info holds the mask bits and must be written
            // before the data.
            byte mask = CalculateMask(dataBitsString, modulesNumberPerSide, (int)level, versionNumber);

            // Set empty matrix
            int[][] matrix = CreateFunctionPatternsMatrix(modulesNumberPerSide, versionNumber);

            // Set Format Information area
            matrix = FillFormatInfo((int)level, mask, matrix);

            // Set Version information
            matrix = FillVersionInfo(versionNumber, matrix);

            // Set Data bits
            matrix = FillDataBits(dataBitsString, mask, matrix);

            return matrix;
        }

        /// <summary>
        /// Makes the matrix with the prescribed fields
        /// </summary>
        /// <param name="modulesNumberPerSide">See mentioned constructor</param>
        /// <param name="version">Prescribed QR format version</param>
        /// <returns>matrix with the fields</returns>
        private static int[][] CreateFunctionPatternsMatrix(int modulesNumberPerSide, int version)
        {
            int[][] matrix = CreateEmptyMatrix(modulesNumberPerSide);
            matrix = FillFinderPatternsAndSeparators(matrix);
            // single dark module
            matrix[matrix.Length - 8][8] = 1;

            matrix = FillAlignmentPatterns(version, matrix);
            matrix = FillTimingPatterns(matrix);
            return matrix;
        }

        /// <summary>
        /// Makes the matrix with the timing patterns
        /// </summary>
        /// <param name="matrix">Matrix for modification (should contain prepared finder patterns and separators)</param>
        /// <returns>modified matrix</returns>
        private static int[][] FillTimingPatterns(int[][] matrix)
        {
            for (int i = 8; i < matrix.Length - 8; i++)
            {
                if (
                  (((matrix[i][6] != EmptyCell && matrix[i][6] != InvalidValue) && matrix[i][6] != 0)
                        && matrix[i][6] != 1)
                  || (((matrix[6][i] != EmptyCell && matrix[6][i] != InvalidValue) && matrix[6][i] != 0)
                        && matrix[6][i] != 1)
                  )
                {
                    string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("EncodingError"));
                    Debug.Assert(false, message);
                    throw new ArgumentException(message);
                }

                // zero or one shows that we are 1. filling matrix cell and 2. determine pattern type indirectly
                int moduleDarkling = (i + 1) % 2;
                if (matrix[i][6] == EmptyCell)
                {
                    matrix[i][6] = moduleDarkling;
                }

                // horizontal line
                if (matrix[6][i] == EmptyCell)
                {
                    matrix[6][i] = moduleDarkling;
                }
            }

            return matrix;
        }

        /// <summary>
        /// Makes the matrix with the alignment patterns
        /// </summary>
        /// <param name="version">QR format version</param>
        /// <param name="matrix">Matrix for modification (should contain prepared finder patterns and separators)</param>
        /// <returns>modified matrix</returns>
        private static int[][] FillAlignmentPatterns(int version, int[][] matrix)
        {
            // align pattern exist only for version 2 and higher
            if (version >= 2)
            {
                int index = version - 1;
                // available positions for alignment patterns - their coordinates always form a square
                int[] aligmnentPatternIdxs = QRCodeAlgorithm.AlignmentPatternsIndexes[index];
                // square side size
                int aligmnentLen = QRCodeAlgorithm.AlignmentPatternsIndexes[index].Length;

                // for each possible x coordinate
                for (int i = 0; i < aligmnentLen; i++)
                {
                    // for each possible y coordinate
                    for (int j = 0; j < aligmnentLen; j++)
                    {
                        // coordinate x and y might be inverted without any matter
                        int x = aligmnentPatternIdxs[i];
                        int y = aligmnentPatternIdxs[j];

                        // don't place alignment pattern it it would override other patterns
                        if (matrix[x][y] == EmptyCell)
                        {
                            // upper left coordinates of pattern
                            int left = y - 2;
                            int top = x - 2;

                            // write alignment pattern to matrix
                            for (int k = 0; k < 5; k++)
                            {
                                for (int l = 0; l < 5; l++)
                                {
                                    if (matrix[top + k][left + l] == EmptyCell)
                                    {
                                        matrix[top + k][left + l] = QRCodeAlgorithm.AlignmentPattern[k][l];
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return matrix;
        }

        /// <summary>
        /// Makes the matrix with the finder patterns and separators
        /// </summary>
        /// <param name="matrix">Matrix for modification</param>
        /// <returns>Modified matrix</returns>
        private static int[][] FillFinderPatternsAndSeparators(int[][] matrix)
        {
            int finderPatternLen = QRCodeAlgorithm.FinderPattern[0].Length;
            // upper left corner
            matrix = FillFinderPattern(0, 0, matrix);
            // upper right corner
            matrix = FillFinderPattern(matrix.Length - finderPatternLen, 0, matrix);
            // lower left corner
            matrix = FillFinderPattern(0, matrix.Length - finderPatternLen, matrix);

            int horizontalSepLen = QRCodeAlgorithm.HorizontalSeparatorPattern[0].Length;
            // horizontal separation pattern to the upper left pattern
            matrix = FillHorizontalSeparationPattern(0, horizontalSepLen - 1, matrix);
            // horizontal separation pattern to the upper right pattern
            matrix = FillHorizontalSeparationPattern(matrix.Length - horizontalSepLen, horizontalSepLen - 1, matrix);
            // horizontal separation pattern to the lower left pattern
            matrix = FillHorizontalSeparationPattern(0, matrix.Length - horizontalSepLen, matrix);

            int verticalSepLen = QRCodeAlgorithm.VerticalSeparatorPattern.Length;
            // vertical separation pattern to the upper left pattern
            matrix = FillVerticalSeparationPattern(verticalSepLen, 0, matrix);
            // vertical separation pattern to the upper right pattern
            matrix = FillVerticalSeparationPattern(matrix.Length - verticalSepLen - 1, 0, matrix);
            // vertical separation pattern to the lower left pattern
            matrix = FillVerticalSeparationPattern(verticalSepLen, matrix.Length - verticalSepLen, matrix);

            return matrix;
        }

        /// <summary>
        /// Makes the matrix with the vertical separation pattern
        /// </summary>
        /// <param name="xIndex">Coordinate x - horizontal location of the 0.0 point</param>
        /// <param name="yIndex">Coordinate y - vertical location of the 0.0 point</param>
        /// <param name="matrix">Matrix for modification</param>
        /// <returns>Modified matrix</returns>
        private static int[][] FillVerticalSeparationPattern(int xIndex, int yIndex, int[][] matrix)
        {
            for (int i = 0; i < 7; i++)
            {
                if (matrix[yIndex + i][xIndex] != EmptyCell)
                {
                    string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("EncodingError"));
                    Debug.Assert(false, message);
                    throw new ArgumentException(message);
                }

                matrix[yIndex + i][xIndex] = QRCodeAlgorithm.VerticalSeparatorPattern[i][0];
            }

            return matrix;
        }

        /// <summary>
        /// Makes the matrix with the horizontal separation pattern
        /// </summary>
        /// <param name="xIndex">Coordinate x - horizontal location of the 0.0 point</param>
        /// <param name="yIndex">Coordinate y - vertical location of the 0.0 point</param>
        /// <param name="matrix">Matrix for modification</param>
        /// <returns>Modified matrix</returns>
        private static int[][] FillHorizontalSeparationPattern(int xIndex, int yIndex, int[][] matrix)
        {
            for (int i = 0; i < 8; i++)
            {
                if (matrix[yIndex][xIndex + i] != EmptyCell)
                {
                    string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("EncodingError"));
                    Debug.Assert(false, message);
                    throw new ArgumentException(message);
                }

                matrix[yIndex][xIndex + i] = QRCodeAlgorithm.HorizontalSeparatorPattern[0][i];
            }
            return matrix;
        }

        /// <summary>
        /// Makes the matrix with the finder pattern
        /// </summary>
        /// <param name="xIndex">Coordinate x - horizontal location of the 0.0 point</param>
        /// <param name="yIndex">Coordinate y - vertical location of the 0.0 point</param>
        /// <param name="matrix">Matrix for modification</param>
        /// <returns>Modified matrix</returns>
        private static int[][] FillFinderPattern(int xIndex, int yIndex, int[][] matrix)
        {
            for (int i = 0; i < 7; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    matrix[yIndex + i][xIndex + j] = QRCodeAlgorithm.FinderPattern[i][j];
                }
            }
            return matrix;
        }

        /// <summary>
        /// Makes the matrix with format information - how the barcode is encoded
        /// </summary>
        /// <param name="level">Codeword - error correction level</param>
        /// <param name="mask">Codeword - mask used to ensure proper pixel distribution</param>
        /// <param name="matrix">Matrix for modification</param>
        /// <returns>Modified matrix</returns>
        private static int[][] FillFormatInfo(int level, int mask, int[][] matrix)
        {
            byte[] formatInfoArray = CreateFormatInfo(level, mask);

            for (int i = 0; i < formatInfoArray.Length; i++)
            {
                // FormatInfoCells is ordered from the least significant bit.
                byte formatInfoBit = formatInfoArray[formatInfoArray.Length - 1 - i];  // reversed
                int xIndex = QRCodeAlgorithm.FormatInfoCells[i][0];
                int yIndex = QRCodeAlgorithm.FormatInfoCells[i][1];

                matrix[yIndex][xIndex] = formatInfoBit;

                // fill adjacent fields

                // backwards vertical
                if (i < 8)
                {
                    int x = matrix.Length - i - 1;
                    matrix[8][x] = formatInfoBit;
                }
                else
                {
                    // forward horizontal
                    int y = matrix.Length - 7 + (i - 8);
                    matrix[y][8] = formatInfoBit;
                }
            }
            return matrix;
        }

        /// <summary>
        /// Creates the format info
        /// </summary>
        /// <param name="level">Format info - error correction level</param>
        /// <param name="mask">Format info - mask</param>
        /// <returns>Bit array of the format info</returns>
        private static byte[] CreateFormatInfo(int level, int mask)
        {
            // 5 data bits followed by 10 BCH bits = 15 bits
            StringBuilder formatInfo = new StringBuilder();

            int dataBits = (level << 3) | mask;

            formatInfo.Append(BaseConvert(2, dataBits.ToString(), 10).PadLeft(5, '0'));

            // fill last 10 bits
            int bchCode = Bch.GetBchCode(dataBits, 1335);
            formatInfo.Append(BaseConvert(2, bchCode.ToString(), 10).PadLeft(10, '0'));

            // The 15-bit string is XORed with the fixed pattern 21522 (binary 101010000010010)
            // through GfArithmetics.CalculateSumOfBits.
            string mp = BaseConvert(2, 21522.ToString(), 10).PadLeft(15, '0');
            // exor by mask pattern
            return GfArithmetics.CalculateSumOfBits(GetBitsArray(formatInfo.ToString()), GetBitsArray(mp));
        }

        /// <summary>
        /// Gets the array representation of string bits
        /// </summary>
        /// <param name="bits">Bits string</param>
        /// <returns>Array of numbers</returns>
        private static byte[] GetBitsArray(string bits)
        {
            byte[] bitsArray = new byte[bits.Length];
            for (int i = 0; i < bits.Length; i++)
            {
                bitsArray[i] = byte.Parse(bits[i].ToString());
            }
            return bitsArray;
        }

        /// <summary>
        /// Makes the matrix with version information
        /// </summary>
        /// <param name="version">Currently used QR format version</param>
        /// <param name="matrix">Matrix for modification</param>
        /// <returns>Modified matrix</returns>
        private static int[][] FillVersionInfo(int version, int[][] matrix)
        {
            // version information is needed for 7 and highter versions version > 6
            if (version >= 7)
            {
                string versionInfoString = CreateVersionInfo(version);

                int c = 17;
                // fill two locations
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // Characters '0' and '1' become 0 and 1.
                        int bit = versionInfoString[c] - '0';
                        c--;

                        matrix[matrix.Length - 11 + j][i] = bit;   // lower left
                        matrix[i][matrix.Length - 11 + j] = bit;   // upper right
                    }
                }
            }

            return matrix;
        }

        /// <summary>
        /// Creates Version Information string.
        /// </summary>
        /// <param name="version">Desired version</param>
        /// <returns>Version info string</returns>
        private static string CreateVersionInfo(int version)
        {
            // version Information - 6 bits and 12 BCH bits = 18 bits
            StringBuilder binVerInfo = new StringBuilder();

            binVerInfo.Append(BaseConvert(2, version.ToString(), 10).PadLeft(6, '0'));

            // generate code
            int bchVerInfo = Bch.GetBchCode(version, 7973);

            // append the code
            binVerInfo.Append(BaseConvert(2, bchVerInfo.ToString(), 10).PadLeft(12, '0'));

            return binVerInfo.ToString();
        }

        /// <summary>
        /// Makes the matrix with bits of data
        /// </summary>
        /// <param name="dataBits">Stream of data bits</param>
        /// <param name="mask">Defines the way how the pixels will be distributed</param>
        /// <param name="matrix">Matrix for modification</param>
        /// <returns>Modified matrix</returns>
        private static int[][] FillDataBits(string dataBits, byte mask, int[][] matrix)
        {
            int dataBitIndex = 0;
            int yIndex = -1;    // move upwards
            int counter = matrix.Length - 1;
            int startIndex = counter;

            // fill each line
            for (; counter > 0; counter -= 2)
            {
                // don't use lines of timing pattern
                if (counter == 6) counter--;

                // go through matrix way
                for (int i = startIndex; i < matrix.Length && i >= 0; i += yIndex)
                {
                    // 2 values per line
                    for (int j = 0; j < 2; j++)
                    {
                        int xIndex = counter - j;

                        if (matrix[i][xIndex] == EmptyCell || matrix[i][xIndex] == InvalidValue)
                        {
                            int pixel;

                            if (dataBitIndex < dataBits.Length)
                            {
                                pixel = (dataBits[dataBitIndex] == '1') ? 1 : 0;
                                dataBitIndex++;
                            }
                            else
                            {
                                pixel = 0;
                            }

                            // XOR
                            if (QRMask.ShouldMaskTheBit(mask, i, xIndex))
                            {
                                pixel ^= 1;
                            }
                            matrix[i][xIndex] = pixel;
                        }
                    }

                    // startIndex follows i so that the next pass starts from the row where this
                    // pass ended. After the sign flip below, it is moved one step back into range.
                    startIndex += yIndex;
                }
                yIndex = -yIndex;
                startIndex += yIndex;
            }

            // graph was done by columns but should be done by lines
            return Rotate(matrix);
        }

        /// <summary>
        /// Rotates a matrix - converts rows to columns and vice versa
        /// </summary>
        /// <param name="matrix">Matrix to rotate</param>
        /// <returns>Rotated matrix</returns>
        private static int[][] Rotate(int[][] matrix)
        {
            int[][] rotatedMatrix = new int[matrix.Length][];

            for (int row = 0; row < matrix.Length; row++)
            {
                for (int column = 0; column < matrix[row].Length; column++)
                {
                    if (rotatedMatrix[column] == null)
                    {
                        // Rows are sized by the source row length.
                        rotatedMatrix[column] = new int[matrix[row].Length];
                    }
                    rotatedMatrix[column][row] = matrix[row][column];
                }
            }

            return rotatedMatrix;
        }

        /// <summary>
        /// Creates empty matrix with cells set to -1 representing empty cell.
        /// </summary>
        /// <param name="length">size (count of rows and columns) of the matrix</param>
        /// <returns>matrix representation</returns>
        private static int[][] CreateEmptyMatrix(int length)
        {
            int[][] matrix = new int[length][];

            for (int i = 0; i < length; i++)
            {
                matrix[i] = new int[length];
                for (int j = 0; j < length; j++)
                {
                    matrix[i][j] = EmptyCell;
                }
            }

            return matrix;
        }

        /// <summary>
        /// Calculates index of mask pattern that will be used for encoding
        /// </summary>
        /// <param name="dataBitsString">Coded data string</param>
        /// <param name="modulesNumberPerSide">Determines the number of modules per symbol side - 21..177</param>
        /// <param name="level">Error correction level</param>
        /// <param name="version">Format version</param>
        /// <returns>Mask pattern index</returns>
        private static byte CalculateMask(string dataBitsString, int modulesNumberPerSide, int level, int version)
        {
            int minPenalty = int.MaxValue;
            byte maskingIndex = 0;

            // for each masking pattern
            for (byte i = 0; i < 7; i++)
            {
                // Set empty matrix
                int[][] matrix = CreateFunctionPatternsMatrix(modulesNumberPerSide, version);

                // Set Format Information area
                matrix = FillFormatInfo(level, i, matrix);

                // Set Version information
                matrix = FillVersionInfo(version, matrix);

                // Set Data bits
                matrix = FillDataBits(dataBitsString, i, matrix);

                int penalty = QRMask.GetPenalty(matrix);

                if (penalty < minPenalty)
                {
                    minPenalty = penalty;
                    maskingIndex = i;
                }
            }
            return maskingIndex;
        }

        /// <summary>
        /// Performs the calculation of the remainder encoded codewords and adds them to the codewords list
        /// </summary>
        /// <param name="maxDataCodewords">input codewords</param>
        /// <param name="maxCodewordsNumber">maximum size of final codeword list</param>
        /// <param name="rsEccCodewords">representation of number of codewords in block</param>
        /// <param name="rsBlockOrderTemp">representation of block orders available</param>
        /// <returns>Remainder codewords list</returns>
        private static string[] AddErrorCorrectionCodewords(string[] maxDataCodewords, int maxCodewordsNumber, byte[] rsEccCodewords, byte[] rsBlockOrderTemp)
        {
            int index = 0;
            int[] blocks = new int[maxDataCodewords.Length];
            foreach (string block in maxDataCodewords)
            {
                blocks[index] = int.Parse(BaseConvert(10, block, 2));
                index++;
            }

            // get reed solomon block number and ecc code words per block
            byte rsBlockOrder = 1;
            byte i;
            // The block order array ends at the first zero entry after index 0, or at the end of
            // the array. Index 0 is always kept. The count found here becomes the number of
            // entries passed on.
            for (i = 1; i < 128; i++)
            {
                if (rsBlockOrderTemp.GetLength(0) == i || rsBlockOrderTemp[i] == 0)
                {
                    rsBlockOrder = i;
                    break;
                }
            }


            // trim unnecessary bytes from rsBlockOrderTemp 
            int[] rsBlockOrder2 = new int[rsBlockOrder];

            Array.Copy(rsBlockOrderTemp, 0, rsBlockOrder2, 0, rsBlockOrder);

            // construct reed solomon instance

            QRReedSolomon rsAlgorithm = new QRReedSolomon();

            // rsEccCodewords[0] is the ECC codeword count per block used by the generator.
            int[] errorCorrection = rsAlgorithm.GenerateErrorCorrectionCodewords(blocks, rsEccCodewords[0], rsBlockOrder2, maxDataCodewords.Length, maxCodewordsNumber);

            // A null result from the generator is passed straight back to the caller.
            if (errorCorrection == null)
                return null;
            string[] arReallyData = new string[maxCodewordsNumber];

            for (index = 0; index < errorCorrection.Length; index++)
            {
                arReallyData[index] = BaseConvert(2, errorCorrection[index].ToString(), 10).PadLeft(8, '0');
            }

            return arReallyData;
        }

        /// <summary>
        /// Divides data into codewords - groups of 8 bits
        /// </summary>
        /// <param name="bitStream">Bits array for division</param>
        /// <param name="maxDataBits"> Maximum data bits capacity for chosen QR format version and ecc level </param>
        /// <returns>Codewords array</returns>
        private static string[] DivideIntoCodewords(char[] bitStream, int maxDataBits)
        {
            int i = 0;
            // Integer division drops a trailing partial byte from the array size.
            string[] codeWords = new string[bitStream.Length / 8];
            for (; i < bitStream.Length; i += 8)
            {
                StringBuilder next8Bits = new StringBuilder();
                for (int j = 0; j < 8; j++)
                {
                    next8Bits.Append(bitStream[i + j]);
                }

                codeWords[i / 8] = next8Bits.ToString();
            }

            // More data codewords than the version holds means the data does not fit the chosen or
            // requested version.
            if (maxDataBits / 8 < codeWords.Length)
            {
                string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidVersion"));
                Debug.Assert(false, message);
                ArgumentException exception = new ArgumentException(message);

                throw exception;
            }

            return codeWords;
        }

        /// <summary>
        /// Extends the codewords to the data width limit
        /// </summary>
        /// <param name="codewords">Codewords list</param>
        /// <param name="maxDataBits"> Data maximum bit capacity</param>
        /// <returns>List of extended codewords</returns>
        private static string[] FillWidthPads(string[] codewords, int maxDataBits)
        {
            int dataCodeWordsNumber = maxDataBits / 8;

            if (codewords.Length == dataCodeWordsNumber)
            {
                return codewords;
            }

            string[] extendedCodeWords = new string[dataCodeWordsNumber];
            Array.Copy(codewords, 0, extendedCodeWords, 0, codewords.Length);

            bool firstPad = true;

            for (int i = codewords.Length; i < extendedCodeWords.Length; i++)
            {
                // 11101100 is 236 and 00010001 is 17.
                extendedCodeWords[i] = (firstPad) ? "11101100" : "00010001";
                firstPad = !firstPad;
            }

            return extendedCodeWords;
        }

        /// <summary>
        /// Converts the input data string to alphanumeric bits.
        /// </summary>
        /// <param name="data">Data that should be coded</param>
        /// <param name="version">Format version - determines high of the barcode</param>
        /// <param name="mode">The encoding mode</param>
        /// <returns>bits representation of encoded data</returns>
        private List<string> ConvertData(string data, SizeVersion version, EncodingMode mode)
        {
            // The requested SizeVersion is used here before the final version is known. An
            // automatic version (0) falls into the first group, and FixEncodedData corrects the
            // widths later.
            int versionNumberIndex = ((int)version < 10) ? 0 :
                                        ((int)version < 27) ? 1 : 2;

            int lengthIndicatorBitSize;
            lengthIndicatorBitSize = (mode == EncodingMode.Undefined) ? 0 : QRCodeAlgorithm.CharacterCountIndicatorBitsNumber[(int)mode][versionNumberIndex];

            List<string> encodedData = new List<string>();

            switch (mode)
            {
                case EncodingMode.Numeric:
                    int consecutiveDigits = CountConsecutiveDigits(data, 0);
                    if (consecutiveDigits != data.Length)
                    {
                        string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("WrongCompactionMode"), mode.ToString());
                        Debug.Assert(false, message);
                        ArgumentException exception = new ArgumentException(message);
                        throw exception;
                    }
                    int size = data.Length;
                    DataSize.Add(size);
                    // Bit width of the final partial digit group: 0 when the length is a multiple
                    // of 3, 4 for one leftover digit and 7 for two.
                    int numberOfBitsToFill = ((size % 3) == 0) ? 0 : ((size % 3) == 1) ? 4 : 7;

                    // add mode indicator
                    encodedData.Add(1.ToString().PadLeft(4, '0'));
                    // add character count indicator
                    encodedData.Add(BaseConvert(2, DataSize[0].ToString(), 10).PadLeft(lengthIndicatorBitSize, '0'));
                    // encode data values to bit string
                    encodedData.Add(this.EncodeNumeric(data, numberOfBitsToFill));

                    break;
                case EncodingMode.Alphanumeric:
                    encodedData.Add(10.ToString().PadLeft(4, '0'));

                    // Escaping happens before the length is recorded, so the count includes the
                    // doubled '%' characters.
                    if (this.Fnc1Mode != Fnc1Mode.None)
                    {
                        // Escape the Fnc1Character.
                        data = this.EscapePercentCharacter(data, GetFnc1Character(EncodingMode.Alphanumeric), 0);
                    }

                    DataSize.Add(data.Length);

                    encodedData.Add(BaseConvert(2, DataSize[0].ToString(), 10).PadLeft(lengthIndicatorBitSize, '0'));

                    encodedData.Add(EncodeAlphanumeric(data));
                    break;
                case EncodingMode.Byte:
                    encodedData.Add(100.ToString().PadLeft(4, '0'));

                    if (this.Fnc1Mode != Fnc1Mode.None)
                    {
                        // Escape the Fnc1Character.
                        data = this.EscapePercentCharacter(data, GetFnc1Character(EncodingMode.Byte), 0);
                    }

                    // The byte count field holds the number of encoded bytes, not characters,
                    // because a character can take more than one byte in the chosen encoding.
                    string encodedByteData = EncodeByte(data);
                    int encodedLength = encodedByteData.Length / 8;
                    DataSize.Add(encodedLength);
                    encodedData.Add(BaseConvert(2, encodedLength.ToString(), 10).PadLeft(lengthIndicatorBitSize, '0'));
                    encodedData.Add(encodedByteData);
                    break;
                case EncodingMode.Kanji:
                    encodedData.Add(1000.ToString().PadLeft(4, '0'));
                    DataSize.Add(data.Length);
                    encodedData.Add(BaseConvert(2, DataSize[0].ToString(), 10).PadLeft(lengthIndicatorBitSize, '0'));
                    encodedData.Add(EncodeKanji(data));
                    break;
                default:
                    // Automatic mode builds its own segment list, including DataSize entries,
                    // through EncodeMixed.
                    return EncodeMixed(data, version);
            }
            return encodedData;
        }

        /// <summary>
        /// Gets the Fnc1Character needed for various encodation modes
        /// </summary>
        /// <param name="mode">Encoding mode</param>
        /// <returns>FNC1 character</returns>
        private static char GetFnc1Character(EncodingMode mode)
        {
            if (mode == EncodingMode.Byte)
            {
                // 0x1D is the group separator used as FNC1 in byte data. '%' plays that role in
                // alphanumeric data.
                return (char)0x1D;
            }
            else // alphanumeric mode
            {
                return '%';
            }
        }

        /// <summary>
        /// Determines the codeword for Application Indicator valid only in Industry FNC1 mode.
        /// </summary>
        /// <param name="applicationIdicator">Industry FNC1 mode Application Indicator</param>
        /// <returns>Codeword- result of empty string if incorrect input</returns>
        private static string GetApplicationIndicatorCodeword(string applicationIdicator)
        {
            if (IsApplicationIndicatorValid(applicationIdicator))
            {
                if (applicationIdicator.Length == 2)
                {
                    // value of 00 - 99
                    return BaseConvert(2, applicationIdicator, 10).PadLeft(8, '0');
                }

                if (applicationIdicator.Length == 1)
                {
                    // value of a - z
                    char ch = applicationIdicator.ToCharArray()[0];
                    // Example: 'z' (122) gives 222.
                    string tempAI = ((int)ch + 100).ToString(); // offset chars by 100.  Relevent on ascii table.
                    return BaseConvert(2, tempAI, 10).PadLeft(8, '0');
                }
            }

            // Returns an empty string when the indicator fails IsApplicationIndicatorValid.
            // SetFnc1Mode treats that as an error.
            Debug.Assert(false, "Application indicator value does not meet the criteria in the spec");
            return string.Empty;
        }

        /// <summary>
        /// Escapes the percent character in the passed string by replacing it with two percent characters.
        /// </summary>
        /// <param name="data">The string to escape the character in.</param>
        /// <param name="fnc1">The escaping character.</param>
        /// <param name="currentIndex">The index into the data to begin escaping at.</param>
        /// <returns>The security escaped string.</returns>
        private string EscapePercentCharacter(string data, char fnc1, int currentIndex)
        {
            StringBuilder escapedString = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                char c = data[i];

                // From the spec: "If a FNC1 character is intended to be interpreted literally, and not
                // as a symbology control function, represent it by the character 0x1D or by a double
                // occurrence of the % sign." So, in the case below, due to a limitation with the
                // Framework, I output the % character two times when it is not equivalent to an Fnc1
                // character.
                if (c.Equals(fnc1) && Fnc1Positions.Contains(i + currentIndex) == false)
                {
                    // Handle %
                    escapedString.Append(c);
                }

                escapedString.Append(c);
            }

            return escapedString.ToString();
        }

        /// <summary>
        /// Gets the string array representation of the binary ECI header. (Extended Channel Interpretation)
        /// </summary>
        /// <param name="eciNumber">Eci number</param>
        /// <returns>String array of allowable values</returns>
        private static string GetEciHeader(int eciNumber)
        {
            string header = 111.ToString().PadLeft(4, '0');
            string assignment;
            int bitsNumber;

            if (eciNumber < 128)    // 1000 0000
            {
                bitsNumber = 7;
                assignment = "0";
            }
            else if (eciNumber < 16384)// 100 0000 0000 0000   
            {
                bitsNumber = 14;
                assignment = "10";
            }
            else//1100 0000 0000 0000 0000 
            {
                bitsNumber = 21;
                assignment = "110";
            }

            // Example: ECI 200 gives 10 followed by 00000011001000.
            string assignmentNumber = BaseConvert(2, eciNumber.ToString(), 10).PadLeft(bitsNumber, '0');
            assignment = assignment + assignmentNumber;

            return header + assignment;
        }

        /// <summary>
        /// Encodes the data with escape char starting in Alphanumeric mode
        /// </summary>
        /// <param name="data">The data that should be encoded</param>
        /// <param name="version">The version of used QR code</param>
        /// <returns>Data encoded in mixed mode</returns>
        private List<string> EncodeMixed(string data, SizeVersion version)
        {
            EncodingSequence encodingSequence = new EncodingSequence(new List<EncodingMode>(), new List<int>());
            EncodingMode currMode;

            currMode = this.SelectInitialMode(data, version);

            int ptr = 0;
            while (ptr < data.Length)
            {
                EncodingMode previousEncodingType = GetLastEncodingType(encodingSequence);
                EncodingMode newEncodingType;
                bool isCurrencyToBeAdded = false;

                // create encoding groups
                switch (currMode)
                {
                    case EncodingMode.Byte:
                        encodingSequence = this.WhileInByte(data, (int)version, ptr, encodingSequence);
                        newEncodingType = GetLastEncodingType(encodingSequence);

                        // find new encoding type (if no change - add data to queue)
                        if (newEncodingType != EncodingMode.Byte && newEncodingType != EncodingMode.Undefined)
                        {
                            currMode = newEncodingType;
                            // The pointer advances by the length of the segment the helper just
                            // added. That segment is already counted, so no extra increment is
                            // made.
                            ptr += encodingSequence.BytesNumber[encodingSequence.BytesNumber.Count - 1];
                            isCurrencyToBeAdded = false;
                        }
                        else
                        {
                            isCurrencyToBeAdded = true;
                        }
                        break;
                    // Only the first row per mode is commented; the other cases follow the same
                    // rule.
                    case EncodingMode.Alphanumeric:
                        encodingSequence = this.WhileInAlphanumeric(data, (int)version, ptr, encodingSequence);
                        newEncodingType = GetLastEncodingType(encodingSequence);
                        // find new encoding type (if no change - add data to queue)
                        if (newEncodingType != EncodingMode.Alphanumeric && newEncodingType != EncodingMode.Undefined)
                        {
                            currMode = newEncodingType;
                            ptr += encodingSequence.BytesNumber[encodingSequence.BytesNumber.Count - 1];
                            isCurrencyToBeAdded = false;
                        }
                        else
                        {
                            isCurrencyToBeAdded = true;
                        }
                        break;
                    case EncodingMode.Numeric:
                        encodingSequence = this.WhileInNumeric(data, ptr, encodingSequence);
                        newEncodingType = GetLastEncodingType(encodingSequence);
                        // find new encoding type (if no change - add data to queue)
                        if (newEncodingType != EncodingMode.Numeric && newEncodingType != EncodingMode.Undefined)
                        {
                            currMode = newEncodingType;
                            ptr += encodingSequence.BytesNumber[encodingSequence.BytesNumber.Count - 1];
                            isCurrencyToBeAdded = false;
                        }
                        else
                        {
                            isCurrencyToBeAdded = true;
                        }
                        break;
                    case EncodingMode.Kanji:
                        encodingSequence = this.WhileInKanji(data, ptr, encodingSequence);
                        newEncodingType = GetLastEncodingType(encodingSequence);
                        // find new encoding type (if no change - add data to queue)
                        if (newEncodingType != EncodingMode.Kanji && newEncodingType != EncodingMode.Undefined)
                        {
                            currMode = newEncodingType;
                            ptr += encodingSequence.BytesNumber[encodingSequence.BytesNumber.Count - 1];
                            isCurrencyToBeAdded = false;
                        }
                        else
                        {
                            isCurrencyToBeAdded = true;
                        }
                        break;
                    default:
                        break;
                }

                if (isCurrencyToBeAdded)
                {
                    // solo encoded sequence in different mode
                    if (previousEncodingType != currMode)
                    {
                        encodingSequence.EncodingType.Add(currMode);
                        encodingSequence.BytesNumber.Add(0);
                    }

                    encodingSequence.BytesNumber[encodingSequence.BytesNumber.Count - 1]++;
                    ptr++;
                }
            }

            return this.AppendSequences(encodingSequence, data, (int)version);
        }

        /// <summary>
        /// Converts the data and encoding mode data to the needed 2-d bit array structure for mixed mode. Each one-dimensional array is a separate sequence with the bits combinated in the other cells of the array.
        /// </summary>
        /// <param name="sequence">2-d array of encoding mode and corresponding bytes number</param>
        /// <param name="data">Data, that should be encoded</param>
        /// <param name="version">used QR code version number</param>
        /// <returns>A list in which the individual segments of the data are encoded</returns>
        private List<string> AppendSequences(EncodingSequence sequence, string data, int version)
        {
            List<string> encoded = new List<string>();
            int versionNumberIndex = (version < 10) ? 0 :
                                        (version < 27) ? 1 : 2;

            int ptr = 0;
            for (int i = 0; i < sequence.EncodingType.Count; i++)
            {
                if (sequence.BytesNumber[i] == 0)
                {
                    continue;
                }

                EncodingMode encodingType = sequence.EncodingType[i];
                string chars = data.Substring(ptr, sequence.BytesNumber[i]);

                if (encodingType == EncodingMode.Alphanumeric || encodingType == EncodingMode.Byte)
                {
                    if (this.Fnc1Mode != Fnc1Mode.None)
                    {
                        // ptr is passed so that FNC1 positions saved against the whole string
                        // still match inside this substring.
                        chars = this.EscapePercentCharacter(chars, GetFnc1Character(encodingType), ptr);
                    }
                }
                int lengthIndicatorBitSize;
                switch (encodingType)
                {
                    case EncodingMode.Kanji:
                        encoded.Add(1000.ToString().PadLeft(4, '0'));
                        // Count field widths are taken from CharacterCountIndicatorBitsNumber with
                        // rows 0 to 3 for numeric, alphanumeric, byte and kanji.
                        lengthIndicatorBitSize = QRCodeAlgorithm.CharacterCountIndicatorBitsNumber[3][versionNumberIndex];
                        DataSize.Add(chars.Length);
                        encoded.Add(BaseConvert(2, chars.Length.ToString(), 10).PadLeft(lengthIndicatorBitSize, '0'));
                        encoded.Add(EncodeKanji(chars));
                        break;
                    case EncodingMode.Byte:
                        encoded.Add(100.ToString().PadLeft(4, '0'));
                        lengthIndicatorBitSize = QRCodeAlgorithm.CharacterCountIndicatorBitsNumber[2][versionNumberIndex];
                        string encodedByteData = EncodeByte(chars);
                        int encodedLength = encodedByteData.Length / 8;
                        DataSize.Add(encodedLength);
                        encoded.Add(BaseConvert(2, encodedLength.ToString(), 10).PadLeft(lengthIndicatorBitSize, '0'));
                        encoded.Add(encodedByteData);
                        break;
                    case EncodingMode.Alphanumeric:
                        encoded.Add(10.ToString().PadLeft(4, '0'));
                        lengthIndicatorBitSize = QRCodeAlgorithm.CharacterCountIndicatorBitsNumber[1][versionNumberIndex];
                        DataSize.Add(chars.Length);
                        encoded.Add(BaseConvert(2, chars.Length.ToString(), 10).PadLeft(lengthIndicatorBitSize, '0'));
                        encoded.Add(EncodeAlphanumeric(chars));
                        break;
                    case EncodingMode.Numeric:
                        encoded.Add(1.ToString().PadLeft(4, '0'));
                        lengthIndicatorBitSize = QRCodeAlgorithm.CharacterCountIndicatorBitsNumber[0][versionNumberIndex];
                        DataSize.Add(chars.Length);
                        encoded.Add(BaseConvert(2, chars.Length.ToString(), 10).PadLeft(lengthIndicatorBitSize, '0'));
                        int size = chars.Length;
                        int numberOfBitsToFill = ((size % 3) == 0) ? 0 : ((size % 3) == 1) ? 4 : 7;
                        encoded.Add(this.EncodeNumeric(chars, numberOfBitsToFill));
                        break;
                    default:
                        break;
                }
                ptr += sequence.BytesNumber[i];
            }

            return encoded;
        }

        /// <summary>
        /// While in Kanji mode, adds a one-character byte segment when the current character is not
        /// Kanji, is a single byte in Shift-JIS, and is a single byte in QrEncoding. In every other
        /// case nothing is added, so EncodeMixed counts the character as Kanji.
        /// </summary>
        private EncodingSequence WhileInKanji(string data, int ptr, EncodingSequence sequence)
        {
            if (data.Length <= ptr)
            {
                // out of range
                return sequence;
            }

            string currentChar = data.Substring(ptr, 1);
            // Kanji mode continues, if still encodable as Kanji
            if (!this.AreAllKanji(currentChar))
            {
                byte[] ch = this.KanjiEncoding.GetBytes(currentChar);
                if (ch.Length < 2)
                {
                    // it's an Latin char - mode continue if encodable as Byte one-byte
                    ch = this.QrEncoding.GetBytes(currentChar);
                    // Only characters that are one byte in both encodings switch to byte here.
                    if (ch.Length == 1 && QRCodeEncoder.IsAscii((int)ch[0]))
                    {
                        sequence.EncodingType.Add(EncodingMode.Byte);
                        sequence.BytesNumber.Add(1);
                    }
                    // if not, mode ends
                    return sequence;
                }
            }

            return sequence;
        }

        /// <summary>
        /// While in numeric mode, the first non-digit switches mode. The order of preference is
        /// Kanji (when the encoding allows it), then byte for characters outside the alphanumeric
        /// set, then alphanumeric. Each new segment starts with length 1.
        /// </summary>
        private EncodingSequence WhileInNumeric(string data, int start, EncodingSequence sequence)
        {
            if (data.Length <= start)
            {
                // out of range
                return sequence;
            }

            // Numeric mode continues as long as there are numeric characters after. If there are none, we don't signal to continue

            bool isModeEncoded = false;
            // try to do conversion to kanji mode - find first Kanji encodable value
            byte[] chB1 = this.KanjiEncoding.GetBytes(data[start].ToString());
            bool couldBeKanji = this.CouldBeKanji();
            if (couldBeKanji && QRCodeEncoder.AreBytesKanjiEncodable(chB1))
            {
                sequence.EncodingType.Add(EncodingMode.Kanji);
                sequence.BytesNumber.Add(1);
                isModeEncoded = true;
            }

            byte[] charBytes = this.QrEncoding.GetBytes(data[start].ToString());
            // -2 marks a character that produced no bytes, and it matches none of the sets.
            int charByteValue = (charBytes.Length > 0) ? (int)charBytes[0] : -2;

            // try to do conversion to Byte mode - find first non-alphanumeric
            if (!isModeEncoded && QRCodeEncoder.IsInByteExclSubset(charByteValue))
            {
                sequence.EncodingType.Add(EncodingMode.Byte);
                sequence.BytesNumber.Add(1);
                isModeEncoded = true;
            }

            // try to do conversion to alphanumeric mode - find first non-numeric
            if (!isModeEncoded && QRCodeEncoder.IsInAlphanumericExclSubset(charByteValue))
            {
                sequence.EncodingType.Add(EncodingMode.Alphanumeric);
                sequence.BytesNumber.Add(1);
            }

            return sequence;
        }

        /// <summary>
        /// While in alphanumeric mode, the order of preference is Kanji, then byte. A run of digits
        /// switches to numeric only when the next 13, 15 or 17 characters (by version group) are
        /// all digits and the character after them is alphanumeric.
        /// </summary>
        private EncodingSequence WhileInAlphanumeric(string data, int version, int start, EncodingSequence sequence)
        {
            if (data.Length <= start)
            {
                // out of range
                return sequence;
            }

            bool isModeEncoded = false;
            bool couldBeKanji = this.CouldBeKanji();
            byte[] data1bytes = this.KanjiEncoding.GetBytes(data[start].ToString());

            // try to do conversion to kanji mode - find first Kanji encodable value
            if (couldBeKanji && QRCodeEncoder.AreBytesKanjiEncodable(data1bytes))
            {
                sequence.EncodingType.Add(EncodingMode.Kanji);
                sequence.BytesNumber.Add(1);
                isModeEncoded = true;
            }

            byte[] bytes1 = this.QrEncoding.GetBytes(data[start].ToString());
            int bytes1Value = (bytes1.Length > 0) ? (int)bytes1[0] : -2;

            // try to do conversion to Byte mode - find first non-alphanumeric
            if (!isModeEncoded && QRCodeEncoder.IsInByteExclSubset(bytes1Value))
            {
                sequence.EncodingType.Add(EncodingMode.Byte);
                sequence.BytesNumber.Add(1);
                isModeEncoded = true;
            }

            // The lookahead count is measured from the current character, and the character right
            // after the run decides the switch.
            int charsNumberToCheck = GetCharsNumberByVersion(new int[] { 13, 15, 17 }, version);    // maximum count of chars tested in alphanumeric mode
            // bytes type determined by following bytes (just limited by charsNumberToCheck)
            int bytesMode = this.CheckBytesTypeByVersion(charsNumberToCheck, "N", data, start);

            if (!isModeEncoded && data.Length > charsNumberToCheck + start)
            {
                bytes1 = this.QrEncoding.GetBytes(data[start + charsNumberToCheck].ToString());
                bytes1Value = (bytes1.Length > 0) ? (int)bytes1[0] : -2;

                // try to do conversion to Numeric mode - find first that if not of numeric mode
                if ((bytesMode == AllInclusive) && QRCodeEncoder.IsInAlphanumericExclSubset(bytes1Value))
                {
                    sequence.EncodingType.Add(EncodingMode.Numeric);
                    sequence.BytesNumber.Add(charsNumberToCheck);
                }
            }

            return sequence;
        }

        /// <summary>
        /// While in byte mode, the order of preference is Kanji. Next is alphanumeric, when the
        /// next 11, 15 or 16 characters are all alphanumeric or digits. Next is numeric, when 6, 8
        /// or 9 digits are followed by a byte-only character, or 6, 7 or 8 digits are followed by
        /// an alphanumeric character or a digit. The new segment length is the lookahead count.
        /// </summary>
        private EncodingSequence WhileInByte(string data, int version, int start, EncodingSequence sequence)
        {
            if (data.Length <= start)
            {
                // out of range
                return sequence;
            }

            bool couldBeKanji = this.CouldBeKanji();
            bool isModeEncoded = false;
            byte[] data1bytes = this.KanjiEncoding.GetBytes(data[start].ToString());

            // try to do conversion to kanji mode - find first Kanji encodable value
            if (couldBeKanji && QRCodeEncoder.AreBytesKanjiEncodable(data1bytes))
            {
                sequence.EncodingType.Add(EncodingMode.Kanji);
                sequence.BytesNumber.Add(1);
                isModeEncoded = true;
            }

            // how many characters should be checked further
            int charsNumberToCheck = GetCharsNumberByVersion(new int[] { 11, 15, 16 }, version);

            // bytes type determined by following chars
            // true if there aren't any chars not satisfying condition for alphanumeric encoding
            int bytesMode = this.CheckBytesTypeByVersion(charsNumberToCheck, "EA", data, start);

            // try to do conversion to Alphanumeric mode
            if (!isModeEncoded && bytesMode == AllInclusive)
            {
                // if 15-17 following chars are alphanumeric, then this should be also coded into alphanumeric mode
                sequence.EncodingType.Add(EncodingMode.Alphanumeric);
                sequence.BytesNumber.Add(charsNumberToCheck);
                isModeEncoded = true;
            }

            // conversion to Numeric mode
            charsNumberToCheck = QRCodeEncoder.GetCharsNumberByVersion(new int[] { 6, 8, 9 }, version);
            // bytes type determined by following chars
            bytesMode = this.CheckBytesTypeByVersion(charsNumberToCheck, "N", data, start);

            if (!isModeEncoded && data.Length > start + charsNumberToCheck)
            {
                // try to find alphanumeric byte
                // get first byte that is not of numeric mode

                // if current char can't be encoded in Alphanumeric, maybe it could in Numeric mode
                byte[] bytes0 = this.QrEncoding.GetBytes(data[start + charsNumberToCheck].ToString());
                int bytes0Value = (bytes0.Length > 0) ? (int)bytes0[0] : -2;

                // try to do conversion to Byte mode
                if (bytesMode == AllInclusive && QRCodeEncoder.IsInByteExclSubset(bytes0Value))
                {
                    sequence.EncodingType.Add(EncodingMode.Numeric);
                    sequence.BytesNumber.Add(charsNumberToCheck);
                    isModeEncoded = true;
                }
            }

            // Alphanumeric mode determined by following bytes            
            charsNumberToCheck = QRCodeEncoder.GetCharsNumberByVersion(new int[] { 6, 7, 8 }, version);
            bytesMode = this.CheckBytesTypeByVersion(charsNumberToCheck, "N", data, start);
            if (!isModeEncoded && data.Length > start + charsNumberToCheck)
            {
                byte[] bytes0 = this.QrEncoding.GetBytes(data[start + charsNumberToCheck].ToString());
                int bytes0Value = (bytes0.Length > 0) ? ((int)bytes0[0]) : -2;
                if (bytesMode == AllInclusive)
                {
                    // if next alphanumeric mode is preferred instead

                    if (QRCodeEncoder.IsInAlphanumericExclSubset(bytes0Value)
                        || QRCodeEncoder.IsInNumericExclSubset(bytes0Value))
                    {
                        sequence.EncodingType.Add(EncodingMode.Numeric);
                        sequence.BytesNumber.Add(charsNumberToCheck);
                    }
                }
            }

            return sequence;
        }

        /// <summary>
        /// Determines the value of count of chars, considering desired QR version
        /// </summary>
        /// <param name="vesrionApplicableArray">Array of values corresponding to version groups</param>
        /// <param name="version">Version of QR</param>
        /// <returns>chars number value</returns>
        private static int GetCharsNumberByVersion(int[] vesrionApplicableArray, int version)
        {
            if (version < 9)
            {
                return vesrionApplicableArray[0];
            }
            else if (version < 27)
            {
                return vesrionApplicableArray[1];
            }
            else
            {
                return vesrionApplicableArray[2];
            }
        }

        /// <summary>
        /// Gets the last Encoding mode type that is used in specified encoding sequence
        /// </summary>
        /// <param name="encodingSequence">Sequence of encodings</param>
        /// <returns>Encoding type of the last encoding step</returns>
        private static EncodingMode GetLastEncodingType(EncodingSequence encodingSequence)
        {
            if (encodingSequence.EncodingType.Count == 0)
            {
                // still undefined
                return EncodingMode.Undefined;
            }
            return encodingSequence.EncodingType[encodingSequence.EncodingType.Count - 1];
        }

        /// <summary>
        /// Selects most suitable initial EncodingMode
        /// </summary>
        /// <param name="data">Input data</param>
        /// <param name="version">Size version</param>
        /// <returns>Suggested EncodingMode value</returns>
        private EncodingMode SelectInitialMode(string data, SizeVersion version)
        {
            bool couldBeKanji = this.CouldBeKanji();
            // 1. fully kanji encoded - use kanji mode
            if (couldBeKanji && this.HasKanjiCharacters(data) && this.AreAllKanji(data))
            {
                return EncodingMode.Kanji;
            }

            // 2. first characters meet Kanji mode --> so use it
            if (couldBeKanji && QRCodeEncoder.AreBytesKanjiEncodable(this.KanjiEncoding.GetBytes(data)))
            {
                // kanji based char but not Latin 1
                if (!this.HasKanjiCharacters(data[0].ToString()))
                {
                    // single Latin 1 character -> simpler is byte mode
                    return EncodingMode.Byte;
                }
                return EncodingMode.Kanji;
            }

            // 3. first char is alphanumeric --> maybe next one is numeric
            int charsNumberToCheck;
            int bytesMode;
            // data[0] is tested as its char code, so only characters below 256 can match the sets.
            if (QRCodeEncoder.IsInAlphanumericExclSubset(data[0]))
            {
                charsNumberToCheck = GetCharsNumberByVersion(new int[] { 6, 7, 8 }, (int)version);
                bytesMode = this.CheckBytesTypeByVersion(charsNumberToCheck, "EA", data.Substring(1, data.Length - 1), 0);

                if (bytesMode != AllInclusive && bytesMode != InvalidValue && QRCodeEncoder.IsInByteExclSubset(bytesMode))
                {
                    return EncodingMode.Byte;
                }
                // When the data is shorter than the lookahead, the check is repeated over
                // everything after the first character.
                if (bytesMode == InvalidValue)
                {
                    // following data length is smaller than selected determinant
                    bytesMode = this.CheckBytesTypeByVersion(data.Length - 1, "EA", data.Substring(1, data.Length - 1), 0);
                    if (QRCodeEncoder.IsInByteExclSubset(bytesMode))
                    {
                        return EncodingMode.Byte;
                    }
                }
                return EncodingMode.Alphanumeric;
            }

            // 4. first char is digit
            if (QRCodeEncoder.IsInNumericExclSubset(data[0]))
            {
                // 4.1. numsequence+alphanum/byte  --> alphanum 
                // determine numeric chars number
                charsNumberToCheck = GetCharsNumberByVersion(new int[] { 4, 4, 5 }, (int)version);
                // determine following alphanumeric group
                bytesMode = this.CheckBytesTypeByVersion(charsNumberToCheck, "N", data.Substring(1, data.Length - 1), 0);

                if (bytesMode != InvalidValue && bytesMode != AllInclusive && QRCodeEncoder.IsInByteExclSubset(bytesMode))
                {
                    // byte mode is the only possibility 
                    return EncodingMode.Byte;
                }
                // found at the end
                if (bytesMode == InvalidValue)
                {
                    // check if all are alphanum until the end
                    bytesMode = this.CheckBytesTypeByVersion(data.Length - 1, "N", data.Substring(1, data.Length - 1), 0);

                    // if all are alphanum, then alphanum mode
                    if (QRCodeEncoder.IsInByteExclSubset(bytesMode))
                    {
                        // byte mode
                        return EncodingMode.Byte;
                    }
                }

                // 4.2. numsequence+nonnalphanum  --> numeric 
                charsNumberToCheck = GetCharsNumberByVersion(new int[] { 7, 8, 9 }, (int)version);
                bytesMode = this.CheckBytesTypeByVersion(charsNumberToCheck, "N", data.Substring(1, data.Length - 1), 0);

                // if value different from numeric mode after numeric sequence was found
                if (bytesMode != InvalidValue && bytesMode != AllInclusive && QRCodeEncoder.IsInAlphanumericExclSubset(bytesMode))
                {
                    // alphanumeric mode 
                    return EncodingMode.Alphanumeric;
                }

                // found at the end
                if (bytesMode == InvalidValue)
                {
                    // check if there is alphanum until the end
                    bytesMode = this.CheckBytesTypeByVersion(data.Length - 1, "N", data.Substring(1, data.Length - 1), 0);
                    // if everything after is alphanum
                    if (QRCodeEncoder.IsInAlphanumericExclSubset(bytesMode))
                    {
                        // alphanumeric
                        return EncodingMode.Alphanumeric;
                    }
                }

                return EncodingMode.Numeric;
            }

            // else Byte mode as default value
            return EncodingMode.Byte;
        }

        /// <summary>
        /// Gets whether the current encoding state will allow for kanji codepage based encoding.
        /// </summary>
        /// <returns>If the current encoding can be kanji based</returns>
        private bool CouldBeKanji()
        {
            string encoding = string.Empty;
            IEncoding qrIEncoding = QrEncoding as IEncoding;
            if (qrIEncoding != null)
            {
                encoding = qrIEncoding.Name;
            }
            else
            {
                Encoding qrEncoding = QrEncoding;
                if (qrEncoding != null)
                {
                    encoding = QrEncoding.WebName;
                }
            }

            string iSO88591 = "iso-8859-1";
            string shiftJIS = "shift_jis";

            return (encoding.Equals(iSO88591) || encoding.Equals(shiftJIS)) ? true : false;
        }

        /// <summary>
        /// Checks the bytes for proper encoding mode capability and returns boolean result
        /// </summary>
        /// <param name="charsNumberToCheck">Determines the number of characters from data that should be checked from data.</param>
        /// <param name="mode">Encoding mode to be checked</param>
        /// <param name="data">Data</param>
        /// <param name="start">Index from which to start the checking</param>
        /// <returns>The bytes of the data are suitable for coding in the passed mode (Note: ‘N’-numeric, ‘A’-alphanumeric, ‘EA’-extended alfanumeric, ‘B’-byte, ‘EB’-extended byte, ‘K’-kanji )</returns>
        private int CheckBytesTypeByVersion(int charsNumberToCheck, string mode, string data, int start)
        {
            // not enough data to test
            if (start + charsNumberToCheck > data.Length)
            {
                return InvalidValue;
            }

            // convert to bytes to be able to test them
            byte[] kanjiBytes = new byte[data.Length * 2];
            bool evenKanji = false;

            if (mode.Equals("K"))
            {
                string chars = data.Substring(start, charsNumberToCheck);
                kanjiBytes = this.KanjiEncoding.GetBytes(chars);
                // Kanji checking is valid only when every character produced exactly two bytes.
                evenKanji = kanjiBytes.Length == chars.Length * 2;
            }

            byte[] byteData = this.QrEncoding.GetBytes(data.Substring(start));

            // for each desired char
            for (int i = 0; i < charsNumberToCheck; i++)
            {
                int test = byteData[i];

                if (mode.Equals("B") && !QRCodeEncoder.IsAscii(test))
                {
                    return test;
                }

                if (mode.Equals("EB") && !QRCodeEncoder.IsInByteExclSubset(test))
                {
                    return test;
                }

                if (mode.Equals("K"))
                {
                    // The pair for character i sits at offsets 2*i and 2*i+1 of the Shift-JIS
                    // bytes.
                    if (!evenKanji ||
                        !QRCodeEncoder.AreBytesKanjiEncodable(new byte[] { kanjiBytes[2 * i], kanjiBytes[2 * i + 1] }))
                    {
                        return test;
                    }
                }
                if (mode.Equals("A") && !QRCodeEncoder.IsInAlphanumericExclSubset(test))
                {
                    return test;
                }
                if (mode.Equals("EA") && !QRCodeEncoder.IsInAlphanumericExclSubset(test) &&
                    !QRCodeEncoder.IsInNumericExclSubset(test))
                {
                    return test;
                }
                if (mode.Equals("N") && !QRCodeEncoder.IsInNumericExclSubset(test))
                {
                    return test;
                }
            }

            return AllInclusive;    // no wrong chars
        }

        /// <summary>
        /// Encodes the Kanji characters into bits - converts to 2-bytes
        /// </summary>
        /// <param name="data">Kanji character string</param>
        /// <returns>Bits string</returns>
        private string EncodeKanji(string data)
        {
            if (!this.AreAllKanji(data))
            {
                throw new ArgumentException(string.Format(CultureInfoHelper.CultureToUse, SR.GetString("WrongCompactionMode"), EncodingMode.Kanji));
            }
            byte[] dataBytes = this.KanjiEncoding.GetBytes(data);
            return EncodeKanjiBytes(dataBytes);
        }

        /// <summary>
        /// Encodes the Kanji characters into bits - converts to 2-bytes
        /// </summary>
        /// <param name="dataBytes">Kanji character byte array</param>
        /// <returns>Bits string</returns>
        private static string EncodeKanjiBytes(byte[] dataBytes)
        {
            StringBuilder kanjiData = new StringBuilder();
            int dataBytesLen = dataBytes.Length;
            // Kanji characters are double bytes
            for (int i = 0; i < dataBytesLen; i += 2)
            {
                // An odd byte count would read past the end here. EncodeKanji only calls this
                // after AreAllKanji has confirmed an even length.
                int byte1 = dataBytes[i] & 0xFF;
                int byte2 = dataBytes[i + 1] & 0xFF;
                int code = (byte1 << 8) | byte2;
                int subtracted = -1;
                if (code >= 0x8140 && code <= 0x9FFC)
                {
                    subtracted = code - 0x8140;
                }
                else if (code >= 0xE040 && code <= 0xEBBF)
                {
                    subtracted = code - 0xC140;
                }

                if (subtracted == -1)
                {
                    throw new ArgumentException("Invalid byte sequence");
                }

                // 0xC0 (192) low-byte values per high-byte step keep every result within 13 bits.
                int encoded = ((subtracted >> 8) * 0xC0) + (subtracted & 0xFF);
                kanjiData.Append(BaseConvert(2, encoded.ToString(), 10).PadLeft(13, '0'));
            }

            return kanjiData.ToString();
        }

        /// <summary>
        /// Encodes the data given into byte array using selected encoding
        /// </summary>
        /// <param name="data">Input string data</param>
        /// <returns>The bits string</returns>
        private string EncodeByte(string data)
        {
            return EncodeByteBytes(this.QrEncoding.GetBytes(data));
        }

        /// <summary>
        /// Encodes the data given to bits
        /// </summary>
        /// <param name="dataBytes">Input byte string data</param>
        /// <returns>The bits string</returns>
        private static string EncodeByteBytes(byte[] dataBytes)
        {
            StringBuilder encodedData = new StringBuilder();

            foreach (byte byteValue in dataBytes)
            {
                encodedData.Append(BaseConvert(2, (byteValue & 0xFF).ToString(), 10).PadLeft(8, '0'));
            }

            return encodedData.ToString();
        }

        /// <summary>
        /// Encodes the numeric data into bits string
        /// </summary>
        /// <param name="data">Numeric data</param>
        /// <param name="bitsToFill">Number of bits that should be added</param>
        /// <returns>Numeric data converted to bits string representation</returns>
        private string EncodeNumeric(string data, int bitsToFill)
        {
            byte[] bytes = this.QrEncoding.GetBytes(data);
            return EncodeNumericBytes(bytes, bitsToFill);
        }

        /// <summary>
        /// Encodes the numeric data into bits string
        /// </summary>
        /// <param name="dataBytes">Numeric data</param>
        /// <param name="bitsToFill">Number of bits that should be added</param>
        /// <returns>Numeric data converted to bits string representation</returns>
        private static string EncodeNumericBytes(byte[] dataBytes, int bitsToFill)
        {
            StringBuilder encodedNumeric = new StringBuilder();
            int i = 0;

            while (i < dataBytes.Length)
            {
                int rest = dataBytes.Length - i;
                string word = string.Empty;

                if (rest >= 3)
                {
                    // group of 3 characters
                    word = ((char)dataBytes[i]).ToString() + ((char)dataBytes[i + 1]) + ((char)dataBytes[i + 2]);
                    encodedNumeric.Append(BaseConvert(2, word, 10).PadLeft(10, '0'));
                    i += 3;
                }
                else
                {
                    // 2 or less chars are left
                    for (int j = 0; j < rest; j++)
                    {
                        word += (char)dataBytes[i + j];
                    }
                    encodedNumeric.Append(BaseConvert(2, word, 10).PadLeft(bitsToFill, '0'));
                    break;
                }
            }

            return encodedNumeric.ToString();
        }

        /// <summary>
        /// Encodes the alphanumeric data into bit string representation
        /// </summary>
        /// <param name="data">Alphanumeric data</param>
        /// <returns>Alphanumeric data converted to bits string representation</returns>
        private string EncodeAlphanumeric(string data)
        {
            byte[] bytes = this.QrEncoding.GetBytes(data);
            return EncodeAlphanumericBytes(bytes);
        }

        /// <summary>
        /// Encodes the alphanumeric data into bit string representation
        /// </summary>
        /// <param name="dataBytes">Alphanumeric data</param>
        /// <returns>Alphanumeric data converted to bits string representation</returns>
        private static string EncodeAlphanumericBytes(byte[] dataBytes)
        {
            Dictionary<byte, int> checkValues = new Dictionary<byte, int>();
            foreach (byte ch in dataBytes)
            {
                if (!QRCodeEncoder.IsInAlphanumericExclSubset((int)ch) && !QRCodeEncoder.IsInNumericExclSubset((int)ch))
                {
                    // contains an invalid character
                    string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("WrongCompactionMode"), EncodingMode.Alphanumeric);
                    Debug.Assert(false, message);
                    throw new ArgumentException(message);
                }
                int intValue = EncodeAlphanumericValue(ch);

                // Repeated characters overwrite the same key with the same value.
                checkValues[ch] = intValue;
            }

            StringBuilder encodedAlphanumeric = new StringBuilder();
            int i = 0;

            while (i < dataBytes.Length)
            {
                int value;

                if (dataBytes.Length - i >= 2)
                {
                    byte[] bytes = new byte[] { dataBytes[i], dataBytes[i + 1] };
                    value = checkValues[bytes[0]] * 45 + checkValues[bytes[1]];
                    i += 2;
                }
                else
                {
                    value = checkValues[dataBytes[i]];
                    i++;
                }
                // After a pair, i is even and the width is 11. After a final single, i is odd and
                // the width is 6.
                encodedAlphanumeric.Append(BaseConvert(2, value.ToString(), 10).PadLeft(((i % 2) == 0) ? 11 : 6, '0'));
            }

            return encodedAlphanumeric.ToString();
        }

        /// <summary>
        /// Gets the value attributed to input byte within alphanumeric mode
        /// </summary>
        /// <param name="index">Byte to be checked</param>
        /// <returns>Numeric value</returns>
        private static int EncodeAlphanumericValue(byte index)
        {
            int res = 0;

            if (index >= '0' && index < ('9' + 1)) // numeric 0-9
            {
                res = index - '0';
            }
            else if (index >= 'A' && index < ('Z' + 1)) // non-escaped uppercase
            {
                res = index - 'A' + 10;
            }
            else
            {
                if (index == ' ')
                {
                    res = 36;
                }

                if (index == '$')
                {
                    res = 37;
                }
                if (index == '%')
                {
                    res = 38;
                }
                if (index == '*')
                {
                    res = 39;
                }
                if (index == '+')
                {
                    res = 40;
                }
                if (index == '-')
                {
                    res = 41;
                }
                if (index == '.')
                {
                    res = 42;
                }
                if (index == '/')
                {
                    res = 43;
                }
                if (index == ':')
                {
                    res = 44;
                }
            }
            return res;
        }

        /// <summary>
        /// Checks the presence of the kanji characters in the string 
        /// </summary>
        /// <param name="data">String for checking</param>
        /// <returns>kanji character is present</returns>
        private bool HasKanjiCharacters(string data)
        {
            foreach (char ch in data)
            {
                byte[] chBytes = this.KanjiEncoding.GetBytes(ch.ToString());
                if (chBytes.Length == 2 && QRCodeEncoder.AreBytesKanjiEncodable(chBytes))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the presence of all the kanji characters in the string
        /// </summary>
        /// <param name="data">String for checking</param>
        /// <returns>all input data is kanji convertable</returns>
        private bool AreAllKanji(string data)
        {
            byte[] bytes = this.KanjiEncoding.GetBytes(data);
            int length = bytes.Length;

            if (length % 2 != 0)
            {
                // kanji data must be 2 byte - unconsistent data
                return false;
            }
            for (int i = 0; i < length; i += 2)
            {
                int byteValue1 = bytes[i] & 0xFF;

                if (
                  ((byteValue1 < 0x81) || (byteValue1 > 0x9F))
                    &&
                  ((byteValue1 < 0xE0) || (byteValue1 > 0xEB))
                  )
                {
                    // Kanji encodable bytes is an array with bytes from {0x8140 - 0x9FFC} and {0xE040 - 0xEBBF} intervals
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if the input is element of numericEx set
        /// numericEx set is set of values {0x30(0) - 0x39(9)}
        /// </summary>
        /// <param name="input">input value</param>
        /// <returns>is or is not element of numericEx subset</returns>
        internal static Boolean IsInNumericExclSubset(int input)
        {
            return (input >= 0x30 && input <= 0x39);

        }

        /// <summary>
        /// Checks if the bytes are Kanji encodable
        /// </summary>
        /// <param name="bytes">bytes to check</param>
        /// <returns>are or are not Kanji encodable</returns>
        internal static Boolean AreBytesKanjiEncodable(byte[] bytes)
        {
            // array is shorter than needed
            if (bytes.Length < 2)
            {
                return false;
            }

            for (int i = 0; i < bytes.Length; i += 2)
            {
                int byteValue1 = bytes[i] & 0xFF;
                if (
                  ((byteValue1 >= 0x81) && (byteValue1 <= 0x9F))
                    ||
                  ((byteValue1 >= 0xE0) && (byteValue1 <= 0xEB))
                  )
                {
                    // Kanji encodable bytes are given in our system as an array with bytes from {0x8140 - 0x9FFC} and {0xE040 - 0xEBBF} intervals
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if the input is Ascii char
        /// </summary>
        /// <param name="input">input value</param>
        /// <returns>is or is not Ascii char</returns>
        internal static Boolean IsAscii(int input)
        {
            return ((input >= 0) && (input <= 0xFF));
        }

        /// <summary>
        /// Checks if the input is element of byteEx set
        /// byteEx set is set of values {0x00(0) - 0xFF(255)}
        /// </summary>
        /// <param name="input">input value</param>
        /// <returns>is or is not element of byteEx subset</returns>
        internal static Boolean IsInByteExclSubset(int input)
        {
            return (
                (QRCodeEncoder.IsAscii(input)) && !(QRCodeEncoder.IsInAlphanumericExclSubset(input)) &&
                !(QRCodeEncoder.IsInNumericExclSubset(input)));
        }

        /// <summary>
        /// Checks if the input is element of alphanumericEx set
        /// alphanumericEx set is set of values {0x41(A) - 0x5A(Z) + 0x20(space) + 0x24($) + 0x25(%) +
        ///						0x2A(*) + 0x2B(+) + 0x2D(-) + 0x2E(.) + 0x2F(/) + 0x3A(:) }
        /// </summary>
        /// <param name="input">input value</param>
        /// <returns>is or is not element of alphanumericEx subset</returns>
        internal static Boolean IsInAlphanumericExclSubset(int input)
        {
            return ((input >= 0x41 && input <= 0x5A) // non-escaped uppercase
                || input == 0x20 // space
                || input == 0x24 // $
                || input == 0x25 // %
                || input == 0x2A // *
                || input == 0x2B // +
                || input == 0x2D // -
                || input == 0x2E // .
                || input == 0x2F // /
                || input == 0x3A); // :
        }

        /// <summary>
        /// Checks if the QR Code ECI is valid (range 0-999999);
        /// </summary>
        /// <param name="eci">ECI number as byte value</param>
        /// <returns>is or is not in range</returns>
        internal static Boolean IsEciInRange(int eci)
        {
            // 3 - invoke default encoding
            return ((eci == 3)
                || ((eci >= -1) && (eci <= 999999)));
        }

        /// <summary>
		/// Checks if the Application indicator is valid
        /// digit digit / letter 		Industry FNC1 mode
        /// 00 – 99 / a – z,A – Z 
		/// </summary>
		/// <param name="ai">Can be string representation of one character or two digit value</param>
        /// <returns>is or is not valid</returns>
        internal static bool IsApplicationIndicatorValid(string ai)
        {
            return ((ai.Length == 2 && Char.IsDigit(ai, 0) && Char.IsDigit(ai, 1)) // two digits
					||
                (ai.Length == 1 && ((ai.ToCharArray()[0] >= 'a' && ai.ToCharArray()[0] <= 'z') || (ai.ToCharArray()[0] >= 'A' && ai.ToCharArray()[0] <= 'Z')))); // one letter character
        }

        #endregion // Private and Internal methods

        #region Properties

        /// <summary>
		/// Gets or sets the QR barcode whose data is encoded.
        /// </summary>
        private IQRCodeBarcode Barcode
        {
			get;
			set;
        }

        /// <summary>
        /// QR Encoder character set used in ISO-8859-1 mode
        /// </summary>
        internal System.Text.Encoding QrEncoding { get; set; }

        /// <summary>
        /// String - containing Kanji characters
        /// </summary>
        private System.Text.Encoding KanjiEncoding
        {
            get
            {
                if (this._kanjiEncoding == null)
                {
                    this._kanjiEncoding = GetEncoding("shift_jis");
                }
                return this._kanjiEncoding;
            }
        }

        /// <summary>
        /// Fnc1 mode
        /// </summary>
        private Fnc1Mode Fnc1Mode
        {
            get
            {
                return Barcode.Fnc1Mode;
            }
        }

        /// <summary>
        /// Character counts of the encoded data segments
        /// </summary>
        private List<int> DataSize
        {
            get;
            set;
        }

        /// <summary>
        /// A struct that holds two list references. Copies share the same lists, so helpers that
        /// take it by value still add to the caller's segments.
        /// </summary>
        private struct EncodingSequence
        {
            private List<EncodingMode> encodingType;
            private List<int> bytesNumber;

            public EncodingSequence(List<EncodingMode> mode, List<int> number)
            {
                this.encodingType = mode;
                this.bytesNumber = number;
            }

            public List<EncodingMode> EncodingType
            {
                get
                {
                    return this.encodingType;
                }

                set
                {
                    this.encodingType = value;
                }
            }

            public List<int> BytesNumber
            {
                get
                {
                    return this.bytesNumber;
                }

                set
                {
                    this.bytesNumber = value;
                }
            }
        }
        #endregion // Properties
    }
}
