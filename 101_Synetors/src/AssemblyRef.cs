/// <summary>
/// Global Synetors assembly constants.
/// </summary>
internal class AssemblyRef
	{
		/// <summary>
		/// Each name in this string separated by ';' becomes one resource manager in SR, and
		/// lookups try them in that order.
		/// </summary>
		public const string BaseResourceName = "Synetors.Documents.RichText.Rtf.strings";
        internal const string AssemblyName = "LordeDex.Documents.RichTextDocument.Rtf.v15.1";
		internal const string AssemblyProduct = "Synetors Ultimate";
		internal const string AssemblyDescriptionBase ="RichTextDocument RTF Serialization Provider Component for WPF";
		internal const string ProductTitleSuffix = "";
	}
