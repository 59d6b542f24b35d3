using System.Reflection;

namespace Synetors.Documents.RichTextDocumentDesign
{
	/// <summary>
	/// Simple class that stores information to be sent to the server.
	/// </summary>
	internal class RequestData
	{
		public Assembly Who { get; private set; }
		public string What { get; private set; }

		/// <summary>
		/// Who supplies the reported assembly name and version. What is the event text.
		/// </summary>
		public RequestData(Assembly who, string what)
		{
			this.Who = who;
			this.What = what;
		}

	}
}
