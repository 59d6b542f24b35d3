/*
 * Describes JPEG image parts: their content type and the base media part name in Excel, PowerPoint
 * and Word packages. GetFormat reports Jpeg whatever part name it is given. ImagePartManagerBase
 * supplies the rest.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using Synetors.Imaging;

	internal sealed class JpegPartManager : ImagePartManagerBase
	{
		public const string ContentTypeValue = "image/jpeg";

		public const string BaseExcelPartNameValue = "/xl/media/image.jpeg";
		public const string BasePowerPointPartNameValue = "/ppt/media/image.jpeg";
		public const string BaseWordPartNameValue = "/word/media/image.jpeg";

		/// <summary>
		/// Declared here but not returned by ContentType, which always gives "image/jpeg".
		/// </summary>
		public const string AlternateContentTypeValue = "image/jpg";

		private JpegPartManager() { }

		public override string BaseExcelPartName => BaseExcelPartNameValue;

		public override string BasePowerPointPartName => BasePowerPointPartNameValue;

		public override string BaseWordPartName => BaseWordPartNameValue;

		public sealed override string ContentType =>
			ContentTypeValue;

		public override ImageFormat GetFormat(string partFileName) => ImageFormat.Jpeg;

		/// <summary>
		/// This is the shared prototype. The constructor is private, so no other instance can be
		/// created outside the class.
		/// </summary>
		public static readonly JpegPartManager Instance = new JpegPartManager();
	}
}
