/*
 * Describes PNG image parts: their content type and the base media part name in Excel, PowerPoint
 * and Word packages. GetFormat reports Png whatever part name it is given. ImagePartManagerBase
 * supplies the rest.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using Synetors.Imaging;

	internal sealed class PngPartManager : ImagePartManagerBase
	{
		public const string ContentTypeValue = "image/png";

		public const string BaseExcelPartNameValue = "/xl/media/image.png";
		public const string BasePowerPointPartNameValue = "/ppt/media/image.png";
		public const string BaseWordPartNameValue = "/word/media/image.png";

		private PngPartManager() { }

		public override string BaseExcelPartName => BaseExcelPartNameValue;

		public override string BasePowerPointPartName => BasePowerPointPartNameValue;

		public override string BaseWordPartName => BaseWordPartNameValue;

		public sealed override string ContentType =>
			ContentTypeValue;

		public override ImageFormat GetFormat(string partFileName) => ImageFormat.Png;

		/// <summary>
		/// This is the shared prototype. The constructor is private, so no other instance can be
		/// created outside the class.
		/// </summary>
		public static readonly PngPartManager Instance = new PngPartManager();
	}
}
