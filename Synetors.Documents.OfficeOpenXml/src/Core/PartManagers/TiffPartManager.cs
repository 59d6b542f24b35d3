/*
 * Describes TIFF image parts: their content type and the base media part name in Excel, PowerPoint
 * and Word packages. GetFormat reports Tiff whatever part name it is given. ImagePartManagerBase
 * supplies the rest.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using Synetors.Imaging;

	internal sealed class TiffPartManager : ImagePartManagerBase
	{
		public const string ContentTypeValue = "image/tiff";

		public const string BaseExcelPartNameValue = "/xl/media/image.tiff";
		public const string BasePowerPointPartNameValue = "/ppt/media/image.tiff";
		public const string BaseWordPartNameValue = "/word/media/image.tiff";

		private TiffPartManager() { }

		public override string BaseExcelPartName => BaseExcelPartNameValue;

		public override string BasePowerPointPartName => BasePowerPointPartNameValue;

		public override string BaseWordPartName => BaseWordPartNameValue;

		public sealed override string ContentType =>
			ContentTypeValue;

		public override ImageFormat GetFormat(string partFileName) => ImageFormat.Tiff;

		/// <summary>
		/// This is the shared prototype. The constructor is private, so no other instance can be
		/// created outside the class.
		/// </summary>
		public static readonly TiffPartManager Instance = new TiffPartManager();
	}
}
