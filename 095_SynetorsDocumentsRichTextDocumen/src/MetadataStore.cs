/*
 * Registers designer metadata callbacks for two serialization adapter types, and gives each type
 * the same two DesignTimeHelper calls on its own builder.
 */
namespace Synetors.Documents.RichTextDocumentDesign
{
	using Microsoft.Windows.Design.Features;
	using Microsoft.Windows.Design.Metadata;
	using Microsoft.Windows.Design.PropertyEditing;
	using Synetors.Documents.RichText.Serialization;

	partial class MetadataStore : IProvideAttributeTable
	{
		/// <summary>
		/// AddCallback defers each lambda until the designer builds metadata for that type, not
		/// during this method.
		/// </summary>
		void AddCustomAttributes(AttributeTableBuilder builder)
		{
			// Synetors.Documents.RichText.Serialization
			builder.AddCallback(typeof(Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter),
				b =>
				{
					DesignTimeHelper.HideInheritedUIProperties(b, false);
					DesignTimeHelper.HideProperty(b, "Style");
				});
			// Repeats the previous adapter's calls.
			builder.AddCallback(typeof(Synetors.Documents.RichText.Serialization.PlainTextDocumentAdapter),
				b =>
				{
					DesignTimeHelper.HideInheritedUIProperties(b, false);
					DesignTimeHelper.HideProperty(b, "Style");
				});
		}
	}

}
