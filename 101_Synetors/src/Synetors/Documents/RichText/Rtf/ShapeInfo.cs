using System.Collections.Generic;

namespace Synetors.Documents.RichText.Rtf
{
	/// <summary>
	/// Encapsulates shape-related details found while the RTF document is being interpreted.
	/// </summary>
	internal class ShapeInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeInfo"/> class.
		/// </summary>
		public ShapeInfo()
		{

		}

		#region Public Methods

		/// <summary>
		/// Decodes HexDataText again on every call. The bytes are not cached.
		/// </summary>
		public byte[] GetHexData()
		{
			return RtfUtilities.DecodeHexEncodedBytes(this.HexDataText);
		}

		#endregion // Public Methods

		#region Public Properties

		public RichTextImageFormat? Format { get; set; }

		public string HexDataText { get; set; }

		public string Link { get; set; }

		/// <summary>
		/// Stays null unless a picture was found inside the shape.
		/// </summary>
		public PictureInfo PictureInfo { get; set; }

		private readonly List<ShapeProperty> _properties = new List<ShapeProperty>();
		public List<ShapeProperty> Properties
		{
			get { return _properties; }
		}

		public int ShapeId { get; set; }

		#endregion // Public Properties
	}
}
