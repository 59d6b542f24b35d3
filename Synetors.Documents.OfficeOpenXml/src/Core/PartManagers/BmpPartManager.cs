/*
 * Describes bitmap image parts, with one shared instance for .bmp names and one for .dib names.
 * The _isDib flag picks which base part name each application gets, while both instances share the
 * image/bmp content type. GetFormat maps a part's file name back to the matching image format.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers {
    using System;
    using System.IO.Packaging;
    using Synetors.Documents.OfficeOpenXml.Core;
    using Synetors.Imaging;
    using System.IO;

    internal sealed class BmpPartManager : ImagePartManagerBase {
        public static readonly BmpPartManager BmpInstance = new BmpPartManager(false);
        public static readonly BmpPartManager DibInstance = new BmpPartManager(true);

        private readonly bool _isDib;

        /// <summary>
        /// Private, so BmpInstance and DibInstance are the only instances.
        /// </summary>
        private BmpPartManager(bool isDib) {
            _isDib = isDib;
        }

        public override string BaseExcelPartName {
            get { return _isDib ? BaseDibExcelPartNameValue : BaseExcelPartNameValue; }
        }

        public override string BasePowerPointPartName {
            get { return _isDib ? BaseDibPowerPointPartNameValue : BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName {
            get { return _isDib ? BaseDibWordPartNameValue : BaseWordPartNameValue; }
        }


        public const string ContentTypeValue = "image/bmp";
        public sealed override string ContentType { 
            get { return ContentTypeValue; }
        }

        #region Image

        public const string BaseExcelPartNameValue = "/xl/media/image.bmp";
        public const string BasePowerPointPartNameValue = "/ppt/media/image.bmp";
        public const string BaseWordPartNameValue = "/word/media/image.bmp";

        public const string BaseDibExcelPartNameValue = "/xl/media/image.dib";
        public const string BaseDibPowerPointPartNameValue = "/ppt/media/image.dib";
        public const string BaseDibWordPartNameValue = "/word/media/image.dib";

        /// <summary>
        /// Compares the extension case-insensitively. "image2.DIB" gives Dib, while "image2.bmp" or
        /// a name with no extension gives Bmp.
        /// </summary>
        public override Synetors.Imaging.ImageFormat GetFormat(string partFileName) {
            var ext = Path.GetExtension(partFileName);

            return ext.ToLowerInvariant() == ".dib" ? ImageFormat.Dib : ImageFormat.Bmp;
        }

        #endregion
    }
}
