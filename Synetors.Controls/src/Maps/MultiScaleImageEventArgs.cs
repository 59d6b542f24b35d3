using System;

namespace Synetors.Controls.Maps
{
	// Event data of the map image and shapefile events declared in Interfaces.cs; no code of
	// this part reads a member of them.

	public class CancellingMultiScaleImageEventArgs : EventArgs
	{
	}

	public class DownloadingMultiScaleImageEventArgs : EventArgs
	{
	}

	public class ShapeFilterRecordEventArgs : EventArgs
	{
	}
}

namespace Synetors.Controls.Maps
{
	using System.IO;

	/// <summary>
	/// Data of the ImageStreamValid event: the stream to be found valid. (ItfConverter.cs holds
	/// the same class beside 179's other version of ItfConverter, and stays out of this build.)
	/// </summary>
	public class ImageStreamValidEventArgs : System.EventArgs
	{
		public ImageStreamValidEventArgs(Stream stream)
		{
			this.Stream = stream;
		}

		public Stream Stream { get; set; }
	}
}
