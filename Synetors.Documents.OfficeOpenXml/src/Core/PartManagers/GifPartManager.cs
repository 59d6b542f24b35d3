/*
 * Describes GIF image parts: their content type and the base media part name in Excel, PowerPoint
 * and Word packages. GetFormat reports Gif whatever part name it is given. ImagePartManagerBase
 * supplies the naming switch, relationship types, loading and saving.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using Synetors.Imaging;

	internal sealed class GifPartManager : ImagePartManagerBase
	{
		public const string ContentTypeValue = "image/gif";

		public const string BaseExcelPartNameValue = "/xl/media/image.gif";
		public const string BasePowerPointPartNameValue = "/ppt/media/image.gif";
		public const string BaseWordPartNameValue = "/word/media/image.gif";

		private GifPartManager() { }

		public override string BaseExcelPartName => BaseExcelPartNameValue;

		public override string BasePowerPointPartName => BasePowerPointPartNameValue;

		public override string BaseWordPartName => BaseWordPartNameValue;

		public sealed override string ContentType =>
			ContentTypeValue;

		public override ImageFormat GetFormat(string partFileName) => ImageFormat.Gif;

		/// <summary>
		/// This is the shared prototype. The constructor is private, so no other instance can be
		/// created outside the class.
		/// </summary>
		public static readonly GifPartManager Instance = new GifPartManager();
	}
}
