/*
 * Describes EMF image parts: their content type and the base media part name in Excel, PowerPoint
 * and Word packages. GetFormat reports Emf whatever part name it is given. ImagePartManagerBase
 * supplies the naming switch, relationship types, loading and saving.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using Synetors.Imaging;

	internal sealed class EmfPartManager : ImagePartManagerBase
	{
		public const string ContentTypeValue = "image/x-emf";

		public const string BaseExcelPartNameValue = "/xl/media/image.emf";
		public const string BasePowerPointPartNameValue = "/ppt/media/image.emf";
		public const string BaseWordPartNameValue = "/word/media/image.emf";

		private EmfPartManager() { }

		public override string BaseExcelPartName => BaseExcelPartNameValue;

		public override string BasePowerPointPartName => BasePowerPointPartNameValue;

		public override string BaseWordPartName => BaseWordPartNameValue;

		public sealed override string ContentType =>
			ContentTypeValue;

		public override ImageFormat GetFormat(string partFileName) => ImageFormat.Emf;

		/// <summary>
		/// This is the shared prototype. The constructor is private, so no other instance can be
		/// created outside the class.
		/// </summary>
		public static readonly EmfPartManager Instance = new EmfPartManager();
	}
}
